/*
 * Ranks character images by strength in the current attribute and drives their visibility and beat
 * animations from the beats left before the next period. PerformBeat reruns CheckDisapear whenever
 * that count changes. Outside the last four beats it advances CheckBeat, which on every fourth
 * call rolls a weighted beat item for the current attribute and pushes it into each image's own
 * clone. ChangeAttribute re-ranks the images and moves hidden ones to their rank's slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharaImagePower {
	public int index;
	public int power;
}

public class OtoScreenType2 : OtoScreenBase {
	public Transform[] positionItems;

	private int maxDisapearTiming;
	private int[] nowPosition;
	private List<CharaImagePower> sortItem;
	private int preDisapearCount = 0;

	/// <summary>
	/// Hide threshold per rank slot: slots 0 and 1 hide only with one beat or fewer left, slots 4
	/// and 5 already at three. It has six entries, so rank slots must stay below six.
	/// </summary>
	private int[] disapearTiming = {1, 1, 2, 2, 3, 3};

	public OtoBeatItem[] redBeatItemList;
	public OtoBeatItem[] blueBeatItemList;
	public OtoBeatItem[] greenBeatItemList;
	private int redBaxProbablility;
	private int blueBaxProbablility;
	private int greenBaxProbablility;
	private OtoBeatItem[] nowBeatItemList;

	private const int	maxBeatCount =	4;
	private int beatCount = 0;

	#region 初期化処理

	#region 継承メソッド

	protected override void Awake() {
		base.Awake();

		nowPosition = new int[charaImages.Length];
		sortItem = new List<CharaImagePower>();
		nowBeatItemList = new OtoBeatItem[ charaImages.Length ];
		nowAttribute = OtoAttribute.ATTRIB.RED;

		for(int i = 0; i < charaImages.Length; i++) {
			nowPosition[i] = i;
			sortItem.Add(new CharaImagePower());
			// Every image starts from a clone of the first blue item; CheckBeat later resets each
			// clone with the rolled item.
			nowBeatItemList[i] = GameObject.Instantiate(blueBeatItemList[0]) as OtoBeatItem;
		}

		foreach(var beat in redBeatItemList) {
			beat.ResetItem();
			redBaxProbablility += beat.probability;
		}

		foreach(var beat in blueBeatItemList) {
			beat.ResetItem();
			blueBaxProbablility += beat.probability;
		}

		foreach(var beat in greenBeatItemList) {
			beat.ResetItem();
			greenBaxProbablility += beat.probability;
		}

		for(int i = 0; i < disapearTiming.Length; i++) {
			if(maxDisapearTiming < disapearTiming[i]) {
				maxDisapearTiming = disapearTiming[i];
			}
		}
	}

#endregion

	#region 継承メソッド

	public override void InitScreen(OtoStageConf conf, IDictionary<string, UserCharaData> slotData, UserParamData supportData) {
		base.InitScreen(conf, slotData, supportData);
	}

#endregion

#endregion

	#region ゲーム開始後の処理

	#region 継承メソッド

	public override void PerformBeat(int nowBeatCount, int nextPeriodBeatCount, bool isInit = false) {

		base.PerformBeat(nowBeatCount, nextPeriodBeatCount);

		var passedCount = nextPeriodBeatCount - nowBeatCount;

		if(preDisapearCount != passedCount) {
			CheckDisapear(passedCount);
		}

		// Inside the last four beats the counter is held at zero, so a new item is rolled only
		// after four more beats outside that window.
		if(passedCount > maxBeatCount || passedCount < 0) {
			CheckBeat();

		} else {
			beatCount = 0;
		}

		preDisapearCount = passedCount;
	}

#endregion

	/// <summary>
	/// 拍子に合わせた画像動作の処理
	/// </summary>
	private void CheckBeat() {

		beatCount++;

		if(beatCount >= maxBeatCount) {
			OtoBeatItem item = null;

			switch(nowAttribute) {
			case OtoAttribute.ATTRIB.RED:
				item = ChangeBeatAnim(redBaxProbablility, redBeatItemList);
				break;
			case OtoAttribute.ATTRIB.BLUE:
				item = ChangeBeatAnim(blueBaxProbablility, blueBeatItemList);
				break;
			case OtoAttribute.ATTRIB.GREEN:
				item = ChangeBeatAnim(greenBaxProbablility, greenBeatItemList);
				break;
			}

			foreach(var beat in nowBeatItemList) {
				beat.ResetItem(item);
			}

			beatCount = 0;
		}



		for(int i = 0; i < nowBeatItemList.Length; i++) {
			int position	= nowPosition[i];
			int disapear	= disapearTiming[position];

			nowBeatItemList[i].UpdateBeatCount();
			// The clone decides from its rank slot's threshold whether this beat changes its
			// animation; playback speed is the beat interval value scaled by the item's rate.
			bool isOK = nowBeatItemList[i].CheckBeatChange(disapear, maxBeatCount);

			if(isOK) {
				var item		= nowBeatItemList[i];
				var beatTime	= OtoStage.Instance.UI.invIntervalBeat;
				charaImages[i].PlayBeat(item.beatIndex, item.attribute, beatTime * item.animSpeedRate);
			}
		}
	}

	private OtoBeatItem ChangeBeatAnim(int maxProbability, OtoBeatItem[] beatItemList) {
		int nowBorder = 0;
		// Random.Range with ints excludes the upper bound, so the roll runs from 0 to the total
		// minus one. The first item whose running weight total reaches the roll is chosen, and the
		// first item is the fallback.
		int randomValue = UnityEngine.Random.Range(0, maxProbability);

		foreach(var beat in beatItemList) {
			nowBorder += beat.probability;
			if(nowBorder >= randomValue) {
				return beat;
			}
		}

		return beatItemList[0];
	}

	/// <summary>
	/// 画像の表示非表示を制御
	/// </summary>
	/// <param name="diffCount"></param>
	private void CheckDisapear(int diffCount) {
		// 画像の表示非表示
		for(int i = 0; i < nowPosition.Length; i++) {
			int position = nowPosition[i];
			// Example: with three beats left only slots 4 and 5 (threshold 3) hide; a negative
			// count shows every image.
			bool isOk = disapearTiming[position] >= diffCount && diffCount >= 0;

			if(isOk) {
				if(charaImages[i].IsDisapearing == false) {
					charaImages[i].HideCharaView();
				}
			} else {
				if(charaImages[i].IsDisapearing == true) {
					charaImages[i].ApearCharaVeiw();
				}
			}
		}
	}

	#region 継承メソッド

	public override void ChangeAttribute(OtoAttribute.ATTRIB attribute) {

		base.ChangeAttribute(attribute);

		nowAttribute = attribute;

		for(int i = 0; i < charaImages.Length; i++) {
			int power = charaImages[i].GetPower(attribute);

			sortItem[i].index = i;
			sortItem[i].power = power;
		}

		// Descending power; List.Sort is not stable, so images with equal power may swap ranks.
		sortItem.Sort(( x, y ) => { return y.power - x.power; });

		for(int i = 0; i < sortItem.Count; i++) {
			int index = sortItem[i].index;

			// Only images hidden at this moment move to their new rank slot and are shown again;
			// visible ones keep their old slot and position.
			if(charaImages[index].IsDisapearing) {
				nowPosition[index] = i;
				charaImages[index].transform.position = positionItems[i].position;
				charaImages[index].ApearCharaVeiw();
			}
		}
	}

#endregion

	#endregion
}
