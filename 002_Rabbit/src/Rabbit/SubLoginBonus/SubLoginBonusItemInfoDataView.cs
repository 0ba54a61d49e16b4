/*
 * Shows one sub login bonus reward and drives its stamp through an animator integer.
 * GetItemAnimation stores a callback and sets the GET state; ActiveStamp sets ACTIVE and then runs
 * that stored callback.
 */
using System;
using UnityEngine;

namespace Rabbit.SubLoginBonus
{
	public class SubLoginBonusItemInfoDataView : ItemInfoDataView
	{
		/// <summary>
		/// The integer values 0, 1 and 2 are what the animator's getType parameter receives, so the
		/// member order matters.
		/// </summary>
		public enum GET_TYPE
		{
			INACTIVE,
			GET,
			ACTIVE
		}

		[SerializeField]
		private Animator _stampAnimator;

		[SerializeField]
		private UILabel _no;

		private Action _endAnimationAction;

		private GET_TYPE _getType;

		private const string ParamGetType = "getType";

		public void Init(int subLoginBonusId, int no)
		{
			var itemData = Cache.mst.subLoginBonusItem[subLoginBonusId][no];
			var subLoginBonusMst = Cache.mst.subLoginBonus[subLoginBonusId];
			SetItemLabel(itemData.ItemData);
			if (subLoginBonusMst.Type == APP_DEFINE.SUB_LOGIN_BONUS.BONUS_TYPE.DATE)
			{
				// ParseExact throws FormatException when the digits of no do not fit the pattern.
				var date = DateTime.ParseExact(no.ToString(), "yyyymmdd", null);
				UtilComponent.SetLabel(_no, date.ToString("mm/dd"));
			}
			else
			{
				UtilComponent.SetLabel(_no, no);
			}
		}

		public void GetItemAnimation(Action endAnimationAction)
		{
			_endAnimationAction = endAnimationAction;
			_getType = GET_TYPE.GET;
			_stampAnimator.SetInteger(ParamGetType, (int)_getType);
		}

		public void ActiveStamp()
		{
			_getType = GET_TYPE.ACTIVE;
			_stampAnimator.SetInteger(ParamGetType, (int)_getType);
			if (_endAnimationAction != null)
			{
				_endAnimationAction();
			}
		}
	}
}
