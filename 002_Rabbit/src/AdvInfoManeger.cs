/*
 * Tracks playback position and per-scene state for one adventure scene. Its rows are keyed by
 * sequence number. The constructor loads the rows and starts at sequence 1. UpdateSceneInfo moves
 * to the next existing number, skipping gaps, and SetCurrentMstScene jumps to a given row. It also
 * holds the state shared with other systems, the latest message and the characters on screen by
 * position.
 */
using System.Collections.Generic;

public class AdvInfoManeger 
{
	public int sceneId;
	public int sequenceNo;	// 再生する処理内容のシーケンス番号
	public int sequenceEndingNo;		// 終了シーケンス

	public IDictionary<int, MstSceneData> sceneDataDic;
	public MstSceneData currentMstScene;
	/// <summary>
	/// Other code reads and sets this to coordinate with the flow, for example PROCESSING while
	/// busy and END when the story is over.
	/// </summary>
	public ADVENTURE_DEFINE.STATE sequenceState;	// 他のシステムと連携するフラグ
	public ADVENTURE_DEFINE.OPTION_STATE optionState;

	public AdvMessageDataView latestMessage;
	public IDictionary<int, AdvActorCharaDataView> actorCharaDic;	// ポジション型でキャラクターを管理
	public List<AdvActorCharaDataView> latestActorCharaList;

	public AdvInfoManeger()
	{
	}

	public AdvInfoManeger(int sceneId)
	{
		this.sceneId		= sceneId;
		sceneDataDic		= Cache.mst.GetStoryData(sceneId);

		// シーンの初期化
		InfoInit();
	}

	public bool isEndSequence
	{
		get
		{
			// The end is reached once sequenceNo passes the highest sequence number, so rows after
			// a gap in the numbering still play.
			return sequenceNo > System.Linq.Enumerable.Max(sceneDataDic.Keys);
		}
	}

	public bool isMessage
	{
		get
		{
			return latestMessage != null;
		}
	}

	/// <summary>
	/// True while the latest message's typewriter is still running. It checks the loud or normal
	/// typewriter depending on which style the message uses, and is false when there is no message.
	/// </summary>
	public bool isTypeWrite
	{
		get
		{
			if ( !isMessage)
			{
				return false;
			}


			if ( latestMessage.isTypeLoud)
			{
				if ( latestMessage.typeWriterLoud.isActive)
				{
					return true;
				}
			}
			else
			{
				if ( latestMessage.typeWriterNormal.isActive)
				{
					return true;
				}
			}
			return false;
		}
	}

	protected void InfoInit()
	{
		sequenceNo					= 1;

        // If several rows use the "ending" command, the last one visited in dictionary order wins.
        // Without one, sequenceEndingNo stays 0.
        foreach( var tmpCurrentMstScene in sceneDataDic)
        {
            if ( tmpCurrentMstScene.Value.commandName.Equals( "ending"))
            {
                sequenceEndingNo    = tmpCurrentMstScene.Value.sequenceNo;
            }
        }

		// The scene must contain a row with sequence number 1, or this lookup throws.
		currentMstScene				= sceneDataDic[sequenceNo];
		sequenceState				= ADVENTURE_DEFINE.STATE.WAIT;
		optionState					= ADVENTURE_DEFINE.OPTION_STATE.NONE;

		// キャラ情報の初期化
		actorCharaDic				= new Dictionary<int, AdvActorCharaDataView>();
		latestActorCharaList		= new List<AdvActorCharaDataView>();
	}


	// シーケンスを更新し、扱うシナリオを１つ進める
	public void UpdateSceneInfo()
	{
		if ( isEndSequence)
		{
			return;
		}

		// 次のシーケンス
		sequenceNo++;

		// 進めた結果、実在すること保障
		if( !sceneDataDic.ContainsKey( sequenceNo))
		{
			// Gaps are skipped recursively. With keys {1,2,5} at 2, the number steps 3 then 4 and
			// lands on 5. At 5 it becomes 6 and stops, and currentMstScene stays on row 5.
			UpdateSceneInfo();
			return;
		}

		// ここまで来れば次のシナリオ情報に進めたので情報を更新する
		if ( isEndSequence)
		{
			return;
		}

		currentMstScene = sceneDataDic[sequenceNo];
	}

	// 指定のシーケンスナンバーのコマンドから再生(現時点では分岐選択肢を期待)
	public void SetCurrentMstScene( int sequenceNo)
	{
		// For example, jumping to 7 sets 6 first, so the following UpdateSceneInfo lands on 7, or
		// on the next existing number if 7 is missing.
		this.sequenceNo		= sequenceNo - 1;	// 次に進める際に進めて帰ってくるので-1しておく
        UpdateSceneInfo();
		
		sequenceState		= ADVENTURE_DEFINE.STATE.NEXT;
	}

	/// <summary>
	/// Returns null when no character occupies that position.
	/// </summary>
	public AdvActorCharaDataView GetActorChara( int positionType)
	{
		if ( !actorCharaDic.ContainsKey( positionType))
		{
			return null;
		}

		return actorCharaDic[positionType];
	}
}
