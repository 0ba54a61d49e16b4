/*
 * Tints floor-light chips by attribute. ChangeAttribute picks the current color from the
 * attribute's inspector color and keeps the previous one. Each emitted chip gets a random life of
 * one to two progressTimes, and its color is picked from the same random draw. ChangeEmitRate maps
 * a level to the per-burst count and interval that EmitTime uses.
 */
using UnityEngine;

public class OtoManualParticleFloorLight : OtoManualParticleBase {


	//床光エフェクトの色
	[Header("Floor Light")]
	public float progressTime = 1f;

	public OtoAttribute.ATTRIB nowAttribute;

	public int[] emitLevelList = {0,1,1,1,2};

	public float[] emitTimeList = {0.2f,0.2f,0.15f,0.10f,0.10f};

	public Color redColor = Color.red;
	public Color blueColor = Color.blue;
	public Color greenColor = Color.green;
	public Color yellowColor = Color.yellow;
	public Color noneColor = Color.yellow;

	private Color nowColor = Color.white;
	private Color preColor = Color.white;

	public void ChangeEmitRate(int level)
	{
		// For example, level 3 gives 1 chip every 0.10 s. A level outside either list sets that
		// value to 0.
		if (level >= 0 && level < emitLevelList.Length) {
			emitOnceCount = emitLevelList [level];
		} else {
			emitOnceCount = 0;
		}

		if (level >= 0 && level < emitTimeList.Length) {
			emitInterval = emitTimeList [level];
		} else {
			emitInterval = 0;
		}
	}

	public override void ChangeAttribute (OtoAttribute.ATTRIB attribute)
	{
		if (this == null) {
			return;
		}

		base.ChangeAttribute (attribute);

		// The old color is kept so that a few chips can still show the previous attribute.
		preColor = nowColor;

		nowAttribute = attribute;
		switch(attribute){
		case OtoAttribute.ATTRIB.RED:
			nowColor = redColor;
			break;
		case OtoAttribute.ATTRIB.GREEN:
			nowColor = greenColor;
			break;
		case OtoAttribute.ATTRIB.BLUE:
			nowColor = blueColor;
			break;
		default:
			nowColor = noneColor;
			break;
		}

		//色の初期化
		nowColor.a = 0;
	}

	public void ChangeProgressTime(float value)
	{
		// Values of 3 or more are ignored and the old time is kept.
		if (value < 3f) {
			progressTime = value;
		}
	}

	protected override void EmitBurstOne (OtoParticleChipBase chip)
	{
		float random = (Random.Range (1f, 2f));
		chip.ChangeMaxProgress (progressTime * random);

		// The same draw sets both life and color. A chip living 1.96 progressTimes gets 0.96 here,
		// so the longest-lived chips take the previous color.
		chip.SetColor (GetRandomColor (random - 1f));
		base.EmitBurstOne (chip);
	}


	private Color GetRandomColor(float random = -1f){

		//出力
		if (random < 0) {
			random = Random.Range (0f, 1f);
		}

		// Above 0.95 gives the previous color, 0.91–0.95 gives a partner color per attribute
		// (other attributes fall through), and 0.88–0.91 gives yellow. Everything else gets the
		// current color.
		if (random > 0.95f) {
			return preColor;
		} else if(random > 0.91f){
			switch(nowAttribute){
			case OtoAttribute.ATTRIB.RED:
				return yellowColor;
			case OtoAttribute.ATTRIB.BLUE:
				return greenColor;
			case OtoAttribute.ATTRIB.GREEN:
				return blueColor;
			}
		}else if(random > 0.88f){
			return yellowColor;
		}

		return nowColor;

	}
}
