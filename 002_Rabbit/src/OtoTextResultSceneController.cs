/*
 * Holds stage configuration text and result text in protected fields that subclasses can reach.
 */
using UnityEngine;

public class OtoTextResultSceneController : MonoBehaviour {
	protected string				_stageConfText;
	protected string				_resultText;
}
