/*
 * Holds the story the player selected, reached through Cache, so the selection and result screens
 * read the same part, chapter and story master data. The scenario setters derive the chapter and
 * part from the story. The character story setter sets only its own data and flag. Event item
 * counts recorded during play are kept until Reset clears every field.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ストーリー選択時の情報を保持しておくクラス
/// </summary>
public class StorySelectData
{
    /// <summary>マスタのデータ</summary>
    public MstScenarioPartData         mPart;
    /// <summary>マスタのデータ</summary>
    public MstScenarioChapterData      mChapter;
    /// <summary>マスタのデータ</summary>
    public MstScenarioStoryData        mStory;
    public IDictionary<int,int>		   storyItemCountDic = new Dictionary<int, int>();
    public string					   chapterImageName;
    /// <summary>マスタのデータ</summary>
    public MstCharaStoryData		   mstCharaStoryData { get; private set; }


    /// <summary>キャラストーリーかどうか</summary>
    public	bool					   isCharaStory { get; private set; }


	/// <summary>
	/// The property returns this same instance, so callers can still change its contents; Reset
	/// clears it in place.
	/// </summary>
	private	Dictionary<int, int>	   _stockEventItemCountDic = new Dictionary<int, int>();
	/// <summary> ストリーを実行したことで入手したイベント報酬 </summary>
	public Dictionary<int, int>     stockEventItemCountDic { get { return _stockEventItemCountDic; } }

    /// <summary>
    /// シナリオ情報の設定
    /// </summary>
    /// <param name="storyId">ストーリーid</param>
    public void SetScenarioData(int storyId)
    {
        isCharaStory = false;

        // An unknown id leaves the previous story, chapter and part in place, although
        // isCharaStory has already been cleared.
        if (Cache.mst.scenarioStory.ContainsKey(storyId) == false ){
            return;
        }

        mStory   = Cache.mst.scenarioStory[storyId];

        // Chapter and part always come from the story's own links, so the three fields stay
        // consistent with each other.
        mChapter = mStory.chapterData;
        mPart    = mChapter.mstPartData;
    }

	/// <summary>
	/// シナリオ情報の設定
	/// </summary>
	/// <param name="storyData">ストーリーのマスターデータ</param>
	public void SetScenarioData(MstScenarioStoryData storyData)
	{
		isCharaStory = false;

		mStory   = storyData;

		mChapter = mStory.chapterData;
		mPart    = mChapter.mstPartData;
	}

    /// <summary>
    /// キャラストーリー情報の設定
    /// </summary>
    /// <param name="mstCharaStory">キャラストーリーのマスターデータ</param>
    public void SetCharaStoryData(MstCharaStoryData mstCharaStory)
    {
        // The scenario fields are not cleared here, so any earlier story data remains alongside
        // the character story.
        isCharaStory = true;
        mstCharaStoryData = mstCharaStory;
    }

	/// <summary>
	/// 入手したと判定のあったアイテム情報を登録
	/// </summary>
	public void SetEventItemCount(int itemId, int count)
	{
		// The count is replaced, not added: a call with count 3 for an item already holding 2
		// leaves 3.
		if (_stockEventItemCountDic.ContainsKey(itemId) == false)
		{
			_stockEventItemCountDic.Add(itemId, 0);
		}

		_stockEventItemCountDic[itemId] = count;
	}

    /// <summary>
    /// 保持しているデータをリセット
    /// </summary>
    public void Reset()
    {
        mPart          = null;
        mChapter       = null;
        mStory         = null;
        // Cleared in place, so any reference to this dictionary held elsewhere also becomes empty.
        storyItemCountDic.Clear();
        chapterImageName = string.Empty;
        mstCharaStoryData = null;
        isCharaStory = false;
		_stockEventItemCountDic.Clear();
   }
}
