/*
 * Runs the ending staff roll with two NGUI tables that take turns: while one scrolls, the other
 * holds the next roll group. Init splits the master rows per group into text rows and movie rows,
 * then builds roll 1 from the first group and roll 2 from the next. StartRoll1Anim and
 * StartRoll2Anim each tween their table upward; on finish they advance viewRollGruopId, start the
 * other table's tween and rebuild their own table with a later group, until a group id has no text
 * rows. Groups flagged isMovie fade in an overlay and play the next movie row through the CRI Mana
 * player.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using CriMana;

public class StaffRollDataView : BaseDataView
{
    /// <summary>
    /// Group id the next table build takes; each Init coroutine uses it and then increments it, so
    /// roll 1 and roll 2 get consecutive groups.
    /// </summary>
    public int initRollGruopId = 1;

    /// <summary>
    /// Group currently scrolling; it keys mStaffRollGroup for scroll speed and the movie flag, and
    /// each tween's finish callback advances it.
    /// </summary>
    public int viewRollGruopId;

    /// <summary>
    /// Set in Init to the number of groups that hold text rows.
    /// </summary>
    public int lastRollGruopId;

    /// <summary>
    /// Set once a finish callback finds no text rows for the next group id; after that both finish
    /// callbacks return at once, ending the roll.
    /// </summary>
    public bool isLastGruop;

    //表示するスタッフロールタイプ
    public StaffRollTypeTable[] typeByCopySourceList;

    /// <summary>
    /// Tween target Y for roll 1, set by InitRoll1 to the built table's height plus 740.
    /// </summary>
    public float rollAToY;
    //0  ←→  -740

    public TweenPosition twRoll1;

    //ロール１
    public UITable tabelRollItem;

    /// <summary>
    /// Tween target Y for roll 2, set by InitRoll2 the same way from tableTmpNextRoll.
    /// </summary>
    public float rollBToY;
    //-740  ←→   -1420

    public TweenPosition twRoll2;

    //ロール2
    public UITable tableTmpNextRoll;

    /// <summary>
    /// Position of the next movie row, counted across all groups in movieDic order; it advances
    /// after each movie ends.
    /// </summary>
    public int playMovieNo;
    public TweenAlpha twAlphaMovie;
    public CriManaMovieController criManaPlayer;
    public float movieFPS = 30f;
    /// <summary>
    /// Set by PrepMovie once the player is Ready and held paused; PrepCheck waits on it.
    /// </summary>
    private bool isMoviePrep;
    private CriFsBinder binder;

    private IDictionary<int, MstEndingStaffRollGroupData> mStaffRollGroup;

    /// <summary>
    /// Text rows per group id, in the order they came from the master list.
    /// </summary>
    private IDictionary<int, List<MstEndingStaffRollData>> staffRollDic;
    /// <summary>
    /// Rows that name a movie, per group, kept apart so they never become table rows.
    /// </summary>
    private IDictionary<int, List<MstEndingStaffRollData>> movieDic;

    public void Init(List<MstEndingStaffRollData> endingStaffroll, Dictionary<int, MstEndingStaffRollGroupData> endingStaffRollGroup, Transform trStaffRollParent)
    {
        mStaffRollGroup = endingStaffRollGroup;
        staffRollDic = new Dictionary<int, List<MstEndingStaffRollData>>();
        movieDic = new Dictionary<int, List<MstEndingStaffRollData>>();
        UtilComponent.SetActive(criManaPlayer.gameObject, false);

        if (criManaPlayer != null)
        {
            var shader = criManaPlayer.material.shader;
            // Replaces the material's shader with whatever Shader.Find returns for that shader's
            // own name.
            criManaPlayer.material.shader = Shader.Find(shader.name);
        }

        foreach (var item in endingStaffroll)
        {
            // A row with a movie name goes only to movieDic; every other row is a text row.
            if (!string.IsNullOrEmpty(item.movieName))
            {
                if (!movieDic.ContainsKey(item.rollGroupId)) movieDic.Add(item.rollGroupId, new List<MstEndingStaffRollData>());
                movieDic[item.rollGroupId].Add(item);
            }
            else
            {
                if (!staffRollDic.ContainsKey(item.rollGroupId)) staffRollDic.Add(item.rollGroupId, new List<MstEndingStaffRollData>());
                staffRollDic[item.rollGroupId].Add(item);
            }
        }

        lastRollGruopId = staffRollDic.Count;

        //ロール１初期化  ロール２初期化
        StartCoroutine(InitRoll1(() =>
        {
            // Roll 2 starts building only after roll 1's build finishes, by which point
            // initRollGruopId has moved on to the next group.
            StartCoroutine(InitRoll2());
        }));
    }

    /// <summary>
    /// Builds one table row per text row of group initRollGruopId, waiting for each row to report
    /// isActive before copying the next. If the group has no text rows it stops without
    /// incrementing initRollGruopId or calling the callback.
    /// </summary>
    private IEnumerator InitRoll1(System.Action callback = null)
    {
        int rollType = 1;
        if (!staffRollDic.ContainsKey(initRollGruopId)) yield break;
        foreach (var item in staffRollDic[initRollGruopId])
        {
            // Falls back to the first type entry when no Key matches the row's rollType; when
            // several match, the last one wins.
            StaffRollTypeTable typeTable = typeByCopySourceList[0];
            foreach (var type in typeByCopySourceList)
            {
                if (type.Key != item.rollType) continue;
                typeTable = type;
            }
            // The table's pivot follows the last row's rollType.
            rollType = item.rollType;
            //一行作成
            GameObject prefabInstanceObject = UtilComponent.CopyGameObject(typeTable.Value, tabelRollItem.transform);
            RollItemObject rollItemObject = prefabInstanceObject.GetComponent<RollItemObject>();
            rollItemObject.ViewWillApper();
            rollItemObject.Init(item);
            while (!rollItemObject.isActive)
            {
                yield return null;
            }
        }

        //中央配置だと、はみ出て横長になるから、作ってるはずの横幅で、回転軸決めてる。
        SetRollType(tabelRollItem, rollType);

        // Bounds are measured half a second after the table is repositioned.
        yield return new WaitForSeconds(0.5f);
        var tableBounds = NGUIMath.CalculateRelativeWidgetBounds(tabelRollItem.transform);
        AppDebug.Log(string.Format("InitRoll1 + ロール全体の縦長さ{0}", tableBounds.size.y));

        // A table 1200 units tall gives a target of 1940.
        rollAToY = tableBounds.size.y + 740f;

        // The increment happens after the build, so a callback that starts the other table builds
        // the following group.
        initRollGruopId++;
        if (callback != null) callback();
    }

    /// <summary>
    /// Works like InitRoll1 but fills tableTmpNextRoll and sets rollBToY.
    /// </summary>
    private IEnumerator InitRoll2(System.Action callback = null)
    {
        int rollType = 1;
        if (!staffRollDic.ContainsKey(initRollGruopId)) yield break;

        foreach (var item in staffRollDic[initRollGruopId])
        {
            StaffRollTypeTable typeTable = typeByCopySourceList[0];
            foreach (var type in typeByCopySourceList)
            {
                if (type.Key != item.rollType) continue;
                typeTable = type;
            }
            rollType = item.rollType;
            //一行作成
            GameObject prefabInstanceObject = UtilComponent.CopyGameObject(typeTable.Value, tableTmpNextRoll.transform);
            RollItemObject rollItemObject = prefabInstanceObject.GetComponent<RollItemObject>();
            rollItemObject.ViewWillApper();
            rollItemObject.Init(item);
            while (!rollItemObject.isActive)
            {
                yield return null;
            }
        }

        //中央配置だと、はみ出て横長になるから、作ってるはずの横幅で、回転軸決めてる。
        SetRollType(tableTmpNextRoll, rollType);

        yield return new WaitForSeconds(0.5f);

        var tableBounds = NGUIMath.CalculateRelativeWidgetBounds(tableTmpNextRoll.transform);
        AppDebug.Log(string.Format("InitRoll2 + ロール全体の縦長さ{0}", tableBounds.size.y));

        rollBToY = tableBounds.size.y + 740f;
        initRollGruopId++;
        if (callback != null) callback();
    }

    /// <summary>
    /// Type 1 pivots the table at its top centre, 2 at its top left and 3 at its top right; any
    /// other value keeps the current pivot, and Reposition applies the result.
    /// </summary>
    private void SetRollType(UITable table, int rollType)
    {
        switch (rollType)
        {
            case 1: table.pivot = UIWidget.Pivot.Top; break;
            case 2: table.pivot = UIWidget.Pivot.TopLeft; break;
            case 3: table.pivot = UIWidget.Pivot.TopRight; break;
            default: break;
        }
        table.Reposition();
    }

    /// <summary>
    /// Tweens roll 1 up to rollAToY and, for a movie group, fades the overlay in before starting
    /// the next movie.
    /// </summary>
    public void StartRoll1Anim()
    {
        twRoll1.to = new Vector3(0f, rollAToY, 0f);

        //最後にこんどNextRoll２番目おいて、setActiveFalseして見えなくして(アニメでやっても良いが)、位置もどしとく
        twRoll1.onFinished.Clear();
        // The increment comes first because StartRoll2Anim reads viewRollGruopId for speed and the
        // movie flag; roll 1 is cleared and rebuilt only after roll 2 has started.
        twRoll1.SetOnFinished(() =>
        {
            if (isLastGruop) return;
            viewRollGruopId++;

            if (!staffRollDic.ContainsKey(viewRollGruopId))
            {
                isLastGruop = true;
                return;
            }
            StartRoll2Anim();
            twRoll1.transform.localPosition = new Vector3(1500f, 0f, 0f);

            UtilComponent.DestroyChildren(tabelRollItem.gameObject);
            StartCoroutine(InitRoll1());

        });

        // The group's scrollSpeed is the tween duration, so a larger value scrolls more slowly;
        // mStaffRollGroup must contain the current id or its indexer throws.
        var scrollSpeed = mStaffRollGroup[viewRollGruopId].scrollSpeed;
        UITweener.Begin<TweenPosition>(twRoll1.gameObject, scrollSpeed);

        if (mStaffRollGroup[viewRollGruopId].isMovie)
        {
            UtilComponent.SetActive(twAlphaMovie, true);
            twAlphaMovie.onFinished.Clear();
            // When the overlay has faded in, the next movie starts and the player is shown.
            twAlphaMovie.SetOnFinished(() =>
           {
               StartCoroutine(StartMovie());
               UtilComponent.SetActive(criManaPlayer.gameObject, mStaffRollGroup[viewRollGruopId].isMovie);

           });
            twAlphaMovie.PlayForward();
        }
        else
        {
            // A group without a movie hides both the player and the overlay.
            UtilComponent.SetActive(criManaPlayer.gameObject, false);
            UtilComponent.SetActive(twAlphaMovie, false);
        }
    }

    /// <summary>
    /// Same as StartRoll1Anim but for roll 2; on finish it starts roll 1 and rebuilds roll 2.
    /// </summary>
    public void StartRoll2Anim()
    {
        twRoll2.to = new Vector3(0f, rollBToY, 0f);
        twRoll2.onFinished.Clear();
        twRoll2.SetOnFinished(
            () =>
            {
                if (isLastGruop) return;
                viewRollGruopId++;

                if (!staffRollDic.ContainsKey(viewRollGruopId))
                {
                    isLastGruop = true;
                    return;
                }
                StartRoll1Anim();
                twRoll2.transform.localPosition = new Vector3(1500f, 0f, 0f);

                UtilComponent.DestroyChildren(tableTmpNextRoll.gameObject);
                StartCoroutine(InitRoll2());
            });


        var scrollSpeed = mStaffRollGroup[viewRollGruopId].scrollSpeed;
        UITweener.Begin<TweenPosition>(twRoll2.gameObject, scrollSpeed);

        if (mStaffRollGroup[viewRollGruopId].isMovie)
        {
            UtilComponent.SetActive(twAlphaMovie, true);
            twAlphaMovie.onFinished.Clear();
            twAlphaMovie.SetOnFinished(() =>
            {
                // Unlike roll 1's version, this sets a one-second delay on the overlay tween
                // before the movie starts.
                twAlphaMovie.delay = 1f;
                UtilComponent.SetActive(criManaPlayer.gameObject, mStaffRollGroup[viewRollGruopId].isMovie);

                StartCoroutine(StartMovie());
            });
            twAlphaMovie.PlayForward();
        }
        else
        {
            UtilComponent.SetActive(criManaPlayer.gameObject, false);
            UtilComponent.SetActive(twAlphaMovie, false);
        };

    }

    /// <summary>
    /// Finds the playMovieNo-th movie row across movieDic and plays it from startFrame to endFrame;
    /// with groups of 2 and 3 movie rows and playMovieNo 3, the first group lowers the index to 1,
    /// so the second group's row 1 plays. An index past every row ends without playing.
    /// </summary>
    private IEnumerator StartMovie()
    {
        int index = playMovieNo;
        foreach (var item in movieDic)
        {
            // playMovieNo counts movie rows across all groups in order; groups already played are
            // skipped.
            if (item.Value.Count <= index)
            {
                index -= item.Value.Count;
                continue;
            }

            var mStaffRoll = item.Value[index];

            // The movie path is built as a CRI USM temp path from the row's movie name.
            var fileName = APP_DEFINE.FILE.GetTempPath(APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM, mStaffRoll.movieName);
            yield return StartCoroutine(PrepMovie(fileName, false, mStaffRoll.startFrame));
            while (isMoviePrep == false) { }

            // PrepCheck fades the overlay out and unpauses playback.
            yield return StartCoroutine(PrepCheck(mStaffRoll.endFrame));
            yield break;
        }
    }

    /// <summary>
    /// Points the player at the file, seeks to startFrame, prepares, waits for Ready, then starts
    /// playback and pauses it at once, holding it until PrepCheck unpauses it.
    /// </summary>
    private IEnumerator PrepMovie(string filePath, bool isLoop = false, int startFrame = 0)
    {
        // Cleared before the null and empty checks, so an early exit leaves it false.
        isMoviePrep = false;

        if (criManaPlayer == null || string.IsNullOrEmpty(filePath)) yield break;

        criManaPlayer.player.SetSeekPosition(startFrame);
        criManaPlayer.player.SetFile(binder, filePath);
        criManaPlayer.player.Loop(isLoop);
        criManaPlayer.player.Prepare();
        yield return null;

        while (criManaPlayer.player.status != Player.Status.Ready)
        {
            yield return null;
        }

        criManaPlayer.Play();
        criManaPlayer.Pause(true);

        isMoviePrep = true;
    }

    /// <summary>
    /// Once the movie is prepared, fades the overlay out and unpauses the player together; frame
    /// counting starts when the fade ends.
    /// </summary>
    private IEnumerator PrepCheck(int endFrame = 0)
    {
        yield return null;

        while (isMoviePrep == false)
        {
            AppDebug.Log("動画再生準備待ち::" + isMoviePrep);
            yield return null;
        }
        twAlphaMovie.onFinished.Clear();
        twAlphaMovie.SetOnFinished(() =>
        {
            StartCoroutine(CheckPlayMovie(endFrame));
        });
        twAlphaMovie.PlayReverse();
        criManaPlayer.Pause(false);
    }

    /// <summary>
    /// Counts frames from the end of the fade-out, one per yield, not the player's own frame
    /// number. At endFrame it fades the overlay in and, when that fade ends, stops the player,
    /// advances playMovieNo and starts the next movie. If the movie ends first, playMovieNo
    /// advances but no next movie is started.
    /// </summary>
    private IEnumerator CheckPlayMovie(int endFrame = 0)
    {
        yield return null;

        float viewFrame = 0f;
        while (true)
        {
            if (viewFrame >= endFrame)
            {
                twAlphaMovie.onFinished.Clear();
                twAlphaMovie.SetOnFinished(() =>
                {
                    playMovieNo++;
                    criManaPlayer.Stop();
                    StartCoroutine(StartMovie());
                });
                twAlphaMovie.PlayForward();
                break;
            }

            if (criManaPlayer.player.status == Player.Status.PlayEnd)
            {
                playMovieNo++;
                break;
            }
            yield return null;
            viewFrame++;
        }

    }
}
