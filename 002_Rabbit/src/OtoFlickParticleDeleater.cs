/*
 * Plays StartState through the base Animator watcher and reports the end to the given callback.
 */
using UnityEngine;
using System;

public class OtoFlickParticleDeleater : AnimatorDeleater {

	public void Init( Vector2 speed, Action<GameObject> callback ){

		base.Init (callback );
	}
}
