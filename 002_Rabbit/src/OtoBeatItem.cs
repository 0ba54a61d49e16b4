/*
 * Holds one beat rule and decides whether it fires. UpdateBeatCount advances a private counter,
 * and CheckBeatChange tests that counter against the rule's type. ResetItem zeroes the counter and
 * the fired flag, optionally copying index, probability, attribute, once flag and type from
 * another item.
 */
using UnityEngine;

public class OtoBeatItem : ScriptableObject {

	public enum BEAT_TYPE {
		EVERY_BEAT   = 0,
		BEAT_ORDER   = 1,
		BEAT_REVERCE = 2,
	}

	public int beatIndex;
	public int probability = 30;
	public OtoAttribute.ATTRIB attribute;
	public bool onceBeat;
	public float animSpeedRate = 1f;
	public BEAT_TYPE beatType;

	private int nowCount;
	private bool isBeatThisIndex;

	public void ResetItem(OtoBeatItem beatItem = null) {
		nowCount = 0;
		isBeatThisIndex = false;

		if (beatItem != null) {
			beatIndex = beatItem.beatIndex;
			probability = beatItem.probability;
			attribute = beatItem.attribute;
			onceBeat = beatItem.onceBeat;
			beatType = beatItem.beatType;
		}
	}

	// カウント更新
	public void UpdateBeatCount() {
		nowCount++;
	}

	// ビートの更新起動判定
	public bool CheckBeatChange(int addCount, int beatLength) {

		// With onceBeat set, the first true result blocks every later call until ResetItem.
		if (onceBeat && isBeatThisIndex) return false;

		bool result = false;
		switch (beatType) {
			case BEAT_TYPE.EVERY_BEAT:
				// ずっと
				result = true;
				break;
			case BEAT_TYPE.BEAT_ORDER:
				result = addCount <= nowCount;
				break;
			case BEAT_TYPE.BEAT_REVERCE:
				// Fires once nowCount plus addCount reaches beatLength; e.g. beatLength 8 and
				// addCount 2 fire from nowCount 6.
				int testCountDown = beatLength - (nowCount + addCount);
				result = 0 >= testCountDown;
				break;
		}

		if (result) isBeatThisIndex = true;
		return result;
	}
}
