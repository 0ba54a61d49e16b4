using UnityEngine;

//-------------------------------------
//	同期データクラス
//-------------------------------------
public class OtoData : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
