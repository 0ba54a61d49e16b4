using UnityEngine;

using static APP_DEFINE;

/// <summary>
/// Its Start and Update do nothing.
/// </summary>
public class DebugTestPlayDispErrorLog : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
