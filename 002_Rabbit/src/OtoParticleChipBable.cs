/*
 * Bubble chip. On init it draws a velocity per axis between moveSpeedBase and moveSpeedBase +
 * AddSpeedBase. At effect level 1 or above, and only when it has a sprite, it also takes a random
 * color from useColorList. Each update adds downward gravity and moves the chip from its stored
 * position.
 */
using UnityEngine;

public class OtoParticleChipBable : OtoParticleChipBase {

	[Header("Burst Paramator")]
	public Vector3 moveSpeed = Vector3.zero;
	public Vector3 moveSpeedBase = Vector3.zero;
	public Vector3 AddSpeedBase = Vector3.zero;

	public float chipGravity = 100f;

	public Color[] useColorList;

	protected override void Awake()
	{
		base.Awake ();
	}


	public override void InitChip (int effectLevel, Vector3 basePosition, System.Action<OtoParticleChipBase> endAction = null)
	{
		base.InitChip (effectLevel, basePosition, endAction);

		//移動方向のメモリ
		float x = UnityEngine.Random.Range(moveSpeedBase.x,moveSpeedBase.x+AddSpeedBase.x);
		// With a negative AddSpeedBase the range runs below the base speed instead of above it.
		float y = UnityEngine.Random.Range(moveSpeedBase.y,moveSpeedBase.y+AddSpeedBase.y);
		float z = UnityEngine.Random.Range(moveSpeedBase.z,moveSpeedBase.z+AddSpeedBase.z);

		this.moveSpeed = new Vector3 (x, y, z);

		//色の設定

		if (mySprite != null && effectLevel >= 1) {
			//色設定

			Color chipColor = useColorList[UnityEngine.Random.Range(0,useColorList.Length)];
			// Alpha is taken from the curve's start so the first frame matches what the curve
			// draws later.
			chipColor.a = alphaCurve.Evaluate (0);

			mySprite.color = chipColor;
		}

	}


	public override void UpdateChip ()
	{
		base.UpdateChip ();

		//常に下方向に速度を足す
		moveSpeed += Vector3.down * chipGravity * Time.deltaTime;

		// The position builds up in basePosition on every update instead of being reset. For
		// example, chipGravity 100 turns an upward y speed of 50 downward after 0.5 s.
		basePosition += moveSpeed * Time.deltaTime;
		transform.localPosition = basePosition;
	}

	public override void EndChip ()
	{
		base.EndChip ();
	}
}
