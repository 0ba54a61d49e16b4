/*
 * Turns one growth-board grid's master data into display values for its reward panel, which views
 * observe through ReactiveProperties. The constructor stores the grid and its context but only
 * creates empty properties. Initialize then looks up the reward row and sets three independent
 * section flags: image reward, profile or status up. It fills the title and then only the sections
 * whose flag is set. The reward row is fetched only in Initialize, so OpenGrid and every Set
 * method depend on Initialize having run first. Within the status-up section, the step that
 * computes the added value must run before the ones that read it.
 */
using UnityEngine;
using UniRx;
using System.Linq;
using static APP_DEFINE;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Model.RabbitNote.Map
{
	public class GridRewardModel : IGridRewardModel
	{
		/// <summary>
		/// 報酬のタイトル
		/// </summary>
		private ReactiveProperty<string> _rewardTitle;
		/// <summary>
		/// 報酬のイメージを使用するか
		/// </summary>
		private ReactiveProperty<bool> _isEnableImageView;
		/// <summary>
		/// 報酬の説明文
		/// </summary>
		private ReactiveProperty<string> _rewardDescription;
		/// <summary>
		/// 報酬のイメージ
		/// </summary>
		private ReactiveProperty<string> _rewardImagePath;
		/// <summary>
		/// 報酬のイメージのスケール
		/// </summary>
		private ReactiveProperty<Vector3> _scaler;
		/// <summary>
		/// ステータスアップを使用するか
		/// </summary>
		private ReactiveProperty<bool> _isEnableStatusUp;
		/// <summary>
		/// ステータスアップマークのイメージ
		/// </summary>
		private ReactiveProperty<string> _statusUpGridSpriteName;
		/// <summary>
		/// ステータスアップマークの値
		/// </summary>
		private ReactiveProperty<string> _statusUpGridValue;
		/// <summary>
		/// 現在のアップステータス
		/// </summary>
		private ReactiveProperty<string> _currentUpStatus;
		/// <summary>
		/// アップ後のステータス
		/// </summary>
		private ReactiveProperty<string> _afterUpStatus;
		/// <summary>
		/// ステータスアップの説明
		/// </summary>
		private ReactiveProperty<string> _statusUpDescription;
		/// <summary>
		/// 属性
		/// </summary>
		private ReactiveProperty<CARD.ATTRIBUTE> _attribute;
		/// <summary>
		/// プロフィールを使用するか
		/// </summary>
		private ReactiveProperty<bool> _isEnableProfile;
		/// <summary>
		/// プロフィールアイコンを表示するか
		/// </summary>
		private ReactiveProperty<bool> _isDisplayProfileIcon;
		/// <summary>
		/// プロフィールコメント
		/// </summary>
		private ReactiveProperty<string> _profileComment;

		/// <summary>
		/// マスターグリッドデータ
		/// </summary>
		private MstGrowthBoardGridData mstGrid;
		/// <summary>
		/// マスター報酬データ
		/// </summary>
		private MstGrowthBoardGridRewardData mstReward;
		/// <summary>
		/// グリッドを表示して良いか
		/// </summary>
		private bool isOpenGrid;
        /// <summary>
        /// アップステータスの合計値
        /// </summary>
        private int totalStatusUpValue;
        /// <summary>
        /// アップステータスの値
        /// </summary>
        private int statusUpValue;
        /// <summary>
        /// グリッドオープンの通知かどうか
        /// </summary>
        private bool isGridOpenNotice;

		/// <summary>
		/// totalStatusUpValue is the amount already gained for this grid's attribute; it is shown
		/// as the current status and is the base of the after-up total. isGridOpenNotice only
		/// changes how SetReward words the description.
		/// </summary>
		public GridRewardModel(MstGrowthBoardGridData mstGrid, bool isOpenGrid, int totalStatusUpValue, bool isGridOpenNotice = false)
		{
			this.mstGrid = mstGrid;
			this.isOpenGrid = isOpenGrid;
			this.totalStatusUpValue = totalStatusUpValue;
			this.isGridOpenNotice = isGridOpenNotice;

			// Until Initialize runs, subscribers see only defaults: null strings, false flags, a
			// zero vector and the enum's default attribute.
			_rewardTitle = new ReactiveProperty<string>();
			_isEnableImageView = new ReactiveProperty<bool>();
			_rewardDescription = new ReactiveProperty<string>();
			_rewardImagePath = new ReactiveProperty<string>();
			_scaler = new ReactiveProperty<Vector3>();
			_isEnableStatusUp = new ReactiveProperty<bool>();
			_statusUpGridSpriteName = new ReactiveProperty<string>();
			_statusUpGridValue = new ReactiveProperty<string>();
			_currentUpStatus = new ReactiveProperty<string>();
			_afterUpStatus = new ReactiveProperty<string>();
			_statusUpDescription = new ReactiveProperty<string>();
			_attribute = new ReactiveProperty<CARD.ATTRIBUTE>();
			_isEnableProfile = new ReactiveProperty<bool>();
			_isDisplayProfileIcon = new ReactiveProperty<bool>();
			_profileComment = new ReactiveProperty<string>();
		}

		public ReactiveProperty<string> RewardTitle { get { return _rewardTitle; } }
		public ReactiveProperty<bool> IsEnableImageView { get { return _isEnableImageView; } }
		public ReactiveProperty<string> RewardDescription { get { return _rewardDescription; } }
		public ReactiveProperty<string> RewardImagePath { get { return _rewardImagePath; } }
		public ReactiveProperty<Vector3> Scaler { get { return _scaler; } }
		public ReactiveProperty<bool> IsEnableStatusUp { get { return _isEnableStatusUp; } }
		public ReactiveProperty<string> StatusUpGridSpriteName { get { return _statusUpGridSpriteName; } }
		public ReactiveProperty<string> StatusUpGridValue { get { return _statusUpGridValue; } }
		public ReactiveProperty<string> CurrentUpStatus { get { return _currentUpStatus; } }
		public ReactiveProperty<string> AfterUpStatus { get { return _afterUpStatus; } }
		public ReactiveProperty<string> StatusUpDescription { get { return _statusUpDescription; } }
		public ReactiveProperty<CARD.ATTRIBUTE> Attribute { get { return _attribute; } }
		public ReactiveProperty<bool> IsEnableProfile { get { return _isEnableProfile; } }
		public ReactiveProperty<bool> IsDisplayProfileIcon { get { return _isDisplayProfileIcon; } }
		public ReactiveProperty<string> ProfileComment { get { return _profileComment; } }

		/// <summary>
		/// 初期化処理を行います
		/// </summary>
		public void Initialize()
		{
			// mstReward is assigned only here, and every other method that reads it assumes it is
			// set.
			mstReward = Cache.mst.growthBoardGridRewardData[mstGrid.grid_reward_id];

			// Any one of the three image categories enables the image view. The three flags are
			// computed separately rather than as a choice, so a reward matching more than one
			// predicate would enable more than one section.
			var isReward = mstReward.IsHomeBg();
			isReward |= mstReward.IsRabbitChatBg();
			isReward |= mstReward.IsHallItem();

			var isProfile = mstReward.IsProfile();
			var isStatusUp = mstReward.IsStatusUp();

			//---------------------------------------//
			//表示設定
			//---------------------------------------//
			_isEnableImageView.Value = isReward;
			_isEnableProfile.Value = isProfile;
			_isEnableStatusUp.Value = isStatusUp;

			// The title is set for every grid, whatever its reward category.
			SetRewardTitle();

			//報酬更新
			if (isReward)
			{
				SetReward();
			}
			//プロフィール更新
			if (isProfile)
			{
				SetDisplayProfileIcon();
				SetProfileComment();
			}
			//ステータスアップ更新
			if (isStatusUp)
			{
				// SetUpStatusValue stores statusUpValue, which SetAfterUpStatus and
				// SetStatusUpDescription read, so it must stay ahead of them. SetCurrentUpStatus
				// is the step that sets Attribute.
				SetSpriteGrid();
				SetUpStatusValue();
				SetCurrentUpStatus();
				SetAfterUpStatus();
				SetStatusUpDescription();
			}
		}

		/// <summary>
		/// グリッドオープン時の内容を変更します
		/// </summary>
		public void OpenGrid()
		{
			// After the grid opens, this replaces the character-name message set by
			// SetProfileComment with the real profile comment.
			_profileComment.Value = mstReward.profile_comment;
		}

		/// <summary>
		/// 報酬のタイトルを設定します
		/// </summary>
		private void SetRewardTitle()
		{
			// icon_type is grouped through ConvertGroup before the lookup, so several icon types
			// can share one title.
			_rewardTitle.Value = Defines.lessonGridStatusTitleDictionary[Defines.ConvertGroup(mstGrid.icon_type)];
		}

		/// <summary>
		/// 報酬を設定します
		/// </summary>
		private void SetReward()
		{
			//ホーム背景だったら
			if (mstReward.IsHomeBg())
			{
				// The path comes from the image-name format table filled with the reward's item
				// id. The checks below are separate ifs, not else-ifs, so if several predicates
				// held, the last one's path and scale would win.
				var path = string.Format(
						FILE.FORMAT_IMAGE_NAMES[FILE.IMAGE_TYPE.HOME_CUSTOM_BG],
						mstReward.GetReward().itemId
				);

				_rewardImagePath.Value = path;
				// Both background kinds use this same reduced scale, while hall items keep
				// Vector3.one.
				_scaler.Value = new Vector3(0.18F, 0.18F, 1);
			}
			//夏実チャット背景だったら
			if(mstReward.IsRabbitChatBg()){
				var path = string.Format(
					FILE.FORMAT_IMAGE_NAMES[FILE.IMAGE_TYPE.CHARA_EPISODE_BG],
					mstReward.GetReward().itemId
				);

				_rewardImagePath.Value = path;
				_scaler.Value = new Vector3(0.18F, 0.18F, 1);
			}
			//ロビー小物だったら
			if (mstReward.IsHallItem())
			{
				//アバターアイテム
				int AvatarItemID = mstReward.GetReward().itemId;
				// Hall items go through the avatar item master, and the path is formatted with
				// that row's AvatarItemID.
				MstAvatarItem mstAvInfo = Cache.mst.AvatarItem[AvatarItemID];

				var path = string.Format(
						FILE.FORMAT_IMAGE_NAMES[FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON],
						mstAvInfo.AvatarItemID
				);
				
				_rewardImagePath.Value = path;
				_scaler.Value = Vector3.one;
			}

			//説明設定
			if (isGridOpenNotice) {
				// In notice mode the bare item name is shown and the formatted get-reward message
				// is skipped.
				_rewardDescription.Value = mstReward.GetReward().itemName;
				return;
			}
			_rewardDescription.Value = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_GET_REWARD, mstReward.GetReward().itemName);
		}

		/// <summary>
		/// グリッドのスプライトを設定します
		/// </summary>
		private void SetSpriteGrid()
		{
			// The raw icon_type is cast straight to the enum, so it must hold a value that the
			// sprite dictionary has as a key.
			var gridIconType = (Defines.GridIconType)mstGrid.icon_type;
			var spriteName = Defines.iconSpriteNameBaseDictionary[gridIconType];

			var richAttach = string.Empty;

			// For example, a base name "base" with rich_flg 1 gives "base_rich_on", and any other
			// rich_flg gives "base_on". The "_on" suffix is always added.
			richAttach += mstGrid.rich_flg.Equals(1) ? "_rich" : string.Empty;
			richAttach += "_on";

			spriteName += richAttach;

			_statusUpGridSpriteName.Value = spriteName;
		}

		/// <summary>
		/// アップステータスの値を設定します
		/// </summary>
		private void SetUpStatusValue()
		{
			var gridIconType = (Defines.GridIconType)mstGrid.icon_type;
			// value stays 0 for any icon type other than the three status types, so the display
			// shows a formatted 0 and the after total equals the current one.
			var value = 0;
			
			//シャウト
			if (gridIconType.Equals(Defines.GridIconType.StatusShout))
			{
				value = this.mstReward.chara_status_up_shout;
			}
			//ビート
			if (gridIconType.Equals(Defines.GridIconType.StatusBeat))
			{
				value =this.mstReward.chara_status_up_beat;
			}
			//メロディ
			if (gridIconType.Equals(Defines.GridIconType.StatusMelody))
			{
				value = this.mstReward.chara_status_up_melody;
			}

            // Kept in a field because SetAfterUpStatus and SetStatusUpDescription read it after
            // this method returns.
            statusUpValue = value;
			_statusUpGridValue.Value = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_ADD_VALUE, statusUpValue);
		}

		/// <summary>
		/// 現在のステータスアップを設定します
		/// </summary>
		private void SetCurrentUpStatus()
		{
			// Shout maps to RED, Beat to GREEN and Melody to BULE. This is the same pairing
			// MapModel.GetStatusUpValue uses to pick shout, beat or melody.
			var gridIconType = (Defines.GridIconType)mstGrid.icon_type;
			// For other icon types the label stays empty and Attribute is left unchanged.
			var attribute = string.Empty;

			//シャウト
			if (gridIconType.Equals(Defines.GridIconType.StatusShout))
			{
				attribute = MST_MESSAGE.RABBIT_NOTE.ATTRIBUTE_SHOUT_ENG;
				_attribute.Value = CARD.ATTRIBUTE.RED;
			}
			//ビート
			if (gridIconType.Equals(Defines.GridIconType.StatusBeat))
			{
				attribute = MST_MESSAGE.RABBIT_NOTE.ATTRIBUTE_BEAT_ENG;
				_attribute.Value = CARD.ATTRIBUTE.GREEN;
			}
			//メロディ
			if (gridIconType.Equals(Defines.GridIconType.StatusMelody))
			{
				attribute = MST_MESSAGE.RABBIT_NOTE.ATTRIBUTE_MELODY_ENG;
				_attribute.Value = CARD.ATTRIBUTE.BULE;
			}

			// The current value is the constructor's totalStatusUpValue. It is not recomputed
			// here.
			var currentStatus = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_STATUS_UP, attribute, totalStatusUpValue);
			_currentUpStatus.Value = currentStatus;
		}

		/// <summary>
		/// アップ後のステータスを設定します
		/// </summary>
		private void SetAfterUpStatus()
		{
			//アップ後の合計値を作る
			var afterStatus = totalStatusUpValue + statusUpValue;

			// For example, a total of 40 with a grid value of 5 is formatted as 45.
			_afterUpStatus.Value = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_ADD_VALUE, afterStatus);
		}


		/// <summary>
		/// ステータスアップの説明を設定します
		/// </summary>
		private void SetStatusUpDescription()
		{
			var gridIconType = (Defines.GridIconType)mstGrid.icon_type;
			// This uses the Japanese attribute labels, where SetCurrentUpStatus uses the English
			// ones.
			var attribute = string.Empty;

			//シャウト
			if (gridIconType.Equals(Defines.GridIconType.StatusShout))
			{
				attribute = MST_MESSAGE.RABBIT_NOTE.ATTRIBUTE_SHOUT_JP;
			}
			//ビート
			if (gridIconType.Equals(Defines.GridIconType.StatusBeat))
			{
				attribute = MST_MESSAGE.RABBIT_NOTE.ATTRIBUTE_BEAT_JP;
			}
			//メロディ
			if (gridIconType.Equals(Defines.GridIconType.StatusMelody))
			{
				attribute = MST_MESSAGE.RABBIT_NOTE.ATTRIBUTE_MELODY_JP;
			}

			var description = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_STATUS_UP_TEXT, attribute, statusUpValue);

			_statusUpDescription.Value = description;
		}

		/// <summary>
		/// プロフィールアイコンを表示するかどうかを設定します
		/// </summary>
		private void SetDisplayProfileIcon()
		{
			// Whenever the reward is a profile, the icon is shown, whether the grid is open or
			// not.
			_isDisplayProfileIcon.Value = true;
		}

		/// <summary>
		/// プロフィールコメントを設定します
		/// </summary>
		private void SetProfileComment()
		{
			//開くことが可能だったら
			if (isOpenGrid)
			{
				// When the grid can be opened, the real comment is shown. Otherwise a message
				// naming the character is shown until OpenGrid replaces it.
				_profileComment.Value = mstReward.profile_comment;
			}
			else
			{
				//キャラクタの名前を取得
				var charaProfileId = Cache.mst.growthBoardData
					.Single(val => val.Value.board_id.Equals(mstGrid.board_id)).Value.chara_profile_id;

				// This is the second of two lookups. The board found by board_id gives
				// chara_profile_id, and that id gives the character's name. LINQ Single throws if
				// either lookup finds no match or more than one.
				var charaName = Cache.mst.charaProfile
					.Single(val => val.Value.charaProfileId.Equals(charaProfileId)).Value.name;

				_profileComment.Value = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_PROFILE, charaName);
			}
		}
	}
}
