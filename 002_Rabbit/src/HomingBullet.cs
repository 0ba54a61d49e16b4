/*
 * Homing projectile. InitMoving picks a random launch direction in the XY plane, with a speed
 * proportional to the distance to the target. Each Update recomputes the constant acceleration
 * that would land the bullet on the target's current position when the remaining time runs out, so
 * the path curves toward a moving target. Arrival calls the callback and destroys the object.
 */
using UnityEngine;

/// <summary>
/// 追尾弾.
/// 生成位置からランダムな向きに飛び出し、flightTime 秒で目標に届くよう曲がりながら追尾する.
/// 到着時にコールバックを呼び、自身を破棄する.
/// </summary>
public class HomingBullet : MonoBehaviour
{
	/// <summary>弾の見た目(アイテム画像を差し込む).</summary>
	public UITexture texture;
	/// <summary>InitMoving で目標を渡さないときの目標.</summary>
	public Transform target;
	/// <summary>到着までの秒数.</summary>
	public float flightTime = 0.6f;
	/// <summary>飛び出す速さ(目標までの距離に対する割合/秒).</summary>
	public float launchSpeedRate = 1.5f;

	private System.Action hitAction;
	private Vector3 velocity;
	private float restTime;
	private bool isMoving;

	/// <summary>
	/// 追尾を開始する.
	/// </summary>
	/// <param name="target">目標. null のときはインスペクタの target.</param>
	/// <param name="hitAction">到着時の処理.</param>
	public void InitMoving(Transform target, System.Action hitAction)
	{
		if (target != null)
		{
			this.target = target;
		}
		this.hitAction = hitAction;
		this.restTime = flightTime;

		// 目標が無ければ即到着扱い
		if (this.target == null || flightTime <= 0f)
		{
			Hit();
			return;
		}

		float distance = Vector3.Distance(transform.position, this.target.position);
		float angle = Random.Range(0f, Mathf.PI * 2f);
		// For example, a target 200 units away with a rate of 1.5 gives a launch speed of 300
		// units per second in a random direction.
		velocity = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * distance * launchSpeedRate;
		isMoving = true;
	}

	void Update()
	{
		if (!isMoving) return;
		// A target destroyed during flight counts as arrival.
		if (target == null)
		{
			Hit();
			return;
		}

		float dt = Time.deltaTime;
		Vector3 diff = target.position - transform.position;
		// When this frame would use up the remaining time, the bullet snaps to the target, so it
		// arrives at flightTime.
		if (restTime <= dt)
		{
			transform.position = target.position;
			Hit();
			return;
		}

		// 残り時間 restTime でちょうど目標に届く加速度
		Vector3 acceleration = (diff - velocity * restTime) * 2f / (restTime * restTime);
		restTime -= dt;
		velocity += acceleration * dt;
		transform.position += velocity * dt;
	}

	private void Hit()
	{
		isMoving = false;
		if (hitAction != null)
		{
			hitAction();
		}
		// Hit always destroys the bullet, including the immediate case from InitMoving.
		Destroy(gameObject);
	}
}
