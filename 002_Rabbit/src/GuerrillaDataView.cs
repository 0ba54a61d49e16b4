/*
 * Shows a banner for time-limited guerrilla slots, with a countdown to the next slot's start or
 * the current slot's end. Initialize destroys the banner when the guerrilla flag is off now;
 * otherwise it loads the images and, about every 15 frames, calls UpdateTerm and then UpdateTime.
 * UpdateTerm rebuilds the current/next slot pair from the weekly timetable only once the cached
 * pair is stale, and UpdateTime reads that pair to draw the remaining time. The view destroys
 * itself when no current or future slot remains.
 */
using System;
using System.Linq;
using UnityEngine;
using UniRx;
using UniRx.Triggers;

public class GuerrillaDataView : BaseDataView
{
    public GameImageView imageViewOnGuerrilla;
    public GameImageView imageViewOffGuerrilla;
    public GameImageView imageViewOffGuerrillaZ;
    public UILabel lblTime;

    MstGuerrillaTimetableData current;
    MstGuerrillaTimetableData next;

    public void Initialize()
    {
        bool isOpen = MST_CONFING.CheckGuerrillaFlg(AppDateTime.Now);

        if (!isOpen)
        {
            // 非表示
            this.Close();
            return;
        }

        this.imageViewOffGuerrilla.LoadGuerrillaImage(1);
        this.imageViewOffGuerrillaZ.LoadGuerrillaImage(2);
        this.imageViewOnGuerrilla.LoadGuerrillaImage(1);

        //updateでやると重いので15フレーム毎に更新する
        this.UpdateAsObservable().ThrottleFirstFrame(15)
                                 .Subscribe(_ =>
                                 {
                                     this.UpdateTerm();
                                     this.UpdateTime();
                                 })
                                 .AddTo(this);
    }
    void UpdateTerm()
    {
        // Skips the rebuild while the cached current slot is still running, or while there is no
        // current slot and the cached next one has not started yet.
        if (this.current != null && AppDateTime.IsWithIn(current.startTime, current.endTime)) return;
        if (this.current == null && this.next != null && AppDateTime.IsFuture(next.startTime)) return;

        //今日の曜日
        int weeknum = (int)AppDateTime.Now.DayOfWeek;
        // Rotates day keys so a key equal to today's DayOfWeek number sorts first. For example, on
        // Wednesday (3) the offset is 4, so key 3 maps to 0, key 4 to 1 and key 2 to 6.
        int offset = 7 - weeknum;

        //今日を起点にタイムスケジュールを作る
        var excute =
            Cache.mst.guerrillaTimetable
           .OrderBy(e => (e.Key + offset) % 7) //今日からの曜日順に並べる
           .SelectMany(e => e.Value.Values)       //各曜日の時間帯を展開する
          .GroupBy(e => e.dayId) //dayIdでまとめる
          .SelectMany((list, index) => list.Select(e => e.SetDate(AppDateTime.Now.AddDays(index))))  //n番目のグループにn日後の日付を設定する
          .Where(e => MST_CONFING.CheckGuerrillaFlg(e.startTime) || MST_CONFING.CheckGuerrillaFlg(e.endTime))//開催期間内のもの
          .OrderBy(e => e.startTime)//開始時刻順に並び変える
          .ToArray()//遅延評価を避けるため配列にする
        ;

        //で、今と次をそれぞれ求める
        current = excute.SingleOrDefault(e => AppDateTime.IsWithIn(e.startTime, e.endTime));
        next = excute.FirstOrDefault(e => AppDateTime.IsFuture(e.startTime));

        //今か未来でイベントがなければ閉じる
        if (current == null && next == null)
        {
            Close();
            return;
        }

        //現在がonかoffか表示を切り替える
        var isIn = current != null;

        UtilComponent.SetActive(imageViewOnGuerrilla, isIn);
        UtilComponent.SetActive(imageViewOffGuerrilla, !isIn);
        UtilComponent.SetActive(imageViewOffGuerrillaZ, !isIn);

        UtilComponent.SetActive(lblTime, current != null || next != null);
    }
    void UpdateTime()
    {
        // Returns when both slots are null, which only happens after Close has been requested in
        // the same tick.
        if (current == null && next == null) return;

        var isIn = current != null;

        //時刻を調べて表示する
        var s_time = !isIn ?
                next.startTime - AppDateTime.Now :
              (current.endTime - AppDateTime.Now);

        var lable = !isIn ? MST_MESSAGE.LIVE.GUERRILLA_OFF_TIME : MST_MESSAGE.LIVE.GUERRILLA_ON_TIME;
        // Hours include whole days, so a wait of 1 day 2 h reads as 26 h.
        lblTime.SetLabel(string.Format(lable, (int)s_time.TotalHours, s_time.Minutes, s_time.Seconds));
    }

    /// <summary>
    /// Destroys the whole banner object, which also ends the per-frame subscription tied to it by
    /// AddTo.
    /// </summary>
    void Close()
    {
        Destroy(gameObject);
    }

    //ゲリラスケジュール表示
    public void OnGuerrillaSchedule()
    {
        DialogManager.Show<GuerrillaScheduleDialogController>();
    }
}
