/*
 * Static helpers for the adventure screen. It leaves the adventure for the story select screens,
 * or for tutorial ones before the tutorial is finished, after any running binary fetch has
 * stopped. It reports a finished ending story to the server, then reboots. It also parses scenario
 * text into TreeData.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;


public class AdvUtil
{
	/**
	 * ホーム画面に切り替える
	 * @endCallback ホーム画面へ切り替え後に処理を挿入したい場合
	 */
	public static void EndAdventureView( Action endCallback = null)
	{
        // Navigation waits until the running binary fetch has stopped, so the next screen does not
        // start during a file read.
        if ( AppMgrs.fileCri.isProcess)
        {
            AppMgrs.fileCri.StopGetBinary( () => { GoNextPage( endCallback);});
        }
        else
        {
            GoNextPage( endCallback);
        }
    }

    private static void GoNextPage( Action endCallback = null)
    {
        AppMgrs.audio.StopVoice();

        // -2 is Unity's SleepTimeout.SystemSetting, handing screen sleep back to the device
        // setting.
        UnityEngine.Screen.sleepTimeout = -2;
		// A supplied callback replaces the default page change entirely.
		if (endCallback != null)
		{
			endCallback();
			return;
		}

		// 次画面
        PageDisplayOption tmpPage = new StoryPageDisplayOption();
        PanelDisplayOption chapPanel, storyPanel;
        // Players who have not finished the tutorial go to the tutorial versions of the story page
        // and panels.
        if( Cache.user.param.isTutorialEnd)
        {
            chapPanel   = new ChapterSelectPanelDisplayOption();
            storyPanel  = new StorySelectPanelDisplayOption();
        }
        else
        {			
			tmpPage		= new TutorialStoryPageDisplayOption();
			chapPanel	= new TutorialChapterSelectPanelDisplayOption();
			storyPanel	= new TutorialStorySelectPanelDisplayOption();
        }
        AppMgrs.scene.NextMulti( tmpPage, new PanelDisplayOption[] { chapPanel, storyPanel});
    }

	public static void EndingEndAdventureView( )
	{
		IDictionary<object, object> param = new Dictionary<object, object>
		{
			{ "story_id",	Cache.storySelectData.mStory.storyId},
		};

		// ストーリー終了後、次の情報を取りに行く
		ApiAccess resultAccess = new ApiAccess( "scenario/result/",
            param, ( serverAccess, resultData) =>
            {
                AppMgrs.app.Reboot();
            }, false);
		AppMgrs.access.AccessSet( resultAccess, APP_DEFINE.ACCESS.LOADER_TYPE.BackGound);
	}

	private const string CSV_SPRIT = "[&]";
	/// <summary>
	/// The first line is the header. Each line is split on tabs if it contains one, otherwise on
	/// "[&amp;]". A data line with fewer columns than the header is joined to the next until it has
	/// enough. With a 3-column header, "x[&amp;]y" followed by "z[&amp;]w" becomes the row "x",
	/// "y\nz", "w".
	/// </summary>
	public static TreeData ConvertCSVToTreeData(string text, bool isMap = false)
	{
		string[] headline		= null;
		List<string[]> dataList = new List<string[]>();

		StringReader reader		= new StringReader( text);
		string[] spritList		= new string[] { CSV_SPRIT};

		// とりあえずヘッド情報を作る
		string line				= reader.ReadLine();
		if( line.Contains("\t"))
		{
			headline			= line.Split('\t');
		}
		else
		{
			headline			= line.Split( spritList, StringSplitOptions.None);
		}

		int headCount			= headline.Length;
		StringBuilder lineBuilder	= new StringBuilder();
		while( reader.Peek() > -1)
		{
			lineBuilder.AppendLine( reader.ReadLine());
			line				= lineBuilder.ToString();

			string[] row;
			if( line.Contains("\t"))
			{
				row				= line.Split('\t');
			}
			else
			{
				row				= line.Split( spritList, StringSplitOptions.None);
			}

			int rowCount		= row.Length;
			if (rowCount >= headCount)
			{	// 列数が揃うまではマルチラインとして次の行をつなげる
				dataList.Add( row);
				// The builder is reset only after a complete row, so an incomplete last record is
				// dropped.
				lineBuilder.Remove( 0, lineBuilder.Length);
			}
		}

		TreeData tree;

		// Only a single data row with isMap set becomes a flat map of header to value. Every other
		// case becomes an array of such maps.
		if ( dataList.Count == 1 && isMap != false)
		{ // Insertなどは単独行を保てる必要があるので1候補Mapもあり
			tree	= TreeData.Map;

			string[] row	= dataList[0];
			for (int i = 0; i < headCount; i++)
			{
				string item									= row[i].Trim();
				string head									= headline[i].Trim();
				tree[head]									= item;
			}
		}
		else
		{
			tree	= TreeData.Array;

			foreach (string[] row in dataList)
			{
				TreeData node								= TreeData.Map;

				for (int i = 0; i < headCount; i++)
				{
					// Trim removes the line endings that AppendLine leaves inside and at the end
					// of the joined columns.
					string item								= row[i].Trim();
					string head								= headline[i].Trim();

					node[head]								= item;
				}

				tree[-1]									= node;
			}
		}

		return tree;
	}
}
