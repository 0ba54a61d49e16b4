/*
 * Keeps a sprite white and, while colorTime is positive, counts it down each frame, restoring
 * white once it reaches zero.
 */
using UnityEngine;

public class OtoFlickTarget : MonoBehaviour
{
    public SpriteRenderer mySprite;
    private float colorTime;
    public string BulletTag = "Bullet";

	// Use this for initialization
	void Start ()
	{
	    // Falls back to the SpriteRenderer on the same object when none is assigned.
	    if (mySprite == null)
	    {
	        mySprite = gameObject.GetComponent<SpriteRenderer>();
	    }
	    mySprite.color = Color.white;
	    colorTime = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (colorTime > 0)
        {
            colorTime -= Time.deltaTime;
            if (colorTime <= 0)
            {
                mySprite.color = Color.white;
            }
        }
	}
}
