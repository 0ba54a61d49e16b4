/*
 * Builds one experience gauge per occupied deck slot that has experience data, then plays the
 * result animation in order. The total experience and trust labels count up, every registered
 * gauge fills with experience, and then, style by style, the trust counter drains slot by slot
 * while the trust gauges move. InitResultExp must run before StartExpAnimation, because it fills
 * resultData and expGaugeDict, which both coroutines read. SkipExpAnimation sets a flag that
 * zeroes most waits and jumps gauges to their end. Each callback given to StartExpAnimation runs
 * at most once, because EndExpAnim clears it after calling it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisplayResultCardExp : ContentsBehaviour {

    public UIGrid		charaExpParent;
    
	// 獲得 経験値
	public CountUpLabel	getExpLabel;
	
	// 獲得 絆
	public CountUpLabel	getTrustLabel;
    
	// 獲得 絆 コントローラ
	public LiveResultTrustController trustController;
    
	// 獲得 絆 コントローラ(ピンズによるボーナス)
    public Animator trustPinsBonusAnimator;
	
    private UserDeckData userDeckData;

    private bool isSkip;
	private bool _isAllEnd;

    private PlayResultApiData resultData;
	
	// 獲得 絆
	private int			 getTrust;
    
	// 獲得 経験値
	private int			 getCardExp;

    /// <summary>
    /// Keyed by charaUniqueId. It holds only gauges whose character has an entry in
    /// resultData.charaExpDict, and both PlayExpGauge and PlayTrustGauge walk this dictionary.
    /// </summary>
    private Dictionary<string,CharaExpGauge> expGaugeDict;
    
    // 終了アクション
    private System.Action endAction;

    public bool isAllEnd { get { return _isAllEnd; } }



    public void InitResultExp( PlayResultApiData resultData, UserDeckData userDeck )
    {
        this.resultData = resultData;
        
        expGaugeDict = new Dictionary<string, CharaExpGauge> ();
        userDeckData = userDeck;
        isSkip = false;
        
        int slotNo = 0;
        
        // ソート後のキャラ情報を取得する
        foreach (var item in userDeckData.slotList )
        {
            // The instance is created before the null and missing-data checks below, so skipped
            // slots still get a gauge under charaExpParent. slotNo only advances for registered
            // gauges, so the instance name follows the registration count rather than the slot
            // key.
            CharaExpGauge expGauge = PrefabBehaviour.Load<CharaExpGauge>( 
                        PREFAB_PATH.PARTS.LIVE.GET_CHARA_EXP,
                        charaExpParent.transform,
                        slotNo.ToString()
                    );
            
            if (item.Value == null) {
                continue;
            }
				
            AppDebug.Log ( item.Key +":"+ item.Value.charaId+":"+item.Value.charaUniqueId );
            
            // Characters without experience data get no registered gauge, so neither experience
            // nor trust animations touch them.
            if (!this.resultData.charaExpDict.ContainsKey(item.Value.charaUniqueId))
            {
                continue;
            }
                
			ExpApiData expData = this.resultData.charaExpDict[item.Value.charaUniqueId];

            expGauge.gameObject.SetActive(true);
            
			// Stays 0 when the character has no style master, so the gauge starts from zero trust.
			int beforeTrust = 0;
			if (item.Value.mstCharaStyle != null) {
            	beforeTrust = 	resultData.GetBeforeTrust(item.Value.mstCharaStyle.charaStyleId);
			}
			expGauge.InitPrev(item.Value, expData.now_exp,beforeTrust);
            
			// 属性カラーを表示
			OtoColorAttributeItems attributeItems = expGauge.GetComponent<OtoColorAttributeItems>();
			
			if (attributeItems != null){
				attributeItems.ChangeAttribute(item.Value.mstChara.mainOtoAttribute, float.MinValue);
			}

            // 辞書情報に登録
            expGaugeDict.Add(item.Value.charaUniqueId, expGauge);
            slotNo++;
        }
        
        // Called after all instances are parented so the grid lays out every child at once.
        charaExpParent.Reposition();
    }

    public void StartExpAnimation( System.Action endAction )
    {
        this.endAction = endAction;
		StartCoroutine(PlayAnimation());
    }
    
    // 経験値演出スキップ
    public void SkipExpAnimation()
    {
        isSkip = true;
        
        // Labels are only skipped while active; isSkip alone still shortens the coroutine waits
        // and skips gauges.
        if ((getExpLabel != null) && getExpLabel.isActive)
        {
            getExpLabel.SkipCountUp();
        }
        if ((getTrustLabel != null) && getTrustLabel.isActive)
        {
            getTrustLabel.SkipCountUp();
        }
    }

    IEnumerator PlayAnimation()
    {
		if (getExpLabel != null) {
			getExpLabel.InitCountUp (0, resultData.get_chara_exp, null);
		}

		if (getTrustLabel != null) {

			// The pins bonus trigger fires only when the equipped pins' effect kind is 25 and the
			// result's pinsEffectFlg is 1.
			if( Cache.mst.mstPins[Cache.user.param.pinsId].effectKind == 25 ){
				if (resultData.pinsEffectFlg == 1) {
					trustPinsBonusAnimator.SetTrigger ("showTrustPinsBonus");
				}
			}

			getTrustLabel.InitCountUp (0, resultData.getTrust, null);
		}
        
        // isSkip is read when each wait is created, so a skip before this point removes the delay.
        yield return new WaitForSeconds(isSkip ? 0f : 0.2f);
        yield return StartCoroutine(PlayExpGauge());
        yield return new WaitForSeconds(isSkip ? 0f : 0.2f);
        yield return StartCoroutine(PlayTrustGauge());
        yield return null;
        getTrustLabel.InitCountUp( 0, 0 );
		// isAllEnd turns true before the one-second pause, so callers see the animation as done
		// before endAction runs.
		_isAllEnd = true;
        // 余韻を残す
        yield return new WaitForSeconds(1.0f);
        EndExpAnim();
    }

    IEnumerator PlayExpGauge()
    {
        CharaExpGauge lastExp = null;
        // All gauges start filling in the same frame. lastExp ends as the last one iterated, and
        // only its isMoving is polled below.
        foreach (var item in expGaugeDict)
        {
            int now = resultData.charaExpDict[item.Key].now_exp;
			int get = resultData.charaExpDict [item.Key].get_exp;
			UserCharaData chara =  Cache.user.chara [item.Key] ;

			item.Value.InitExpRate(chara, now, get);

            lastExp = item.Value;
        }
        
        // まだ終わっていない
		while(( lastExp != null ) && lastExp.expGauge.isMoving)
        {
            yield return null;
            // While skipping, every gauge is skipped each frame until the polled gauge stops.
            if (isSkip)
            {
                foreach (var item in expGaugeDict)
                {
                    item.Value.SkipGauge();
                }
            }
        }
        // This wait ignores isSkip and always lasts 0.2 s.
        yield return new WaitForSeconds(0.2f);
    }

    IEnumerator PlayTrustGauge()
    {
		// The trust label counts down from the total gained trust. Each slot subtracts its style's
		// gain, clamped at 0. For example, with getTrust 30 and a style going from 40 to 50, two
		// slots of that style take the label 30→20→10.
		int startCount = resultData.getTrust;
		int endCount = 0;
		
		// スタイル別に表示処理を実施する
		Dictionary<int, Dictionary<int, CharaExpGauge>> trustGageData =
			new Dictionary<int, Dictionary<int, CharaExpGauge>>();
		
		// スロット番号を登録する
        foreach (var item in expGaugeDict)
        {
			UserCharaData chara =  Cache.user.chara[item.Key];
			if (chara.mstCharaStyle == null) {
				continue;
			}
			int style = chara.mstCharaStyle.charaStyleId;
	
			// スロット番号を求める
			// gaugeDataにないスロットには表示しない、がっつり辞書から引っ張る
			int slotNo   = 1;
			// Falls back to slot 1 when no slot group holds the character; if several match, the
			// last one iterated wins.
			foreach (var slotGroup in MusicInterface.Instance.userDeckData.slotGroupDict)
			{
					if( slotGroup.Value == chara.charaUniqueId ) {
						slotNo = slotGroup.Key;
					}
			}
	        
			if (! trustGageData.ContainsKey(style)) {
				trustGageData.Add(style, new Dictionary<int, CharaExpGauge>());
			}

			// 値をセットする
			trustGageData[style][slotNo] = item.Value;
		}

        
        // スタイルごとに処理を実施する
        foreach (KeyValuePair<int, Dictionary<int, CharaExpGauge>> kvTrustExp in trustGageData) {

			int styleId   = kvTrustExp.Key;
			int preTrust  = resultData.GetBeforeTrust(styleId);
			int afterTrust = resultData.GetAfterTrust(styleId);

			// Styles already at 100 or more skip the controller and gauge steps below unless
			// skipping.
			bool isPlayTrustGauge = preTrust < 100;

			// In skip mode every style's gauges jump straight to their trust rates, regardless of
			// the 100 limit, and EndExpAnim is passed as their callback.
			if (isSkip) {
				foreach (var kvExp in kvTrustExp.Value)  {
					kvExp.Value.InitTrustRate(preTrust, afterTrust, EndExpAnim);
					kvExp.Value.trustGauge.StartMoveAnimation();
				}
				continue;
			}

			// ゲージを再生する
			if (isPlayTrustGauge) {

				foreach (KeyValuePair<int, CharaExpGauge> kvExp in kvTrustExp.Value) {
				
								
					int targetSlotNo = kvExp.Key;
					
					if (isPlayTrustGauge)
					{
						endCount = startCount - (afterTrust - preTrust);
						if ( endCount < 0 ) {
							endCount = 0;
						}

						getTrustLabel.InitCountUp(startCount, endCount);
						startCount = endCount;
						// 絆のコントローラを動かす
						trustController.MoveStart(targetSlotNo);
                        // Staggers each slot's controller move by 0.1 s.
                        yield return new WaitForSeconds(0.1f);	
	                    
					}


				}
                // The gauges start only after every slot's controller move has begun and 0.7 s
                // more has passed.
                yield return new WaitForSeconds(0.7f);
				foreach (KeyValuePair<int, CharaExpGauge> kvExp in kvTrustExp.Value) {
				
					kvExp.Value.trustGauge.StartMoveAnimation();
					kvExp.Value.InitTrustRate(preTrust, afterTrust );
				}

			}
		}
			yield return null;
		
	}
    
    // 経験値演出終了
    void EndExpAnim()
    {
        AppDebug.Log("EndExpAnim");
        if (endAction != null)
        {
            endAction();
            endAction = null;
        }
    }
}
