/*
 * Feeds sprites and consecutive position pairs to an array of SpriteLineMaker segments, then asks
 * each segment to redraw.
 */
using UnityEngine;

public class LineSpriteDrower : MonoBehaviour
{

	public SpriteLineMaker[] lineMarkers;

	public Vector3[] positions = new Vector3[0];

	private  void Awake()
	{

	}



	public void ChangeSprite(Sprite sprite)
	{
		foreach (var item in lineMarkers)
		{
			if (item.spriteRenderer != null) item.spriteRenderer.sprite = sprite;
		}
	}

	public void ChangeSprite(Sprite[] spriteList)
	{
		int nowSpriteIndex = 0;
		for (int i = 0; i < lineMarkers.Length; i++)
		{
			// Once the sprites run out, the last one repeats: with 2 sprites and 4 markers, the
			// markers get s0, s1, s1, s1.
			if (nowSpriteIndex >= spriteList.Length)
			{
				nowSpriteIndex = spriteList.Length - 1;
			}
			var sprite = spriteList[nowSpriteIndex];
			lineMarkers[i].spriteRenderer.sprite = sprite;
			nowSpriteIndex++;

		}
	}

	public void UpdatePosition()
	{
		if (positions == null) return;
		int nowPosIndex = 0;
		for (int i = 0; i < lineMarkers.Length; i++)
		{
			// Marker i spans positions[i] to positions[i+1], so 4 positions fill 3 markers and any
			// later markers are left as they were.
			if (nowPosIndex + 1 >= positions.Length)
			{
				break;
			}
			lineMarkers[i].startPosition = positions[nowPosIndex];
			lineMarkers[i].endPosition = positions[nowPosIndex + 1];
			lineMarkers[i].UpdateDraw();
			lineMarkers[i].UpdateAlpha();
			nowPosIndex++;
		}
	}
}
