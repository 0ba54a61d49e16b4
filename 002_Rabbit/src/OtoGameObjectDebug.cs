/*
 * Routes each Unity lifecycle message to the overridable Debug method, passing the message name.
 * FormatAsLog builds an "object.caller: msg" string, and _log reports activeSelf.
 */
using UnityEngine;

public class OtoGameObjectDebug : MonoBehaviour {

	public string FormatAsLog(string caller, string msg)
	{
		var msg1 = name + "." + caller;
		var msg2 = msg1;
		// A null or empty msg leaves just "name.caller", with no colon.
		if (!string.IsNullOrEmpty(msg)) msg2 += ": " + msg;
		return msg2;
	}

	public virtual void Debug(string caller)
	{
	}

	protected virtual string _log()
	{
		var go = gameObject;
		return "activeSelf = " + go.activeSelf;
	}

	public void Reset()
	{
		Debug("Reset");
	}

	public void Awake()
	{
		Debug("Awake");
	}

	public void Start()
	{
		Debug("Start");
	}

	public void Update()
	{
		Debug("Update");
	}

	public void FixedUpdate()
	{
		Debug("FixedUpdate");
	}

	public void LateUpdate()
	{
		Debug("LateUpdate");
	}

	public void OnEnable()
	{
		Debug ("OnEnable");
	}

	public void OnDisable()
	{
		Debug("OnDisable");
	}

	public void OnDestroy()
	{
		Debug("OnDestroy");
	}
}
