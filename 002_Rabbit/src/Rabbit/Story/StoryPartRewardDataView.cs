/*
 * Shows one story reward. Character drops, normal or secret, fill the card view and the reward
 * label from the character master entry. Every other drop type goes to the item view.
 */
using UnityEngine;

namespace Rabbit.Story {
	/// <summary>
	/// ストーリー報酬表示
	/// </summary>
	public class StoryPartRewardDataView : MonoBehaviour {
		[SerializeField]
		private CharaCardDataView cardDataView;		// キャラ報酬表示
		[SerializeField]
		private ItemInfoDataView itemDataView;		// アイテム報酬表示
		[SerializeField]
		private UILabel rewardLabel;				// 報酬名ラベル

		/// <summary>
		/// 報酬情報をセットする
		/// </summary>
		public void SetItemData( ItemApiData itemData ) {
			// A null reward leaves both views untouched.
			if ( itemData == null ) {
				return;
			}
			itemData.DumpData();

			switch ( itemData.dropType ) {
				// キャラ報酬
				case APP_DEFINE.DROP_TYPE.CHARA:
				case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
					MstCharaData charaData = Cache.mst.chara[ itemData.itemId ];
					// Secret characters use the same master lookup; only this flag, passed into
					// ViewCharaData, differs.
					bool isSecret = itemData.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA;
					cardDataView.InitMaster( new ViewCharaData( charaData, isSecret ) );
					rewardLabel.SetLabel( charaData.name );
					cardDataView.SafeActive( true );
					break;
				// アイテム報酬
				default:
					itemDataView.SetItemLabel( itemData, 0 );
					itemDataView.SafeActive( true );
					break;
			}
		}
	}
}
