/*
 * Shows the player's rank, name, experience, life, currencies and pins, and counts life
 * regeneration down one second at a time. Displayed life is the stored hp plus addedCureHp. When
 * the app clock is set, Init seeds the countdown from changeHpDate. CheckRecoveryTime ticks the
 * countdown and adds one life every RECOVERY_TARGET_TIME seconds, and RestartRecovery folds a
 * given number of elapsed seconds into the same counters. The countdown is kept in
 * Cache.user.param and the stopwatch is static, so every instance shares them.
 */
using Rabbit;
using System;
using UnityEngine;

public class UserParamDataView : BaseDataView {
    public UILabel lblName;                                 // ユーザー名
    public UILabel lblRank;                                 // ユーザーランク
    public UserExpGauge userExpGauge;                       // ユーザー経験値ゲージ
    public UILabel lblLife;                                 // 体力
    public UILabel lblLifeRecoveryTime;                     // 体力の回復時間
    public UILabel lblGameCoin;                             // コイン
    public UILabel lblPaidCoin;                             // スターゲット
    public UILabel lblTicket;                               // チケット数
    public UILabel lblFriendPt;                             // フレンドPt
    public UILabel lblRank2;                                // ユーザーランク
    public UILabel lblNowExp;                               // 現在の経験値
    public UILabel lblNextExt;                              // 次の経験値
    public GameImageView pinsImage;                         // ピンズのアイコン
    public UILabel lblTime;                                 // 時間ラベル

    public UISlider sldBattyerBody;                         // 電池用のスライダー
    public GameObject batteryChargeIcon;                    // 電池の充電中のアイコン
    public string formatLife = "{0}/{1}";

    public ButtonComponent purchaseButton;                    // 充電するボタン

    protected UserParamData _userParamData;                   // ライフ系の情報
    public UserParamData userParamData {
        get {
            return _userParamData;
        }
        protected set {
            _userParamData = value;
        }
    }

    /// <summary>
    /// 現在のライフ値を返す
    /// </summary>
    public int getCurrentHp
    {
        get
        {
            // In sample mode, locally regenerated life is discarded once the stored hp is already
            // at the maximum, so only the stored value is shown.
            if ( MusicInterface.Instance.isSampleMode && Cache.user.param.hp >= Cache.user.param.hpMax && 0 < Cache.user.param.addedCureHp ) {
                Cache.user.param.addedCureHp = 0;
            }
            return Cache.user.param.hp + Cache.user.param.addedCureHp;
        }
    }

    private const int RECOVERY_TARGET_TIME = 180;             // ライフ回復に必要な秒数.
    private string strLifeRecoveryTime;                       // ライフの回復にかかる時間を文字列にしたもの.
    private const string TIME_MEASURE_KEY = "LifeRecoveryTime";
    private static TimeMeasurement timeMeasurement = new TimeMeasurement();

    /// <summary>
    /// Seconds left until the next life point. It is stored in the shared user cache, not in this
    /// component.
    /// </summary>
    private int lastRecoveryTime
    {
        get { return Cache.user.param.lastRecoveryTime; }
        set { Cache.user.param.lastRecoveryTime = value; }
    }
    /// <summary>
    /// Set to true by CheckRecoveryTime when life is not below the maximum or the parameters are
    /// inactive; this class never sets it back to false.
    /// </summary>
    private bool _hpMaxFlg;
    public bool hpMaxFlg
    {
        get { return _hpMaxFlg; }
        set { _hpMaxFlg = value; }
    }
    /// <summary>
    /// 初期化.
    /// </summary>
    public void Init( UserParamData userParamData ) {
        _userParamData = userParamData;
        InitStartRecovery();                            // HPの回復最終値を計算
        ViewUserInfo();                                 // 表示する情報をセット.
    }

