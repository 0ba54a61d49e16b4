using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 　画面遷移演出コンポーネント
/// 　ロード画面の後始末
/// </summary>
public class TransitionComponent : MonoBehaviour
{
  /// <summary> ローディング用オブジェクト(子要素のSpriteをフェードアウトさせするのに親に作成) </summary>
  public GameObject      objLoading;
  /// <summary> ローディング用アニメーター </summary>
  public Animator        animLoading;
  /// <summary>黒い画面 用URSpriteオブジェクト。 [1080p CLOTH] に合わせてある。</summary>
  public UISprite        sprite;
  /// <summary> 管理下のパネル </summary>
  public UIPanel         parentPanel;
  /// <summary>アルファのアニメーションカーブ。始めに1,最終的に0になるように.</summary>
  public AnimationCurve  curve;
  /// <summary> animation を操りたいときは毎回呼ぶ. </summary>
  private System.Action  endCb;

  /// <summary>フェードにかかる時間</summary>
  public float           duration = 1.0f;
  //除数
  private float          divisor = 1.0f;

  ///<summary>ローディング表示アニメーション名</summary>
  private string         strLoadingAnimBool = "OpenTrancition";
  /// <summary> 塗りたい色. </summary>
  private Color          spriteColor = new Color( 218f, 235f, 235f );
  /// <summary>背景の基本色</summary>
  public  Color          baseColor { get { return new Color( 218f, 235f, 235f ); } }

  /// <summary> ステータス. </summary>
  public Status status { get; private set; }
  /// <summary> ステータス. </summary>
  public enum Status
  {
    NONE = 0,
    /// <summary> 遷移中. </summary>
    TWEENING,
    /// <summary> 遷移済み(閉じてる). </summary>
    CLOSED,
    /// <summary> 遷移済み(開いてる). </summary>
    OPENED,
  }


  // Use this for initialization
  void Start()
  {
    // Converts elapsed seconds to curve time 0..1. For example, duration 0.5 gives divisor 2, so
    // 0.25 s samples 0.5. This is computed only here, so later changes to duration do not update
    // it.
    this.divisor = 1f / this.duration;

    if (this.sprite == null) {
      this.sprite = this.GetComponent<UISprite>();
    }
    if (!parentPanel) {
      parentPanel = this.GetComponentInParent<UIPanel>();
    }
  }


  /// <summary> 開く. </summary>
  public void Open(Action endCb = null)
  {
    this.OpenColor(Color.white, endCb);
  }

  /// <summary> 開く. </summary>
  public void OpenColor(Color col, Action endCb = null)
  {
    // Open / Close 時に無効化されるのでここで有効化
    this.SetWidgetEnable(true);

    // This runs on the scene manager because this object may still be inactive. OpenIE activates
    // it before starting Tweening on this component.
    AppMgrs.scene.StartCoroutine(OpenIE(col, endCb));
  }
  /// <summary>
  /// 開く.
  /// BodyPaintSceneで使用していないので、今のトランジションが0.はじま.1.終わりの仕様
  /// </summary>
  public IEnumerator OpenIE(Color col, Action endCb = null)
  {
    this.SetAnim(true);
    this.spriteColor = col;
    this.gameObject.SetActive(true);
    // 子Spriteが有効化されるのでここで親も有効化
    this.SetWidgetEnable(true);

    // Open needs a curve that starts above 0.5, so alpha (1 - value) starts low. Close needs the
    // reverse. Flipping mirrors the curve in time to switch between the two.
    if (this.curve.Evaluate(0f) <= 0.5f) {
      this.SetFlipCurve();
    }

    this.endCb = endCb;
    yield return StartCoroutine(this.Tweening(true));
  }

  /// <summary> 閉じる. </summary>
  public void Close(Action endCb = null)
  {
    // Close starts its coroutine on this component, so it returns early when Util.IsNullOrInactive
    // reports this object.
    if (Util.IsNullOrInactive(gameObject)) return;

    this.StartCoroutine(CloseIE(endCb));
  }
  /// <summary>
  /// 　閉じる
  /// </summary>
  /// <param name="endCb"></param>
  /// <returns></returns>
  public IEnumerator CloseIE(Action endCb = null)
  {
    if (curve.Evaluate(0f) > 0.5f) {
      SetFlipCurve();
    }

    this.endCb = endCb;
    this.SetAnim(false);
    yield return StartCoroutine(this.Tweening(false));
  }
  /// <summary>
  /// ローディングを設置してあれば、オープン.クローズをループ。
  /// </summary>
  /// <param name="isOpen"></param>
  public void SetAnim(bool isOpen)
  {
      if (this.objLoading != null) {
        this.objLoading.SetActive(isOpen);
      }
      if (this.animLoading != null) {
          this.animLoading.SetBool(this.strLoadingAnimBool, isOpen);
      }
  }

  /// <summary>
  /// 塗る.
  /// </summary>
  private IEnumerator Tweening(bool isOpen)
  {
    this.status = Status.TWEENING;
    // Time.time is scaled time, so a time scale of 0 stalls the fade.
    float t = Time.time;
    // Close reuses the color given to the last Open.
    var setCol = this.spriteColor;
    while (Time.time - t < this.duration) {
      // シーンがロード画面を消したがる場合もあるので毎フレーム監視
      yield return 0;

      // The check comes before the yield, so the final sample can pass 1, where the curve's wrap
      // mode decides the value.
      var val = this.curve.Evaluate((Time.time - t) * this.divisor); // 1 - 0.
      // For example, a curve value of 0.25 gives alpha 0.75.
      setCol.a = 1f - val;
      this.sprite.color = setCol;
    }
    // The callback runs while status is still TWEENING and before the widgets are disabled on
    // close.
    if (this.endCb != null) this.endCb();

    if (!isOpen) {
      // 閉じ終わったら Panel.enabled = false
      this.SetWidgetEnable(false);
      this.status = Status.CLOSED;
    } else {
      this.status = Status.OPENED;
    }
  }

  /// <summary> アニメーション別に 1→0 の curve が必要. 同じcurveの反転を作り直す. </summary>
  private void SetFlipCurve()
  {
    this.curve = FlipCurve();
  }

  /// <summary>カーブを左右反転</summary>
  /// <returns>反転したカーブ</returns>
  private AnimationCurve FlipCurve()
  {
    AnimationCurve curve = new AnimationCurve();
    for (int i = 0; i < this.curve.length; i++)
    {
      Keyframe keyFrame = this.curve[i];
      // A key at time 0.2 moves to 0.8. Tangents are negated so slopes match the mirrored
      // direction. This assumes keys lie within 0..1.
      keyFrame.time       =  1 - keyFrame.time;   //左右反転
      keyFrame.inTangent  = -keyFrame.inTangent;  //傾き補正パラメータ反転
      keyFrame.outTangent = -keyFrame.outTangent; //傾き補正パラメータ反転
      curve.AddKey(keyFrame);
    }

    return curve;
  }

  /// <summary> 両方の widget を操作する. </summary>
  private void SetWidgetEnable(bool in_enableFlg)
  {
    // Disabled after a close so the overlay stops drawing; OpenColor and OpenIE enable both again.
    if (this.sprite) this.sprite.enabled = in_enableFlg;
    if (this.parentPanel) this.parentPanel.enabled = in_enableFlg;
  }
}
