/*
 * Fills an idol detail panel from an IdolDetailModel. Init sets the fixed section titles, then
 * subscribes to name, attributes, experience, skill data and motion level. Each subscription skips
 * the value held at subscribe time, so only later changes redraw. Lists are rebuilt in coroutines:
 * existing children go back to their pools, a frame passes, new entries are rented, and the
 * container is switched off for a frame and back on before Reposition. The skill and motion grids
 * draw from one shared pool of level icons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Helper.Hall.TopAndPreview;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
	public class IdolDetailPresenter : MonoBehaviour
	{
		#region Field
		
		[SerializeField]
		private UILabel _name = null;

		[SerializeField]
		private UITable _attributeList = null;

		[SerializeField]
		private UISlider _expGauge = null;

		[SerializeField]
		private UILabel _levelTitleLabel = null;

		[SerializeField]
		private UIGrid _skillLvGrid = null;

		[SerializeField]
		private UILabel _skillTitleLabel = null;

		[SerializeField]
		private UILabel _skillName = null;

		[SerializeField]
		private UILabel _skillDescription = null;

		[SerializeField]
		private UILabel _motionTitleLabel = null;

		[SerializeField]
		private UIGrid _motionLvGrid = null;

		[SerializeField]
		private AttributePool _attributePool = null;

		/// <summary>
		/// Single source of level icons for both the skill grid and the motion grid.
		/// </summary>
		[SerializeField]
		private LvIconPool _lvIconPool = null;

		private IdolDetailModel _idolDetailModel = null;
		#endregion

		#region Method	
		public void Init(IdolDetailModel idolDetailModel)
		{
			_idolDetailModel = idolDetailModel;

			_levelTitleLabel.text = MST_MESSAGE.HALL.AVATAR_LEVEL;
			_skillTitleLabel.text = MST_MESSAGE.HALL.HALL_AVATAR_SKILL;
			_motionTitleLabel.text = MST_MESSAGE.HALL.AVATAR_MOTION;

			_idolDetailModel.Name.SkipLatestValueOnSubscribe().Subscribe(e => 
			{
				_name.text = e;
			}).AddTo(this);

			_idolDetailModel.AttributeList.SkipLatestValueOnSubscribe().Subscribe(e => 
			{
				StartCoroutine(OnAttributeChangedCoroutine(e));
			}).AddTo(this);

			_idolDetailModel.ExpPercent.SkipLatestValueOnSubscribe().Subscribe(e => 
			{
				_expGauge.value = e;
			}).AddTo(this);

			_idolDetailModel.SkillData.SkipLatestValueOnSubscribe().Subscribe(e => 
			{
				_skillName.text = e.Name;
				_skillDescription.text = e.Description;
				StartCoroutine(OnSkillLvChanged(e.CurrentLv, e.MaxLv));
			}).AddTo(this);

			_idolDetailModel.MotionLv.SkipLatestValueOnSubscribe().Subscribe(e => 
			{
				StartCoroutine(OnMotionLvChanged(e.CurrentLv, e.MaxLv));
			}).AddTo(this);
		}

		private IEnumerator OnAttributeChangedCoroutine(List<AttributeData> attributeDataList)
		{
			// Every current row goes back to the attribute pool first, and the yield pushes the
			// rebuild to the next frame.
			_attributeList.GetChildList().ForEach(_attributePool.Return);
			yield return null;

			attributeDataList.ForEach(e =>
			{
				var attribute = _attributePool.Rent(e);
				attribute.SetParent(_attributeList.transform, false);
				attribute.localScale = Vector3.one;
				// Reposition runs after each row is added, and once more after the off/on toggle
				// below.
				_attributeList.Reposition();
			});

			// Switching the table off for one frame and on again, then calling Reposition, lays
			// out the complete new set of rows together.
			_attributeList.gameObject.SetActive(false);
			yield return null;

			_attributeList.gameObject.SetActive(true);
			_attributeList.Reposition();
		}

		private IEnumerator OnSkillLvChanged(int currentLv, int maxLv)
		{
			_skillLvGrid.GetChildList().ForEach(e => 
			{
				_skillLvGrid.RemoveChild(e);
				_lvIconPool.Return(e);
			});
			yield return null;

			// Rent is told whether each slot is within the current level. Example: with currentLv
			// 2 and maxLv 5 it gets true for indices 0 and 1 and false for 2 to 4. With maxLv 0
			// the grid stays empty.
			for(var i = 0; i < maxLv; i++)
			{
				var lvIcon = _lvIconPool.Rent(i < currentLv);
				_skillLvGrid.AddChild(lvIcon);
				lvIcon.localScale = Vector3.one;
			}

			_skillLvGrid.gameObject.SetActive(false);
			yield return null;

			_skillLvGrid.gameObject.SetActive(true);
			_skillLvGrid.Reposition();
		}

		private IEnumerator OnMotionLvChanged(int currentLv, int maxLv)
		{
			// Same steps as OnSkillLvChanged but on the motion grid. Icons from both grids return
			// to the one _lvIconPool.
			_motionLvGrid.GetChildList().ForEach(e =>
			{
				_motionLvGrid.RemoveChild(e);
				_lvIconPool.Return(e);
			});
			yield return null;

			for(var i = 0; i < maxLv; i++)
			{
				var lvIcon = _lvIconPool.Rent(i < currentLv);
				_motionLvGrid.AddChild(lvIcon);
				lvIcon.localScale = Vector3.one;
			}

			_motionLvGrid.gameObject.SetActive(false);
			yield return null;

			_motionLvGrid.gameObject.SetActive(true);
			_motionLvGrid.Reposition();
		}
		#endregion
	}
}
