/*
 * Skill icon variant that picks a color and sprite by the effect's value and dims them to half
 * brightness while in reserve, on top of the base icon behavior.
 */
using UnityEngine;

public class OtoSkillJudgeIcon : OtoSkillIcon
{
	public Color[] useColors;
	public Sprite[] useSprites;
	
	public UIWidget[] widgets;
	public SpriteRenderer[] sprites;

	public SpriteRenderer[] colorSprites;
	
	
	private Color useColor;
	private Sprite useSprite;

	private int nowColorIdx;
	
	

	protected override void ActivateIcon(EffectData effect)
	{
		// effectValue 1 selects index 0; the index is clamped to the color table and then to the
		// sprite table, and the clamped value is kept for UpdateReserveItem.
		nowColorIdx = (int)effect.effectValue - 1;
		if(nowColorIdx < 0) {
			nowColorIdx = 0;
		}
		if(nowColorIdx > useColors.Length - 1) {
			nowColorIdx = useColors.Length - 1;
		}
		
		useColor = useColors[nowColorIdx];
		
		if(nowColorIdx > useSprites.Length - 1) {
			nowColorIdx = useSprites.Length - 1;
		}
		useSprite = useSprites[nowColorIdx];
		if(mainAnimatedAlpha != null) {
			useColor.a = mainAnimatedAlpha.alpha;
		}
		
		for(int i = 0; i < widgets.Length; i++) {
			widgets[i].color 	= useColor;
		}
		for(int i = 0; i < sprites.Length; i++) {
			sprites[i].sprite 	= useSprite;
		}
		for(int i = 0; i < colorSprites.Length; i++) {
			colorSprites[i].color 	= useColor;
		}
		
		base.ActivateIcon(effect);
	}
	
	protected override void UpdateReserveItem(bool isReserve)
	{
		base.UpdateReserveItem(isReserve);
		
		float reserveRate = 1F;
		if(isReserve) {
			reserveRate = 0.5F;
		}
		
		// Multiplying by 0.5 halves every channel, and alpha is then replaced by the main alpha
		// when present.
		useColor = useColors[nowColorIdx] * reserveRate;
		
		if(mainAnimatedAlpha != null) {
			useColor.a = mainAnimatedAlpha.alpha;
		}
		
		for(int i = 0; i < widgets.Length; i++) {
			widgets[i].color 	= useColor;
		}
		for(int i = 0; i < colorSprites.Length; i++) {
			colorSprites[i].color 	= useColor;
		}
	}
	
}
