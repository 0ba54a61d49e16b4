/*
 * Closes itself once waitSeconds has been reached in elapsed milliseconds since Start, checked
 * every frame in Update against the system clock.
 */
using UnityEngine;
using System;

public class SelfDestructModalController : ModalController {

	//終了までの時間(1000 == 1秒)
	public int waitSeconds = 1500;
	private DateTime startTime;

	public void Start() {
		this.startTime = System.DateTime.Now;
	}

	public void Update() {
		var nowTime = System.DateTime.Now;
		if ((nowTime - startTime).TotalMilliseconds >= this.waitSeconds) {
			this.HideModal();
		}
	}
}
