/*
 * Wraps one stage-group row held in an AppData map. Most properties cast the stored value each
 * time they are read, so a missing key or wrong type fails at that property rather than when the
 * object is built. The category list is the exception: the constructor parses it once from its
 * comma-separated form. Movie and score file names are built by formatting ids into the
 * APP_DEFINE.FILE patterns.
 */
using UnityEngine;
using System.Collections.Generic;

public class MstStageGroupData
{
    /// <summary>
    /// A public field defaulting to 1; nothing in this class reads or writes it.
    /// </summary>
    public int stage_background_id = 1;

    public MstStageGroupData( AppData appData )
    {
        this.appData = appData;

        // Must run after appData is assigned, because SetCategoryIdList reads from it.
        SetCategoryIdList();
    }

    public AppData appData
    {
        get;
        protected set;
    }

	public int stage_group_id
	{
		get{ return (int)appData[ "stage_group_id" ]; }
	}

	public string name
	{
		get{ return (string)appData[ "name" ]; }
	}

	public int music_id
	{
		get{ return (int)appData[ "music_id" ]; }
	}

	public int score_id
	{
		get{ return (int)appData[ "music_score_id" ]; }
	}

	public string record_jacket
	{
		get{ return (string)appData[ "record_jacket" ]; }	
	}

    public int fever_movie_id
    {
        get { return (int)appData["fever_movie_id"]; }
    }

    public int rare_fever_movie_id
    {
        get { return (int)appData["rare_fever_movie_id"]; }
    }

    public string fever_movie_path
    {
        // A zero id gives an empty string instead of a formatted name, so callers can test for no
        // movie with string.IsNullOrEmpty; rare_fever_movie_path below follows the same rule.
        get { return (fever_movie_id != 0) ? string.Format(APP_DEFINE.FILE.FORMAT_MOVIE_NAME, fever_movie_id) : string.Empty; }        
    }
    public string rare_fever_movie_path
    {
        get { return (rare_fever_movie_id != 0) ? string.Format(APP_DEFINE.FILE.FORMAT_MOVIE_NAME, rare_fever_movie_id) : string.Empty; }
    }

    public virtual int redMarkerRate
    {
        get { 	return (int)appData[ "red_marker_rate" ]; 	}
    }

    public virtual int blueMarkerRate
    {
        get { 	return (int)appData[ "blue_marker_rate" ]; 	}
    }

    public virtual int greenMarkerRate
    {
        get { 	return (int)appData[ "green_marker_rate" ]; 	}
    }

    public virtual int backGroundId
    {
        // Unlike the other columns, background_id is optional: a missing key gives 0 instead of
        // failing.
        get { return (appData.ContainsKey("background_id")) ? (int)appData["background_id"] : 0; }
    }

    public int sort_no
    {
        get { return (int)appData["sort_no"]; }
    }

    public List<int> category_id_list
    {
        get;
        private set;
    }

    public string getJsonFileName( int difficult )
    {
        // The score id fills the first format slot and difficult the second.
        return string.Format( APP_DEFINE.FILE.FORMAT_MUSIC_SCORE_NAME, score_id, difficult );
    }
    

    public string stageName
    {
        get{ return (string)appData[ "name" ]; }
    }

    //example: "category_ids": "1,2,3,4,5"
    void SetCategoryIdList()
    {
        category_id_list = new List<int>();
        // A missing key or an empty string leaves the list empty. For example "1,2,3" gives
        // [1,2,3], while an empty piece such as the middle of "1,,2" makes int.Parse throw a
        // FormatException.
        if ( appData.ContainsKey( "category_ids" ) && !string.IsNullOrEmpty( (string)appData["category_ids"] ) )
        {
            var strCategories = (string)appData[ "category_ids" ];
            var categoryIds = strCategories.Split( new char[] { ',' } );
            for ( int i = 0; i < categoryIds.Length; i++ )
            {
                category_id_list.Add( int.Parse( categoryIds[i] ) );
            }
        }
    }
}
