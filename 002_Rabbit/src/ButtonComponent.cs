/*
 * Turns UI events into a button action. Done plays a sound effect, then invokes the configured
 * Action and any inspector-set UnityEvent. Press, release, click and double-click go through
 * doAction, an event that Awake wraps in an observable throttled to at most one Done per half
 * second. Hover triggers call Done directly, without throttling. After the application resumes,
 * input is ignored until the next frame clears hasPaused.
 */
using UnityEngine;
using System;	//Actionのため
using UniRx;
public class ButtonComponent : ContentsBehaviour
{
	#region Trigger
	public enum Trigger{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}
	public Trigger trigger;
	#endregion


	public APP_DEFINE.SE_ID seId;

	public UILabel lblName;

	BtnOption btnOpt;
	Action action;

	[SerializeField]
	private UnityEngine.Events.UnityEvent unityEvent;

	public override void Awake()
	{
		// doAction starts as an empty delegate so invoking it is never a null call; FromEvent adds
		// and removes the throttled handler on it.
		doAction = new Action(DummyDone);
		observable = Observable.FromEvent(h => doAction += h, h => doAction -= h);
		observable
			.ThrottleFirst(TimeSpan.FromSeconds(0.5))
			.Subscribe(x => Done())
			.AddTo(this);
	}


	private bool mStarted = false;
	private bool mHighlighted = false;

	void Start () { mStarted = true; }

	public override void OnEnable ()
	{
		// Restores the hover state on re-enable, but not when the enable follows an application
		// pause.
		if (mStarted && mHighlighted && !hasPaused)
		{
			OnHover(UICamera.IsHighlighted(gameObject));
		}


		hasPaused = false;
	}

	public void BtnInit(BtnOption btnOpt, Trigger trigger = Trigger.OnClick)
	{
		this.btnOpt = btnOpt;
		this.trigger = trigger;
		if(this.btnOpt == null){
			return;
		}
		UtilComponent.SetLabel(lblName, btnOpt.name);
		if(btnOpt.fontSize > 0)
		{
			lblName.fontSize = btnOpt.fontSize;
		}
		seId = btnOpt.seId;

		this.action = new Action(btnOpt.Done);
	}

	public void BtnInit(Action action, Trigger trigger = Trigger.OnClick)
	{
		this.action = action;
		this.trigger = trigger;
	}

	public void BtnInit(Action action, string label, Trigger trigger = Trigger.OnClick)
	{
		this.action = action;
		this.trigger = trigger;
		lblName.SetLabel(label);
	}


	void DummyDone(){}
	public virtual void Done()
	{
		AppMgrs.audio.PlaySe(seId);
		if(action != null)
		{
			action();
		}

        // GetPersistentEventCount counts only inspector-set listeners, so listeners added at
        // runtime alone do not lead to Invoke.
        if (unityEvent != null &&
         unityEvent.GetPersistentEventCount() >= 1)
        {
            unityEvent.Invoke();
        }
	}

	void OnHover (bool isOver)
	{
		if(hasPaused)
		{
			return;
		}

		if (base.enabled)
		{
			if ((isOver && trigger == Trigger.OnMouseOver) ||
				(!isOver && trigger == Trigger.OnMouseOut))
			{
				Done();
			}
			mHighlighted = isOver;
		}
	}

	void OnPress (bool isPressed)
	{
		if(hasPaused)
		{
			return;
		}

		if (base.enabled)
		{
			if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))
			{
				doAction();
			}
		}
	}

	public void OnClick ()
	{
		if(hasPaused)
		{
			return;
		}

		if (base.enabled && trigger == Trigger.OnClick)
		{
			doAction();
		}
	}

	void OnDoubleClick ()
	{
		if(hasPaused)
		{
			return;
		}

		if (base.enabled && trigger == Trigger.OnDoubleClick)
		{
			doAction();
		}
	}

	private System.Action doAction;
	private IObservable<Unit> observable;
	IDisposable disposable;

	bool hasPaused = false;
	void OnApplicationPause( bool pause ) {
		// OR-ing keeps hasPaused set until the next-frame subscription clears it; disposing any
		// pending one means only the latest resume schedules the reset.
		hasPaused |= pause;
		if (!pause) {
			if (disposable != null) {
				disposable.Dispose();
			}
			disposable = Observable.NextFrame().Subscribe(_ => {
				hasPaused = false;
			});
		}
	}
}
