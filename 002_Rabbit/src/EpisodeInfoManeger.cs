/*
 * Tracks playback position in one scenario: the current row number, that row's data, the state
 * driven by the panel controller and the turning-point view, and whether the episode has ended.
 * Rows come from the scene-episode cache keyed by sequence number and start at 1. UpdateSceneInfo
 * advances to the following number or to a row's jump target. Running past the row count marks the
 * end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class EpisodeInfoManeger
{
	public enum STATE
	{
		//  基本状態
		WAIT = 0,
		// ターニングポイントの選択待ち
		TURNING_WAIT,
		//　次のメッセージの抜き出し
		NEXT,
		//　メッセージ送信処理中
		PROCESSING,
		//　メッセージ送信処理が終了した後
		PROCES_AFTER,
		//　フルビュー切り替え中
		SWITCH_FULL,

		// 以下のものは未使用
		//　キャラクターの呼びかけ中
		REMARK_CHARA,
		//　ヒロインの呼びかけ中
		REMARK_HEROINE,
		//　送信ボタンを押してから送られるまで
		SEND,

		//　シナリオ終了
		END
	};

	//　現在のシークエンス
	public int sequenceNo;
	/// シーンIDが入っているView情報
	public ViewCharaData viewCharaData;
	//　キャラクターストーリーのエピソード一覧
	public IDictionary<int, MstSceneEpisodeData> mSceneEpisodeData;
	//　現在のシナリオ情報
	public MstSceneEpisodeData currentMstSceneEpisode;
	//　現在の状態
	public STATE sequenceState;
	//　ターニングポイント表示中
    public bool isTurningPointView { get; set; }
    //　エピソードの表示が終わったかどうか
    public bool isEndEpisode;

    public EpisodeInfoManeger(int sceneId)
    {
        sequenceNo = 1;
        mSceneEpisodeData = Cache.mst.GetSceneEpisode(sceneId);

        // The scenario must contain a row keyed 1, or the dictionary lookup throws.
        currentMstSceneEpisode = mSceneEpisodeData[1];

        sequenceState = STATE.WAIT;
    }

    //　シークエンスが最後の処理かどうか。
    public bool isEndSequence
    {
        get
        {
            // Example: with 5 rows, the step after row 5 makes sequenceNo 6, and 6 > 5 reports the
            // end.
            return this.sequenceNo > this.mSceneEpisodeData.Count;
        }
    }

    //　シークエンス情報の更新処理
    public void UpdateSceneInfo()
    {
        // A next number of 0 means go on in order. Anything else jumps, e.g. row 3 with next 7
        // moves to row 7.
        if (this.currentMstSceneEpisode.nextSequneceNo == 0)
        {
            sequenceNo++;
        }
        else
        {
            this.sequenceNo = this.currentMstSceneEpisode.nextSequneceNo;
        }

        // At the end, currentMstSceneEpisode keeps the last row, because no entry exists past the
        // count.
        if (this.isEndSequence) { return; }

        currentMstSceneEpisode = mSceneEpisodeData[sequenceNo];
    }


}
