/*
 * Fills one row of a ranking list, either from another player's RankingData entry or, for the
 * player's own row, from the ranking response plus the cached local user. Both entry points run
 * the same three steps in order. SetRanking shows the rank text, score, medal icon and background.
 * SetUserInfo shows the name, user rank, pin image and own-row marker. SetCenterChara shows the
 * lead character. Only InitRankData stores the entry and the tap callback that OnSelectUserData
 * later uses; InitMyRankData sets neither.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RankingDataView : BaseDataView
{
    // ランキング
    public UILabel[] labelRank;					//ランキング順位
    /// <summary>
    /// Shown in place of the rank labels when the rank is 0.
    /// </summary>
    public GameObject objectNoRanking;
    public UILabel labelUserName;				//ユーザーネーム
    public UILabel labelUserRank;				//ユーザーランク
    public UILabel labelScore;					//スコア
    public GameObject[] rankIcon;                 //メダルアイコン
    public GameObject normalBg;
    public GameObject topBg;
    public CharaDataView charaDataView;         //使用編成データ
    public UILabel lblCharaLevel;               //センターキャラレベルラベル
    /// <summary>
    /// Active only when the row's user id equals the cached local user's id.
    /// </summary>
    public GameObject myRankObject;             //自分の順位の時だけアクティブ

    public GameImageView pinsImage;                //称号ピンズ

    public string labelRankFormat = "{0}";
    /// <summary>
    /// D7 pads the score to seven digits, for example 12345 becomes "0012345".
    /// </summary>
    public string labelScoreFormat = "{0:D7}";
    public string textNoScore = string.Empty;
    public string formatCharaLevel = "Lv.{0}";

    // 紐づくデータ
    private RankingData rankingData;
    /// <summary>
    /// Null leaves a tap with no effect.
    /// </summary>
    private Action<RankingData> selectUserAction;           //押した時

    // ランキング入力初期化
    public void InitRankData(RankingData rankingData, Action<RankingData> selectUserAction = null) 
	{
        this.rankingData = rankingData;
		this.selectUserAction = selectUserAction;

        // ランキングに入っていない場合は、ユーザーの順位に合わせた表記
        SetRanking(this.rankingData.Rank, this.rankingData.Score);
        SetUserInfo(this.rankingData.Nickname, rankingData.UserRank, rankingData.PinsId, this.rankingData.UserId);
        SetCenterChara(this.rankingData.MainCenterCharaId, this.rankingData.MainCenterCharaLv, this.rankingData.MainCenterCharaSecretFlg, this.rankingData.MainCenterCharaSetBrooch);
    }

    // 自分のランキング初期化
    public void InitMyRankData(RankingResponse rankingResponse)
    {
        SetRanking(rankingResponse.MyRank, rankingResponse.MyScore);
        SetUserInfo(Cache.user.param.nickname, Cache.user.param.rank,Cache.user.param.pinsId, string.Empty);
        SetCenterChara(Cache.user.param.mainCenterCharaId, Cache.user.param.mainCenterCharaLevel, Cache.user.param.isMainCenterCharaSecret, Cache.user.GetCharaEquipBroochDataList(Cache.user.param.mainCenterCharaUniqueId));
    }

    /// <summary>
    /// ランキングデータ送信
    /// </summary>
    protected void SetRanking(int rank, int score)
    {
        // A rank of 0 hides every rank label and shows objectNoRanking instead, although the rank
        // text below is still computed and written into the hidden labels.
        bool rankingFlg = rank == 0;

        // ランキング
        string rankingString = string.Empty;

        // A positive rank is formatted with labelRankFormat. Otherwise a positive score gives the
        // out-of-ranking message, and a score of 0 or less gives the no-ranking message.
        if (rank > 0)
        {
            rankingString = string.Format(this.labelRankFormat, rank);
        }
        else
        {
            if (score > 0)
            {
                // ランキング外
                rankingString = MST_MESSAGE.LIVE.OUT_OF_RANKING;
            }
            else
            {
                // ランキングなし
                rankingString = MST_MESSAGE.LIVE.NO_RANKING;
            }
        }

        foreach (var i in labelRank)
        {
            UtilComponent.SetLabel(i, rankingString);
            i.SetActive(!rankingFlg);
        }

        UtilComponent.SetActive(this.objectNoRanking, rankingFlg);

        // スコアを入力する
        UtilComponent.SetLabel(this.labelScore, string.Format(this.labelScoreFormat, score));

        // ランキング順位によってアイコンをOn/Offする
        for (int i = 0; i < rankIcon.Length; i++) 
		{
			// Icon i is shown only for rank i+1, so with three icons ranks 1 to 3 each get their
			// own medal and every other rank, 0 included, shows none.
			UtilComponent.SetActive(rankIcon[i], (i + 1) == rank);
		}

		// 背景切り替え3位以内はtop3の背景
		bool isTopBg = rank <= 3;
        // The test is rank <= 3, which also holds for rank 0, so an unranked row gets the top
        // background; the two backgrounds are always shown exclusively.
        UtilComponent.SetActive(this.topBg, isTopBg);
        UtilComponent.SetActive(this.normalBg, !isTopBg);
    }

    /// <summary>
    /// ユーザー情報送信
    /// </summary>
    protected void SetUserInfo(string nickname, int userRank, int pinsId, string userId)
    {
        // The pin image is optional per prefab and loads only when one is assigned.
        if (this.pinsImage != null)
        {
            //TOP用ピンズ表示
            this.pinsImage.LoadItemImage(pinsId);
        }

        // ユーザーネーム
        UtilComponent.SetLabel(this.labelUserName, nickname);

        // 自分のランキングはランク数字、他のユーザーはユーザー確認で表示
        UtilComponent.SetLabel(this.labelUserRank, userRank.ToString());
        // InitMyRankData passes an empty string here, so on the own row the marker appears only if
        // the cached user id is also empty. In list rows it marks the entry that belongs to the
        // local user.
        UtilComponent.SetActive(this.myRankObject, userId == Cache.user.param.userId);
    }

    /// <summary>
    /// センターキャラの情報送信
    /// </summary>
    protected void SetCenterChara(int mainCenterCharaId, int mainCenterCharaLv, bool isCenterCharaSecret, List<UserBroochData> broochList)
    {
        // キャラ名
        if (this.charaDataView != null && Cache.mst.chara.ContainsKey(mainCenterCharaId))
        {
            // Runs only when the view exists and the master data has the id. Otherwise the
            // character, brooches and level label keep whatever they showed before.
            this.charaDataView.Init(new ViewCharaData(Cache.mst.chara[mainCenterCharaId], isCenterCharaSecret));
            this.charaDataView.SetBroochIcon(broochList);
            UtilComponent.SetLabel(this.lblCharaLevel, string.Format(formatCharaLevel, mainCenterCharaLv));
        }
    }

    /// <summary>
    /// データ選択
    /// </summary>
    public void OnSelectUserData()
    {
        // Passes the entry stored by InitRankData; without a callback the tap does nothing.
        if (selectUserAction != null)
        {
            selectUserAction(rankingData);
        }
    }
}
