using System;
using System.Linq;
using UnityEngine;
using Rabbit.Utils;

namespace Rabbit.Event
{
	/// <summary>
	/// Swaps scene backgrounds, optionally through an animator whose events call OnStart, OnSwitch
	/// and OnEnd; skips one play when a cleared map is listed in ignoreOnceClearIds.
	/// </summary>
	public class BackgroundSwitcher : PlayableBase
	{
		[SerializeField]
		private Background[] backgrounds;

		[SerializeField] private MissionEventAreaChipListView chipListView; //< クリアしたマップIDから実行する処理を判定する為の参照

		[SerializeField] private int[] ignoreOnceClearIds; //< 初回のみ背景演出をスキップするマップID

		[SerializeField]
		private bool playOnAwake;

		[SerializeField]
		private BoxCollider screenBlocker;

		[SerializeField]
		private Animator anim;

		[SerializeField]
		private string animTrigger;

		[Serializable]
		public class Background
		{
			public GameObject SwitchTarget;

			public GameObject[] SynchroTargets;

			public bool Inverse;
		}

		/****************************************************************
		 * PRIVATE METHODS
		 ****************************************************************/
		
		private void Awake()
		{
			if( playOnAwake == true )
			{
				Play();
			}
		}

		private bool onlyOnceSkip = true;
		
		/****************************************************************
		 * PUBLIC METHODS
		 ****************************************************************/

		override public void Play()
		{
			Play(null);
		}

		override public void Play(Action callback)
		{
			if( chipListView != null && chipListView.ClearMapIds != null )
			{
				//挑戦できるチップが選択中の演出の場合はreturn、そうでなければ再生し次回再生時はスルーする
				var intersect = chipListView.ClearMapIds.Intersect(ignoreOnceClearIds);
				// The skip fires only on the first play that sees a listed cleared map; later
				// plays run normally because onlyOnceSkip stays false.
				if(intersect!= null && intersect.Any() && onlyOnceSkip)
				{
					onlyOnceSkip = false;
					return;
				}

			}
			
			// An inactive object cannot run the animator, so the play is deferred to Awake by
			// setting playOnAwake.
			if(!gameObject.activeInHierarchy){
				playOnAwake = true;
				return;
			}
			// With an animator the switch happens from its event; without one the backgrounds
			// switch at once and the blocker is never toggled.
			if(null != anim)
			{
				anim.SetTrigger(animTrigger);
			}
			else
			{
				OnSwitch();
			}
		}

		override public void Stop()
		{
			// NOTE : none.
		}

		public void OnStart()
		{
			screenBlocker.enabled = true;
		}

		public void OnSwitch()
		{
			backgrounds.Foreach(bg =>
			{
				// Inverse shows the target only while none of its synchro targets is active;
				// forward shows it while any one is.
				if( bg.Inverse == true )
				{
					bg.SwitchTarget.SafeActive(!bg.SynchroTargets.Any(go => go.activeSelf));
				}
				else
				{
					// 順方向
					bg.SwitchTarget.SafeActive(bg.SynchroTargets.Any(go => go.activeSelf));
				}
			});
		}

		public void OnEnd()
		{
			screenBlocker.enabled = false;
		}
	}
}
