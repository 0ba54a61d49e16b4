/*
 * Unity asset holding a band member count, five slot objects ordered left to right, and a
 * background; it stores data only.
 */
using UnityEngine;

public class OtoCharLayout : ScriptableObject {
	/// <summary>
	/// Nothing here checks this count against the five slot fields below.
	/// </summary>
	[SerializeField]
	public int BandCharaCount;				//バンドの人数

	[SerializeField]
	public GameObject Band5Left;			//5人衣装
	[SerializeField]
	public GameObject Band5CenterLeft;
	[SerializeField]
	public GameObject Band5Center;
	[SerializeField]
	public GameObject Band5CenterRight;
	[SerializeField]
	public GameObject Band5Right;

	[SerializeField]
	public GameObject BackGround;			//背景
}
