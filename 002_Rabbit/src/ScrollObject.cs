/*
 * Scrolls a row of background tiles horizontally, optionally wrapping them into an endless strip.
 * Awake collects the tiles, from the children when useChildren is set, and spaces them bgSize
 * apart; MoveBackGround then shifts every tile, automatically by one step per frame when
 * isUpdateAuto is set. ResetPosition is a hook subclasses can override when a tile wraps.
 */
using UnityEngine;

public class ScrollObject : ContentsBehaviour {
	
	public Transform[] backGrounds;
	public bool useChildren = false;
	public bool isUpdateAuto = false;
	public float moveSpeed = 1f;
	public float bgSize = 10f;
	public bool roop = true;
		
	public override void Awake ()
	{
		base.Awake ();
		// Children must be collected before InitPosition spaces them.
		SetChildren();
		InitPosition();
	}
	
	// Update is called once per frame
	public void Update () {
		if(isUpdateAuto){
			MoveBackGround(1);
		}
	}
    
    protected void SetChildren(){
        if(useChildren){
            backGrounds = new Transform[transform.childCount];
            for(int i=0; i < transform.childCount; i++)
            {
                backGrounds[i] = transform.GetChild(i);
            }
        }
    }
    
	public virtual void InitPosition() {
		for (int i=0;i < backGrounds.Length;i++) {
			Vector3 pos = backGrounds[i].localPosition;
			// Tile i starts at bgSize * i, so three tiles of size 10 sit at 0, 10 and 20.
			pos.x = bgSize * i;
			backGrounds[i].localPosition = (pos);
		}
	}
	
	public void MoveBackGround(float deltaPotition){
		foreach(var i in backGrounds){
			Vector3 pos = i.localPosition;
			// A positive moveSpeed moves tiles left.
			pos.x = (pos.x - deltaPotition * moveSpeed);
			if(roop){
				// A tile that passes one size beyond the left edge jumps past the last tile; with
				// 3 tiles of size 10, x = -10.5 becomes 19.5.
				if(moveSpeed > 0 && pos.x < -bgSize){
					pos.x = (float)(pos.x + bgSize * backGrounds.Length);
					ResetPosition(i);
				}else if(moveSpeed < 0 && pos.x > bgSize){
					pos.x = (float)(pos.x - bgSize * backGrounds.Length);
					ResetPosition(i);
				}
			}
			i.localPosition = pos;
		}
	}
	
	protected virtual void ResetPosition (Transform bg)
	{
	}
}
