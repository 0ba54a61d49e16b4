/*
 * Counts outstanding effects and fires one callback when the count reaches zero, removing itself
 * from the shared active list at that moment. A single effect starts at one, and a group starts at
 * zero for callers to increment.
 */
using System.Collections.Generic;

public class CallbackManager
{
	LinkedList<CallbackManager> effectActive;

	public int count;

	public CallbackManager(LinkedList<CallbackManager> effectActive, bool isGroup=false)
	{
		if(isGroup==false) count=1;
		else count=0;
		this.effectActive = effectActive;
		this.effectActive.AddLast(this);
	}

	public delegate void Callback(object param);
	Callback callback;
	object cbParam;

	public void SetAllCallback(Callback cb, object param=null)
	{
		this.callback = cb;
		this.cbParam = param;
	}

	public bool isAllEnd {
		get {return count==0;}
	}

	public void IncrementEffect(string debugText=null)
	{
		count++;
	}

	public void Decrement()
	{
		count--;
		CheckStatus();
	}

	public void CheckStatus()
	{
		if(isAllEnd) {
			effectActive.Remove(this);
			KickCallback();
		}
	}

	void KickCallback()
	{
		if(callback!=null) callback(cbParam);
	}

	/// <summary>
	/// Matches the Callback signature so that a manager can be passed as param and decremented when
	/// an effect ends.
	/// </summary>
	static public void EffectEnd(object param)
	{
		if(param is CallbackManager){
			CallbackManager cm=param as CallbackManager;
			cm.Decrement();
		}
	}
}