    /// <summary>
    /// プレイヤー情報を表示する.
    /// </summary>
    void ViewUserInfo() {
        // Without the master database, the labels are left as they were.
        if( !MasterSqlite.Instance.IsEnable ) {
            return;
        }

        UtilComponent.SetLabel( lblRank, string.Format( "{0}", userParamData.rank ) );           // ユーザーランク
        UtilComponent.SetLabel( lblName, string.Format( MST_MESSAGE.USER.USER_NAME, userParamData.nickname ) );     // ユーザー名
        UtilComponent.SetLabel( lblRank2, string.Format( MST_MESSAGE.USER.USER_RANK, userParamData.rank ) );
        UtilComponent.SetLabel( lblNowExp, string.Format( MST_MESSAGE.USER.USER_CURRENT_EXP, userParamData.exp ) );
        if( 0 <= userParamData.nextExp ) {
            // 最高ランク以外.
            UtilComponent.SetLabel( lblNextExt, string.Format( MST_MESSAGE.USER.USER_NEXT_EXP, userParamData.nextExp ) );
        } else {
            // 最高ランク.
            UtilComponent.SetLabel( lblNextExt, MST_MESSAGE.USER.USER_MAX_LEVEL_TEXT );
        }
        if( Cache.isDbDownloadEnd && userExpGauge != null ) {
            // 経験値から％に換算して値を反映させる.
            userExpGauge.InitExpRate( userParamData.exp );
        }

        // ライフ値
        if( Cache.user.param.hpMax < getCurrentHp ) {
            // Life above the maximum is shown as the excess inside a color tag, followed by the
            // maximum twice; hpMax 50 and current 57 give 7+50/50.
            UtilComponent.SetLabel( lblLife, string.Format("[ED5298]{0}[-]+{1}/{2}",
            getCurrentHp - Cache.user.param.hpMax , Cache.user.param.hpMax, Cache.user.param.hpMax ));
        } else {
            UtilComponent.SetLabel( lblLife, string.Format( formatLife, getCurrentHp, userParamData.hpMax ) );
        }

        // ゲームコイン
        UtilComponent.SetLabel( lblGameCoin, string.Format( "{0:#,0}", userParamData.gameCoin ) );
        // ペイドコイン
        UtilComponent.SetLabel( lblPaidCoin, string.Format( "{0:#,0}", userParamData.freePaidCoin + userParamData.paidCoin ) );
        // フレンドポイント
        UtilComponent.SetLabel( lblFriendPt, string.Format( "{0:#,0}", userParamData.gachaPt ) );
        // プレミアムチケット
        UtilComponent.SetLabel( lblTicket, string.Format( "{0:#,0}", userParamData.premiumTicket ) );
    }

    /// <summary>
    /// HPが時間によって回復する処理.
    /// </summary>
    public void CheckRecoveryTime() {
        if( Cache.user.param == null ) {
            return;
        }
        // HP値に変更があるなら判定する.
        if( Cache.user.param.isActive && getCurrentHp < Cache.user.param.hpMax ) {
            // 管理している値が負の数になっていたらリセット.
            if( getCurrentHp < 0 ) {
                // A negative current life resets the countdown from the server timestamp before
                // ticking.
                InitStartRecovery();
            }

            // 1秒以上かかっていたらその分実際の値も減らす.
            if( 1f <= timeMeasurement.CheckTime(TIME_MEASURE_KEY) ) {
                // Each call consumes exactly one second from the stopwatch. If at least one more
                // second is still pending, the stopwatch is reset, so that backlog is dropped
                // rather than caught up, and the countdown moves at most one second per call.
                timeMeasurement.TurnBackTime( TIME_MEASURE_KEY, 1f );
                // 処理時間で相殺仕切れなかった分の時間が残ってなかったらリセット.
                if(1f <= timeMeasurement.CheckTime(TIME_MEASURE_KEY)) {
                    timeMeasurement.Reset( TIME_MEASURE_KEY );
                }

                lastRecoveryTime -= 1;
            } else {
                // 時間が余ってたら処理を切る.
                return;
            }

            // On reaching 0, one life is granted locally and the countdown restarts at 180
            // seconds, showing 0:00 for this call.
            if( lastRecoveryTime == 0 ) {
                Cache.user.param.addedCureHp++;
                lastRecoveryTime = RECOVERY_TARGET_TIME;
                strLifeRecoveryTime = string.Format( MST_MESSAGE.USER.USER_LIFE_CURE_TIME, 0, 0 );
            } else {
                // 現在の体力と、現在時から次の回復までの時間を表示する.
                int min = lastRecoveryTime / 60;
                // With 125 seconds left, min is 2 and sec is 5.
                int sec = lastRecoveryTime % 60;
                strLifeRecoveryTime = string.Format( MST_MESSAGE.USER.USER_LIFE_CURE_TIME, min, sec );
            }
            UtilComponent.SetLabel( lblLife, string.Format( formatLife, getCurrentHp, Cache.user.param.hpMax ) );
            UtilComponent.SetLabel( lblLifeRecoveryTime, strLifeRecoveryTime );
        } else {
            // HP値に変更がなければ、初期回復までの残時間を表示.
            UtilComponent.SetLabel( lblLifeRecoveryTime, string.Format( MST_MESSAGE.USER.USER_LIFE_CURE_TIME, 0, 0 ) );
            hpMaxFlg = true;
        }
    }

