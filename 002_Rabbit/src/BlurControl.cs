/*
 * Changes the _blurSizeXY float on this object's renderer material with the arrow keys, keeping it
 * between 0 and 20, and shows the current value on screen.
 */
using UnityEngine;

public class BlurControl : MonoBehaviour
{
	private float value;
	 
	void Start ()
	{
		transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value = 0.0f);
	}
 
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			// GetKeyDown is true only on the frame the key goes down, so each press adds just one
			// frame's deltaTime.
			value = value + Time.deltaTime;
			if (value > 20.0f)
				value = 20.0f;
			transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			// The modulo keeps the sign, so a negative result stays negative and is clamped to
			// zero below.
			value = (value - Time.deltaTime) % 20.0f;
			if (value < 0.0f)
				value = 0.0f;
			transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
		}
	}
 
	void OnGUI ()
	{
		GUI.TextArea(new Rect(10, 10, 200, 50), "Press the 'Up' and 'Down' arrows \nto interact with the blur plane\nCurrent value: " + value);
	}
}
