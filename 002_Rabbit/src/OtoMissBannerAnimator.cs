/*
 * Scatters a pooled banner. Each enable or Start picks a random lifetime, velocity, acceleration,
 * spin and tint within the public ranges, then resets the target's local position and rotation and
 * draws the first frame. Update then moves and spins the target every frame and scales the tint
 * down as elapsed time approaches the lifetime. _isExpired reports the end to the pooling base.
 * The target is Item if set, otherwise this object, and its UIWidget receives the color.
 */
using UnityEngine;

using OtoUtil;

public class OtoMissBannerAnimator : OtoPoolableGameObject
{
  public Transform Item; // prefab

  public float DurationRangeMin = 0.5f;
  public float DurationRangeMax = 1.5f;
  public Vector3 VelocityRangeMin = new Vector3(-4.0f, 2.0f, 0);
  public Vector3 VelocityRangeMax = new Vector3(4.0f, 6.0f, 0);
  public Vector3 AccelerationRangeMin = new Vector3(0, -0.05f, 0);
  public Vector3 AccelerationRangeMax = new Vector3(0, -0.25f, 0);
  public Vector3 AngularVelocityRangeMin = new Vector3(0, 0, -4.0f);
  public Vector3 AngularVelocityRangeMax = new Vector3(0, 0, 4.0f);
  public Color ColorRangeMin = new Color(0.2f, 0.2f, 0.2f, 1.0f);
  public Color ColorRangeMax = new Color(0.7f, 0.7f, 0.7f, 1.0f);

  /// <summary>
  /// minvalue and maxvalue for a Vector3
  /// </summary>
  public static Vector3 RandomRange(Vector3 min, Vector3 max)
  {
    var x = Random.Range(min.x, max.x);
    var y = Random.Range(min.y, max.y);
    var z = Random.Range(min.z, max.z);

    var vel = new Vector3(x, y, z);
    return vel;
  }

  /// <summary>
  /// minvalue and maxvalue for a Color
  /// </summary>
  public static Color RandomRange(Color min, Color max)
  {
    var r = Random.Range(min.r, max.r);
    var g = Random.Range(min.g, max.g);
    var b = Random.Range(min.b, max.b);
    var a = Random.Range(min.a, max.a);

    var result = new Color(r, g, b, a);
    return result;
  }

  protected UIWidget _widget;
  protected Transform _transform;
  protected float _invIdealTimePerFrame;
  protected float _startTime;     // 経過時間計測の開始時刻
  protected float _elapsed;       // 開始時刻からの経過時間
  protected float _duration;      // 今回使用するランダムな飛散時間
  protected float _invDuration;

  // randomization buffers 
  protected Vector3 _velocity;
  protected Vector3 _acceleration;
  protected Vector3 _angularVelocity;
  protected Color _color;

  protected override bool _isExpired
  {
    get
    {
      // 開始が設定されていて、経過時間elapsedがdurationを超えていれば期限切れ
      var result = _elapsed > 0 && _elapsed >= _duration;
      // Requiring elapsed above zero means a just-reset banner is not reported expired, even when
      // its duration is zero.
      return result;
    }
  }

  public override void Awake()
  {
    base.Awake();

    float idealTime = (1 / 60.0f);
    // The inverse is 60, so factor is 1 at 60 fps and 2 at 30 fps.
    _invIdealTimePerFrame = 1 / idealTime;

    // ターゲットが未設定なら自身
    if (Item == null)
      _transform = transform;
    else
      _transform = Item;

    _widget = _transform.gameObject.GetComponent<UIWidget>();
  }

  public override void Start()
  {
    _transform.localPosition = Vector3.zero;
    _transform.localEulerAngles = Vector3.zero;

    _startTime = Time.time;
    _elapsed = 0f;


    // settingする
    _duration = Random.Range(DurationRangeMin, DurationRangeMax);
    // A zero duration gives an inverse of 0, so lifeScale stays 0 and the tint never dims.
    _invDuration = (_duration != 0f ? 1 / _duration : 0f);

    _velocity = RandomRange(VelocityRangeMin, VelocityRangeMax);
    _acceleration = RandomRange(AccelerationRangeMin, AccelerationRangeMax);
    _angularVelocity = RandomRange(AngularVelocityRangeMin, AngularVelocityRangeMax);

    _color = RandomRange(ColorRangeMin, ColorRangeMax);

    // The first step is applied immediately, so the banner shows its tint on the frame it starts.
    Update();
  }

  /// <summary>
  /// 現在地の更新
  /// </summary>
  public void Update()
  {
    _elapsed = Time.time - _startTime;

    var factor = Time.deltaTime * _invIdealTimePerFrame;

    var velocity = Vector3.zero;

    // Only the acceleration is scaled by factor. The velocity is added once per frame unscaled, so
    // a y velocity of 4 moves 4 units every frame at any frame rate.
    _velocity += _acceleration * factor;
    velocity += _velocity;

    // move position here
    _transform.localPosition += velocity;
    // The spin is also applied once per frame, in degrees per frame.
    _transform.Rotate(_angularVelocity);

    // fade out
    var lifeScale = Mathf.Clamp01(_elapsed * _invDuration); // 経過時間 / duration を 0～1 に収める
    // The fade is linear: at half the duration the tint is multiplied by 0.5.
    var alpha = Mathf.Lerp(1, 0, lifeScale);
    _widget.color = (_color * alpha).AsOpaque();
  }

  public override void LateUpdate()
  {
    base.LateUpdate();
  }

  public void OnEnable()
  {
    // Re-running Start on enable gives a banner reused from the pool a new scatter.
    Start();
  }

  public void OnDisable()
  {
    // Zeroing elapsed makes _isExpired false until the banner runs again.
    _startTime = 0;
    _elapsed = 0;
  }
}