    /// <summary>
    /// 最初のライフ回復までの時間を計算する.
    /// </summary>
    void InitStartRecovery() {
        if( Cache.user.param == null ) {
            return;
        }

        // Skipped until the app clock is set, which leaves the countdown unchanged.
        if( AppDateTime.isAppDateTimeSetted ) {
            DateTime now = AppDateTime.Now;
            DateTime recoveryTime = DateTime.Parse( Cache.user.param.changeHpDate );
            TimeSpan ts = now - recoveryTime;
            int diffSec = (int)ts.TotalSeconds;
            // The countdown is the remainder of the current 180-second cycle since changeHpDate.
            // With 400 seconds elapsed, 400 % 180 = 40, so 140 are left; an exact multiple such as
            // 360 gives a full 180.
            lastRecoveryTime = RECOVERY_TARGET_TIME - (diffSec % RECOVERY_TARGET_TIME);
            timeMeasurement.Reset( TIME_MEASURE_KEY );
        }
    }

    /// <summary>
    /// ライフ回復にかかる時間を再計算する.（ライフ消費時に呼んでください）
    /// </summary>
    public void RestartRecovery( int diffTime ) {
        if( Cache.user.param == null ) {
            return;
        }

        // ライフの回復時間を過ぎていたらその分足す.
        while( true ) {
            // Each full 180 seconds in diffTime grants one life; 200 leaves 20 after one grant.
            if( RECOVERY_TARGET_TIME <= diffTime ) {
                diffTime -= RECOVERY_TARGET_TIME;
                Cache.user.param.addedCureHp ++;
            } else {
                break;
            }
        }

        // The remainder either finishes the current countdown or just shortens it. Finishing
        // grants one more life and starts the next cycle with the overflow removed:
        // lastRecoveryTime 15 and remainder 20 give 180 - 5 = 175.
        if( lastRecoveryTime <= diffTime ) {
            diffTime -= lastRecoveryTime;
            Cache.user.param.addedCureHp ++;
            lastRecoveryTime = RECOVERY_TARGET_TIME - diffTime;
        } else {
            lastRecoveryTime -= diffTime;
        }

        // Restarting the stopwatch keeps CheckRecoveryTime from subtracting time already counted
        // here.
        timeMeasurement.Reset( TIME_MEASURE_KEY );
    }

    /// <summary>
    /// ライフが足りていて、最大ライフの制限にかかってない場合のみtrueを返す
    /// </summary>
    public static bool isLostHpValid( int lostHp, int currentHp, Action cureCallback = null ) {
        // 最大ライフを超える数値なら false.
        if( Cache.user.param.hpMax < lostHp ) {
            // A cost above the maximum life can never be paid, so only a message is shown.
            DialogManager.Show<MessageDialogController>().SetMessage( MST_MESSAGE.LIVE.NOT_ENOUGH_MAX_LIFE, 0 );
            return false;
        }
        // Too little current life opens the cure item dialog. cureCallback runs only when that
        // dialog is decided, and the method still returns false.
        if( lostHp > currentHp ) {
            // ライフ不足のため回復ウィンドウへ移行
            DialogManager.Show<CureItemShowDialogController>().SetData( lostHp )
                .SetDecideAction( ( args ) => {
                if( cureCallback != null ) {
                    cureCallback();
                }
            } );
            return false;
        }
        return true;
    }

    // ピンズのイメージを更新（ピンズ画面から戻ってきた際の）
    public void LoadPinsImage() {
        // Does nothing when the pins icon is not assigned.
        if ( pinsImage != null ) {
            pinsImage.LoadItemImage (Cache.user.param.pinsId);
        }
    }

	// 課金ポップへ
	public void OnPurchaseBtn() {
		// Both buttons do nothing until the tutorial is finished.
		if( !Cache.user.param.isTutorialEnd ){
			return;
		}
        AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE, null );
		AppMgrs.purchase.PurchaseStart();
	}

	// ピンズ編成
	public void OnPinsBtn() {
		if( !Cache.user.param.isTutorialEnd ){
			return;
		}
        AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE, null );
		AppMgrs.scene.Next( new PinsDisplayOption(), new PinsTopPanelDisplayOption(), true );
	}
}
