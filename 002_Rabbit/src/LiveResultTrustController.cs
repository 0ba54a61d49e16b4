/*
 * Fires an animator trigger named by the base key with the index appended, for example
 * "moveTrust3" for index 3, and does nothing when no animator is assigned.
 */
using UnityEngine;

//信頼度のアニメーション
public class LiveResultTrustController : ContentsBehaviour
{
	//////////////////////////////
	//	フィールド変数
	//////////////////////////////
	public Animator trustAnimator; //信頼度アニメーターのアクセス

	public bool moveEnd = false; //動きの終了

	public string keyMoveBase = "moveTrust"; //アニメーションキーの基本名


	//////////////////////////////
	//	基本関数
	//////////////////////////////

	//動き始め
	public void MoveStart(int index)
	{
		if (trustAnimator == null)
		{
			return;
		}

		trustAnimator.SetTrigger(keyMoveBase+index);
	}

	//動き終わり
	public void MoveEnd()
	{
	}
}
