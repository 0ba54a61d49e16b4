/*
 * Debug handlers that show a timing-check modal, set up with the active scene's name, and hide it
 * again when OK is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugPlayForAndroidSettng : MonoBehaviour {
	public GameObject modal;
    private void Start()
    {
    }
    public void OnPushActive()
    {
        this.modal.SetActive(true);
		string sname = SceneManager.GetActiveScene().name;
        this.modal.GetComponent<OtoTimingCheckModal> ().InitModal (null, sname);
    }

    public void OnPushOK()
    {
        this.modal.SetActive(false);
    }
}
