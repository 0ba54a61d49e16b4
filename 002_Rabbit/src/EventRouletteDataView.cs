/*
 * Runs a three-slot vertical roulette of daily-event stage groups that is driven frame by frame
 * from Update through a WAIT, ROLL, STOP and FINISH status. SetActive builds the slots and must
 * run first. StartRoll starts the scrolling. StopRoll loads the winner into the middle slot, with
 * two other ids beside it, and arms the stop. Move keeps wrapping slots until the winner's slot
 * crosses the centre, and Stop then snaps all three slots to their rest positions and fires the
 * callback. NotAnimationEnd jumps straight to that final layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventRouletteDataView : BaseDataView
{
    // CHOICE_LABEL_NAME が付与されたオブジェクトが選ばれる
    private APP_DEFINE.DAILY_EVENT.STATUS progress;
    /// <summary>
    /// Move stops only on a slot whose GameObject name contains this string, and SetData gives that
    /// name to the middle slot.
    /// </summary>
    private const string CHOICE_LABEL_NAME = "ChoiceLabelName";

    public Transform trDrumpos;
    private const int maxCreateListCount = 3;
    /// <summary>
    /// tmpIndex puts rouletteIds[1] in slot 0, rouletteIds[0] in slot 1 and rouletteIds[2] in slot
    /// 2, so rouletteIds needs at least three entries.
    /// </summary>
    private const int centerViewObj = 1; // 配列の添え字：roulet中央に
    /// <summary>
    /// This is the slot currently highest on the drum, and each wrapped slot is stacked above it.
    /// </summary>
    private Transform tailEndLabel;
    private int displayIndex;
    private int[] rouletteIds;
    private int weekId;
    private int choiceId;
    public float labelHeightOnce = 70f;

    private float rollSpeed;
    public float maxRollSpeed = 15f;
    public float accel = 0.6f;
    public int stopLag = 1;
    private int stopLagCount;
    private bool isStop;
    /// <summary>
    /// This is an extra y offset added when a slot wraps, looked up by slot index, so slot 0 is
    /// placed 20 units closer to the slot above which it is stacked.
    /// </summary>
    private float[] adjustmentValue = new float[] { -20, 0, 0 };
    private DailyEventStageGroupDataView[] listDataView;
    /// <summary>
    /// These are the rest y positions -h, 0 and +h, where h is labelHeightOnce at setup time. They
    /// are used both for the initial layout and for the final snap.
    /// </summary>
    private float[] objPos;
    private Action callback;
    private IDictionary<int,IDictionary<int,MstDailyEventStageGroupData>> mstEventDailyStageGroupData;



   protected void Update()
    {

        // ロール
        if (progress == APP_DEFINE.DAILY_EVENT.STATUS.ROLL)
        {
            Move();
        }


        // 判定処理
        if (progress == APP_DEFINE.DAILY_EVENT.STATUS.STOP)
        {
            Stop();
        }

    }

    // EventRoulettePanelで行う初期セットアップ
    public void SetActive( int[] in_rouletteIds, int in_choiceId , int weekId)
    {
        mstEventDailyStageGroupData = Cache.mst.EventDailystageGroup;
        this.weekId = weekId;
        rouletteIds = in_rouletteIds;
        choiceId = in_choiceId;

        // objPos is built before labelHeightOnce is raised by 10 below. With the default of 70,
        // slots rest 70 apart, but Move wraps them below -80 and re-stacks them 80 apart.
        objPos = new float[] {
            -labelHeightOnce,0f, labelHeightOnce
        };

        listDataView = new DailyEventStageGroupDataView[maxCreateListCount];
        displayIndex = UnityEngine.Random.Range(0, rouletteIds.Length);
        int[] tmpIndex = new int[] { centerViewObj, 0, 2 };
        for (int i = 0; i < listDataView.Length; i++)
        {
            listDataView[i] = PrefabBehaviour.Load<DailyEventStageGroupDataView>(PREFAB_PATH.PARTS.DAILY_EVENT.MUSIC_DATA_VIEW, this.trDrumpos, i.ToString());
            listDataView[i].transform.localPosition = new Vector3(0, objPos[i], 0);
            InitDataView(listDataView[i], tmpIndex[i]);
        }
        tailEndLabel = listDataView[(listDataView.Length - 1)].transform;
        isStop = false;
        this.progress = APP_DEFINE.DAILY_EVENT.STATUS.WAIT;
        // An accel above maxRollSpeed or at zero or below is replaced by maxRollSpeed, so the roll
        // reaches full speed on its first frame.
        if (accel > maxRollSpeed || accel <= 0) accel = maxRollSpeed; // 設定がprefabと異なった時を考慮
        this.rollSpeed = 0f;
        stopLagCount = 0;
        this.labelHeightOnce += 10;
    }

    public void StartRoll()
    {
        this.progress = APP_DEFINE.DAILY_EVENT.STATUS.ROLL;
    }

    public void StopRoll(Action callback = null)
    {
        // The winner is loaded and named before isStop is set, so the slot carrying the choice
        // name already holds the chosen data when the stop count starts.
        SetData(listDataView);
        this.callback = callback;
        isStop = true;
    }

    public bool IsFinished()
    {
        return (this.progress == APP_DEFINE.DAILY_EVENT.STATUS.FINISH);
    }

    // ランダムにオブジェクトを設定する
    private void InitDataView(DailyEventStageGroupDataView dataView,int in_index)
    {
        MstDailyEventStageGroupData tmpData = mstEventDailyStageGroupData[rouletteIds[in_index]][weekId];
        dataView.Init(tmpData);
        dataView.ViewWillApper();
        displayIndex++;
        if (displayIndex >= rouletteIds.Length) displayIndex = 0;
    }

    /// <summary>
    /// Shuffles rouletteIds in place, then takes the first two ids that differ from choiceId as the
    /// left and right slots. For example, a shuffle of {9,7,5} with choiceId 7 gives left 9 and
    /// right 5. With fewer than two other ids, a side keeps choiceId. A repeated non-choice id can
    /// fill both sides.
    /// </summary>
    private void SetData(DailyEventStageGroupDataView[] listDataView)
    {

        // 初期値設定
        int leftId = choiceId;
        int rightId = choiceId;

        // 配列をランダムに並び変える
        for (int i = 0; i < rouletteIds.Length; i++)
        {
            int temp = rouletteIds[i];
            int randomIndex = UnityEngine.Random.Range(0, rouletteIds.Length);
            rouletteIds[i] = rouletteIds[randomIndex];
            rouletteIds[randomIndex] = temp;
        }

        // 当選値を除した値を左右にAssign
        foreach (int id in rouletteIds)
        {

            if (id != choiceId)
            {
                if (leftId == choiceId) { leftId = id; }
                else if (rightId == choiceId) { rightId = id; break;  }  // leftに入っておらずかつrightIDが未設定のものが入る
            }

        }

        // DataViewに渡して表示更新
        listDataView[0].Init(Cache.mst.EventDailystageGroup[leftId][weekId]);
        listDataView[1].Init(Cache.mst.EventDailystageGroup[choiceId][weekId]);
        listDataView[2].Init(Cache.mst.EventDailystageGroup[rightId][weekId]);
        listDataView[1].gameObject.name = CHOICE_LABEL_NAME;

    }

    private void Move()
    {
        // Speed grows by accel each frame up to maxRollSpeed. With accel 0.6 and max 15, full
        // speed is reached after 25 frames.
        if ((this.rollSpeed += this.accel) > this.maxRollSpeed) this.rollSpeed = this.maxRollSpeed;
        Vector3 localPos;

        for (int i = 0; i < listDataView.Length; i++)
        {
            localPos = listDataView[i].transform.localPosition;
            localPos.y -= this.rollSpeed;
            listDataView[i].transform.localPosition = localPos;

            Vector3 tmp = listDataView[i].transform.localPosition;

            // The roll stops only after StopRoll has set isStop and at least stopLag wraps have
            // been counted, and only once the winner's slot moves below the centre. The break
            // leaves the remaining slots unmoved for that frame, and Stop snaps them all anyway.
            if (tmp.y < 0 && (stopLagCount >= stopLag) && (listDataView[i].name.Contains(CHOICE_LABEL_NAME)))//機械の中央まで
            {
                this.progress = APP_DEFINE.DAILY_EVENT.STATUS.STOP; // ポジ調整して終了
                break;
            }
            else
            {
                // A slot below -labelHeightOnce moves above the current top slot and becomes the
                // new top. Once the lag is reached, every later wrap multiplies maxRollSpeed by
                // 0.6, which slows the drum before it stops.
                if (listDataView[i].transform.localPosition.y < -labelHeightOnce)
                {
                    if (stopLagCount >= stopLag) this.maxRollSpeed *= 0.6f;
                    if (isStop) stopLagCount++;
                    localPos = tailEndLabel.localPosition;
                    localPos.y += labelHeightOnce + adjustmentValue[i];
                    listDataView[i].transform.localPosition = localPos;
                    tailEndLabel = listDataView[i].transform;
                }
            }
        }
    }

    /// <summary>
    /// Runs once: the status becomes FINISH, so Update stops calling it.
    /// </summary>
    private void Stop()
    {
        // 回る停止
        for(int i = 0; i < listDataView.Length; i++)
        {
            listDataView[i].transform.localPosition = new Vector3(0, objPos[i], 0);
        }


        listDataView[1].ChangeColor(APP_DEFINE.COLOR.orange);


        if (callback != null)
            callback();

        this.progress = APP_DEFINE.DAILY_EVENT.STATUS.FINISH;
    }


    // 2回目挑戦時は演出はスキップ
    // Finish してないと挑戦出来ないので強制処理
    public void NotAnimationEnd()
    {
        for (int i = 0; i < 3; i++)
        {
            listDataView[i].transform.localPosition = new Vector3(0, objPos[i], 0);
            listDataView[i].Init(Cache.mst.EventDailystageGroup[rouletteIds[i]][weekId]);
            if (i == 1)
            {
                listDataView[i].Init(Cache.mst.EventDailystageGroup[choiceId][weekId]);
            }


        }

        listDataView[1].ChangeColor(APP_DEFINE.COLOR.orange);

        this.progress = APP_DEFINE.DAILY_EVENT.STATUS.FINISH;
    }

}
