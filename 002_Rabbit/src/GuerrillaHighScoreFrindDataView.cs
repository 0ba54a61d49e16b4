/*
 * Fills one row of a guerrilla event high-score ranking from a server record. Init copies six
 * values out of the AppData record, looks up the rank master row by event id and rank, and then
 * SetFriendData pushes everything into the labels and images. The marker object is shown only on
 * the row whose user id equals the logged-in user's.
 */
using UnityEngine;

public class GuerrillaHighScoreFrindDataView : BaseDataView
{
	public string userId { get; private set; }
	public string userName {  get; private set; }
	public int charaId { get; private set; }
	public int pinsId { get; private set; }
	public int score { get; private set; }
	public int rank { get; private set; }
	public CharaDataView charaDataView;
	public GameImageView pinsImage;
	public UILabel lblUserName;
	public UILabel lblRankName;
	public UILabel lblScore;
	public GameImageView rankIconImageView;
	public MstEventGuerrillaRankData mEventGuerrillaRankData { get; private set; }
	public GameObject objUserItem;
	public bool isActive;

	public void Init(int eventId, AppData appData)
	{
		// Each key is cast straight to its type, so the record must carry all six keys with those
		// types.
		userId = (string)appData["user_id"];
		userName = (string)appData["name"];
		charaId = (int)appData["chara_id"];
		pinsId = (int)appData["pins_id"];
		score = (int)appData["score"];
		rank = (int)appData["rank"];

		// Both the event id and the rank must exist in the cached master table. The rank name and
		// icon below come from this row.
		mEventGuerrillaRankData = Cache.mst.guerrillaEventRankData[eventId][rank];
		SetFriendData();
	}

	void SetFriendData()
	{
		// The image and chara views are optional and are skipped when unassigned. The labels go
		// through UtilComponent.SetLabel.
		if (pinsImage != null)
		{
			pinsImage.LoadItemImage(pinsId);
		}

		UtilComponent.SetLabel(lblUserName, userName);

		if (charaDataView != null)
		{
			charaDataView.Init(new ViewCharaData(Cache.mst.chara[charaId]));
		}

		UtilComponent.SetLabel(lblScore, score, false);
		UtilComponent.SetLabel(lblRankName, mEventGuerrillaRankData.rankName);

		if (rankIconImageView != null)
		{
			rankIconImageView.LoadImageName(mEventGuerrillaRankData.imagePath, false);
		}

		// Highlights the row of the player who is viewing the ranking.
		UtilComponent.SetActive(objUserItem, userId == Cache.user.param.userId);
		// Set last, so it is true only after every field has been applied.
		isActive = true;
	}
}
