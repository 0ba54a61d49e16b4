/*
 * Binds one note-map grid cell's view to its IGridModel. Initialize reads the master grid type
 * once to pick the start/goal, stamp or ordinary layout. It then subscribes to the model's
 * reactive values (position, icon, line, stamp image, selection, status-up text, outline) so that
 * later model changes repaint the cell, and AddTo ties each subscription to this GameObject.
 * Selection runs in a loop: OnPushGrid raises the blocker and asks the model to select, the
 * model's Select stream calls back into Select, and OnCloseModal deselects. Initialize must run
 * before the other public methods, since each of them reads gridModel.
 */
using System.Linq;
using Rabbit.Data.RabbitNote;
using Rabbit.Helper.RabbitNote.Map;
using Rabbit.Model.RabbitNote.Common;
using Rabbit.Model.RabbitNote.Map;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.RabbitNote.Map
{
	/// <summary>
	/// ノート・マスのプレゼンター.
	/// </summary>
	public class GridPresenter : MonoBehaviour
	{
		// 行き止まりマス
		[Header("行き止まり")]
		[SerializeField]
		private GameObject objDeadEnd;

		// 通常マス
		[Header("通常マス")]
		[SerializeField]
		private UISprite sprIconOutline;

		[SerializeField]
		private UISprite sprIcon;

		[SerializeField]
		private UILabel lblUpStatusValue;

		// スタート・ゴールマス
		[Header("スタートorゴールマス")]
		[SerializeField]
		private GameObject objStartAndGoalIcon;

		[SerializeField]
		private UILabel lblStartAndGoal;

		[SerializeField]
		private UISprite sprStartAndGoalIcon;

		// 線
		[Header("線のスプライト")]
		[SerializeField]
		private UISprite gridLine;

		[SerializeField]
		private UISprite gridLineOpen;

		[SerializeField]
		private BoxCollider colIcon;

		// 落書き・刻印
		[Header("落書き")]
		[SerializeField]
		private GameImageView imgStamp;

		/// <summary>
		/// Objects hidden on stamp cells and shown on every other cell; Initialize sets each one
		/// once.
		/// </summary>
		[SerializeField]
		private GameObject[] objUnActivateWhenStampArray;

		// 演出
		[Header("演出")]
		[SerializeField]
		private GridAnimator gridAnimator;

		[SerializeField]
		private LineAnimation lineAnimation;

		public IGridModel gridModel { get; private set; }

		/// <summary>
		/// Last selection state applied to the view. The Select stream filter compares against it,
		/// so Select, and with it the depth shift in SetDepth, runs only when the value really
		/// changes.
		/// </summary>
		private bool isSelect;

		private IMapModel mapModel;
		private IBlockerModel blockerModel;

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Initialize(IGridModel gridModel, IMapModel mapModel, IBlockerModel blockerModel)
		{
			this.gridModel = gridModel;
			this.mapModel = mapModel;
			this.blockerModel = blockerModel;

			// The master grid_type is cast to the enum once. A cell that is neither start, goal
			// nor stamp is treated as an ordinary icon cell.
			Defines.GridType gridType = (Defines.GridType)this.gridModel.GetMstGrid().grid_type;

			bool isStart = gridType.Equals(Defines.GridType.Start);
			bool isGoal = gridType.Equals(Defines.GridType.Goal);
			bool isStamp = gridType.Equals(Defines.GridType.Stamp);

			// all
			objStartAndGoalIcon.SetActive(isStart || isGoal);
			lblStartAndGoal.text = isStart ? "START" : isGoal ? "GOAL" : string.Empty;
			sprIcon.gameObject.SetActive(!isStart && !isGoal && !isStamp);

			// スタート／ゴールマスの色
			if (isStart || isGoal)
			{
				// The colour lookup goes from the master grid's board_id to growthBoardData, and
				// from there to the character profile. The profile's mainCol is used unless
				// startAndGoalGridColorDictionary holds an entry for that profile id.
				MstCharaProfileData charaProfile = Cache.mst.charaProfile[Cache.mst.growthBoardData[this.gridModel.GetMstGrid().board_id].chara_profile_id];

				Color col = charaProfile.mainCol;

				if (Defines.startAndGoalGridColorDictionary.ContainsKey(charaProfile.charaProfileId))
				{
					col = Defines.startAndGoalGridColorDictionary[charaProfile.charaProfileId];
				}
					
				sprStartAndGoalIcon.color = col;
			}

			if (isGoal)
			{
				// The goal cell registers itself with the map model during its own Initialize.
				this.mapModel.SetGoalGridModel(this.gridModel);
			}

			// Only ordinary cells get an active tap collider, so start, goal and stamp cells never
			// reach OnPushGrid through it.
			colIcon.enabled = !isStart && !isGoal && !isStamp;

			// events

			// グリッドの座標
			this.gridModel.Pos
				.Subscribe(v =>
					{
						SetGridPosition(v);
					})
				.AddTo(this.gameObject);

			// アイコンのスプライト
			this.gridModel.IconSpriteName
				.Subscribe(s =>
					{
						SetIconSprite(s);
					})
				.AddTo(this.gameObject);

			// 線
			this.gridModel.DrawGridLine
				.Where(data => data != null)
				.Subscribe(data =>
					{
						DrawLine(data);
					})
					.AddTo(this.gameObject);

			this.gridModel.StampImage
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s => 
				{
					SetStampImage(s);
				})
				.AddTo(this.gameObject);

			// The filter drops repeats of the current state, so that SetDepth's relative ±100
			// shift is not applied twice in a row.
			this.gridModel.Select
				.Where(b => !b.Equals(isSelect))
				.Subscribe(b => 
				{
					Select(b);
				})
				.AddTo(this.gameObject);

			this.gridModel.StatusUpGridValue
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s => 
				{
					lblUpStatusValue.text = s;	
				})
				.AddTo(this.gameObject);

			this.gridModel.IsDisplayIconOutline
				.Subscribe(isActive => 
				{
					sprIconOutline.gameObject.SetActive(isActive);
				})
				.AddTo(this.gameObject);

			for (int i = 0; i < objUnActivateWhenStampArray.Length; i++)
			{
				objUnActivateWhenStampArray[i].SetActive(!isStamp);
			}

			// The model is initialized only after every subscription above is in place, so any
			// values it publishes are caught by them. The dead-end check below reads the status as
			// it stands afterwards.
			this.gridModel.Initialize();

			// 行き止まりマス用の表示処理
			if (this.gridModel.GetGridStatus().Equals(Defines.GridStatus.DeadEnd))
			{
				// Dead-end cells hide the icon, the outline and the value label, and show
				// objDeadEnd in their place.
				lblUpStatusValue.gameObject.SetActive(false);
				sprIcon.gameObject.SetActive(false);
				sprIconOutline.gameObject.SetActive(false);
				UtilComponent.SetActive(objDeadEnd, true);
			}
				
			imgStamp.gameObject.SetActive(isStamp);
			
			this.ActivateIconOutline(this.gridModel.GetGridStatus());
		}

		/// <summary>
		/// Writes the new status to the model and refreshes the outline. The outline is the only
		/// part of the view this method updates directly.
		/// </summary>
		public void UpdateGridStatus(Defines.GridStatus status)
		{
			this.gridModel.UpdateGridStatus(status);
			this.ActivateIconOutline(status);
		}

		/// <summary>
		/// アイコンの枠の表示の有無.
		/// </summary>
		private void ActivateIconOutline(Defines.GridStatus status)
		{
			// The outline shows only for the AbleToOpen and AbleToOpenUseStone statuses; every
			// other status, DeadEnd included, hides it.
			sprIconOutline.gameObject.SetActive(status.Equals(Defines.GridStatus.AbleToOpen) || status.Equals(Defines.GridStatus.AbleToOpenUseStone));
		}

		/// <summary>
		/// 線のアニメーションの開始
		/// </summary>
		/// <param name="callbackFinishAnimation">終了時に行う任意の処理</param>
		public void StartLineAnimation(System.Action callbackFinishAnimation)
		{
			// The outline is hidden before the line animation starts and is not restored here.
			sprIconOutline.gameObject.SetActive(false);
			this.lineAnimation.StartGridLineAnimation(this.gridModel, callbackFinishAnimation);
		}

		/// <summary>
		/// 開くアニメーションの開始
		/// </summary>
		/// <param name="callbackFinishAnimation">終了時に行う任意の処理</param>
		public void StartOpenGridAnimation(System.Action callbackFinishAnimation)
		{
			this.gridAnimator.StartOpenGridAnimation(gridModel, callbackFinishAnimation);
		}

		private void SetGridPosition(Vector2 pos)
		{
			// Model y grows downward while local y grows upward, so y is negated; for example,
			// model (120, 80) becomes local (120, -80, 0).
			this.transform.localPosition = new Vector3(pos.x, -pos.y);
		}

		/// <summary>
		/// アイコンのスプライトの設定
		/// </summary>
		private void SetIconSprite(string spriteName)
		{
			// An empty sprite name, or a dead-end status, hides the icon instead of assigning the
			// sprite.
			if (string.IsNullOrEmpty(spriteName) || this.gridModel.GetGridStatus().Equals(Defines.GridStatus.DeadEnd))
			{
				this.sprIcon.gameObject.SetActive(false);
				return;
			}

			this.sprIcon.spriteName = spriteName;
			this.sprIcon.MakePixelPerfect();

			if (!this.sprIcon.gameObject.activeSelf)
			{
				this.sprIcon.gameObject.SetActive(true);
			}

			return;
		}

		/// <summary>
		/// 線を表示する.
		/// </summary>
		private void DrawLine(GridLineData data)
		{
			gridLine.height = (int)data.height;
			gridLineOpen.height = (int)data.height;

			// The direction enum value times 45 degrees is applied as a negative Z rotation. For
			// example, direction 2 gives 90 and a rotation of -90.
			float eulerAngles = (int)data.direction * 45;
			this.gridLine.transform.eulerAngles = new Vector3(0, 0, -eulerAngles);
			this.gridLineOpen.transform.eulerAngles = new Vector3(0, 0, -eulerAngles);

			// When isStampGrid holds, the choice between the open and closed line follows
			// IsOpenPrevGrid rather than data.gridStatus. In both branches exactly one of the two
			// line sprites ends up active.
			bool isStampGrid = gridModel.GetMstGrid().grid_type.Equals(3);

			this.gridLine.gameObject.SetActive(isStampGrid ? !gridModel.IsOpenPrevGrid() : !data.gridStatus.Equals(Defines.GridStatus.Open));
			this.gridLineOpen.gameObject.SetActive(isStampGrid ? gridModel.IsOpenPrevGrid() : data.gridStatus.Equals(Defines.GridStatus.Open));

			// The open-line colour is the noteLineCol of the board's character profile. Single
			// throws unless exactly one board and exactly one profile match.
			int charaProfileId = Cache.mst.growthBoardData.Single(val => val.Value.board_id.Equals(gridModel.GetMstGrid().board_id)).Value.chara_profile_id;
			MstCharaProfileData mst = Cache.mst.charaProfile.Single(val => val.Value.charaProfileId.Equals(charaProfileId)).Value;
			gridLineOpen.color = mst.noteLineCol;
		}

		/// <summary>
		/// 選択.
		/// </summary>
		/// <param name="isSelect">If set to <c>true</c> is select.</param>
		private void Select(bool isSelect)
		{
			this.isSelect = isSelect;

			// Selecting hands the cell to the map model, and deselecting releases the blocker
			// raised in OnPushGrid.
			if (this.isSelect)
			{
				/// マスのデータをモデルmapModelに渡す.
				this.mapModel.SelectGrid(this.gridModel);
			}
			else
			{
				this.blockerModel.Set(false);
			}

			// For dead-end cells the blocker is released and the collider and depth changes are
			// skipped. isSelect is still stored, but their depth never shifts.
			if (this.gridModel.GetGridStatus().Equals(Defines.GridStatus.DeadEnd))
			{
				this.blockerModel.Set(false);
				return;
			}

			// While the cell is selected its collider is off, so it takes no further pushes until
			// it is deselected.
			this.colIcon.enabled = !this.isSelect;
			this.SetDepth();
		}

		private void SetStampImage(string path)
		{
			this.imgStamp.LoadImageName(path, false);
		}

		public void OnPushGrid()
		{
			// Raises the input blocker, plays the DONE sound effect and asks the model to select.
			// The view changes happen in Select once the model's Select stream reports the change.
			this.blockerModel.Set(true);
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			this.gridModel.IsSelect(true);

		}

		/// <summary>
		/// 報酬の詳細を表示するモーダルが隠れる時に通知される処理
		/// </summary>
		public void OnCloseModal()
		{
			gridModel.IsSelect(false);
		}

		private void SetDepth()
		{
			// Adds 100 on select and subtracts 100 on deselect, lifting the outline, icon and
			// value label while the cell is selected. Because depth is added rather than set, each
			// select must pair with one deselect; for example, 10 goes to 110 and back to 10.
			int depth = (isSelect) ? +1 : -1;

			this.sprIconOutline.depth += (100 * depth);
			this.sprIcon.depth += (100 * depth);
			this.lblUpStatusValue.depth += (100 * depth);
		}
	}
}
