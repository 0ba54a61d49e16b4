/*
 * Holds a running flag that starts true and is toggled by Start and End.
 */
using UnityEngine;

public class CoroutineChecker {
	public CoroutineChecker(){
		isDoing = true;
	}
	public bool isDoing{get;private set;}

	public void Start(){
		isDoing = true;
	}
	public void End(){
		isDoing = false;
	}
}
