/*
 * Backs the context menu for one idol or stage item on the stage. Open stores the target and picks
 * an anchor from its position. Close clears focus on the stored targets and signals subscribers,
 * but keeps the targets. Untarget clears them. ChangeCostume opens the costume page for the
 * targeted idol, and the button texts come from MST_MESSAGE.
 */
using System;
using UniRx;
using UnityEngine;


namespace Rabbit.Model.Hall.TopAndPreview
{
	public class StageAvatarMenuModel
	{
		/// <summary>
		/// Several names share a value. LEFT, TOP_LEFT and UNKNOWN are all 2, NONE and TOP_RIGHT
		/// are 0, and BOTTOM_RIGHT equals BOTTOM (1). Comparing against these names cannot tell
		/// them apart.
		/// </summary>
		[Flags]
		public enum ANCHOR_POINT
		{
			NONE		 = 0,		// 原点
			BOTTOM		 = (1 << 0 ),
			LEFT		 = (1 << 1),
			TOP_LEFT     = (1 << 1),
			TOP_RIGHT    = 0,
			BOTTOM_LEFT  = (1 << 1 ) | (1 << 0 ),
			BOTTOM_RIGHT = (1 << 0 ) | (1 << 0 ),

			UNKNOWN      = 1 << 1 
		}

		private readonly int _eventId;
		private readonly ReactiveProperty<IdolModel> _targetIdol = new ReactiveProperty<IdolModel>();
		private readonly ReactiveProperty<StageItemModel> _targetStageItem = new ReactiveProperty<StageItemModel>();
		private readonly Subject<Unit> _closeSubject = new Subject<Unit>();
		private readonly ReactiveProperty<ANCHOR_POINT> _anchorPoint = new ReactiveProperty<ANCHOR_POINT>(ANCHOR_POINT.LEFT);

		public StageAvatarMenuModel()
		{

		}

		public IReadOnlyReactiveProperty<IdolModel> TargetIdol
		{
			get { return _targetIdol; }
		}

		public IReadOnlyReactiveProperty<StageItemModel> TargetStageItem
		{
			get { return _targetStageItem; }
		}

		public IObservable<Unit> OnClose
		{
			get { return _closeSubject; }
		}

		public IReadOnlyReactiveProperty<ANCHOR_POINT> AnchorPoint
		{
			get { return _anchorPoint; }
		}

		public string BringForwardButtonText
		{
			get { return MST_MESSAGE.HALL.AVATAR_SET_BRING_FORWARD; }
		}

		public string SendBackwardButtonText
		{
			get { return MST_MESSAGE.HALL.AVATAR_SET_SEND_BACKWARD; }
		}

		public string FlipButtonText
		{
			get { return MST_MESSAGE.HALL.AVATAR_SET_FLIP; }
		}

		public string CostumeButtonText
		{
			get { return MST_MESSAGE.HALL.CHANGE_CLOTH; }
		}

		#region [Update]
		public void ChangeCostume()
		{
			// Needs an idol target from Open(IdolModel). A null TargetIdol throws here.
			int idol_id =_targetIdol.Value.AvatarItemID;
			
			// パネルの初期化
			var panelOPT = new HallCostumePanelOption (idol_id, _eventId);

			// ページの初期化
			var pageOPT = new HallPageOption (panelOPT);
			// The costume panel option is built from the idol's AvatarItemID and _eventId, then
			// wrapped in a page option and passed to the scene manager.
			AppMgrs.scene.Next (pageOPT, panelOPT, true);
		}

		#endregion

		public void Open (IdolModel idolModel)
		{
			_targetIdol.Value = idolModel;
			UpdateAnchorPoint (idolModel.Position.Value);
		}

		public void Open(StageItemModel stageItemModel)
		{
			_targetStageItem.Value = stageItemModel;
			UpdateAnchorPoint(stageItemModel.Position.Value);
		}

		private void UpdateAnchorPoint(Vector2 targetPosition)
		{
			// A positive x adds LEFT and a positive y adds BOTTOM; zero counts as not positive.
			// For example, (3, 4) gives 3 (BOTTOM_LEFT), (3, -2) gives 2, and (-1, 0) gives NONE.
			var anchor = ANCHOR_POINT.NONE;

			if (targetPosition.x > 0)
			{ anchor |= ANCHOR_POINT.LEFT; }

			if (targetPosition.y > 0)
			{ anchor |= ANCHOR_POINT.BOTTOM;}
			_anchorPoint.Value = anchor;
		}

		public void FlipStageItem ()
		{
			// Needs a stage item target. A null TargetStageItem throws here.
			_targetStageItem.Value.Flip();
		}

		public void Close ()
		{
			// Unfocuses whichever targets are set, then emits close. The targets stay stored until
			// Untarget.
			if (_targetIdol.Value != null)
			{ _targetIdol.Value.SetFocus (false); }

			if (_targetStageItem.Value != null)
			{ _targetStageItem.Value.SetFocus(false); }

			_closeSubject.OnNext (Unit.Default);
		}

		public void Untarget()
		{
			if (_targetIdol.Value != null)
			{ _targetIdol.Value = null; }

			if (_targetStageItem.Value != null)
			{ _targetStageItem.Value = null; }
		}
	}
}
