/*
 * Splits flat arrays of positions and width multipliers into SlideLineParam segments of four
 * points each, and passes the first lineCount of them to SlideLineDrower. InitSlideLine runs first
 * to find the drawer, give this line its own material and clear it. UpdateLine refills the
 * segments, UpdateFirstPosition moves only the very first point, and EndLine wipes the drawing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スライド音符の線: 4点ずつの区間に分けて SlideLineDrower に描かせる.
/// </summary>
public class SlideLine : MonoBehaviour
{
	public SlideLineDrower lineDrower;

	/// <summary>線のマテリアル. InitSlideLine でこの線専用の複製に替わる</summary>
	public Material lineMaterial;

	/// <summary>幅の倍率 1 のときの線の幅</summary>
	public float lineWidth = 1.0f;

	/// <summary>
	/// Grows but never shrinks; entries past lineCount are kept for reuse, and Draw passes
	/// lineCount along with the list.
	/// </summary>
	private List<SlideLineParam> lineParams = new List<SlideLineParam>();
	private int lineCount;
	private bool isMaterialInstanced;

	/// <summary>
	/// 線を消して描き直しの準備をする. The material is copied once, so a texture set on it
	/// changes only this line.
	/// </summary>
	public void InitSlideLine(string name)
	{
		if (lineDrower == null)
		{
			lineDrower = GetComponent<SlideLineDrower>();
		}
		// Only the first call copies and names the material; later calls keep that copy and its
		// first name.
		if (!isMaterialInstanced && lineMaterial != null)
		{
			lineMaterial = new Material(lineMaterial);
			lineMaterial.name = name;
			isMaterialInstanced = true;
		}
		if (lineDrower != null)
		{
			if (lineMaterial != null)
			{
				lineDrower.SetMaterial(lineMaterial);
			}
			lineDrower.ResetLines();
		}
		lineCount = 0;
	}

	/// <summary>
	/// positions と wides（幅の倍率）を4点ずつ1区間にして描く.
	/// </summary>
	public void UpdateLine(Vector3[] positions, float[] wides)
	{
		if (positions == null || wides == null)
		{
			return;
		}
		// Leftover points are dropped: 10 positions with 9 widths give min 9, and 9 / 4 = 2
		// segments using points 0 to 7.
		lineCount = Mathf.Min(positions.Length, wides.Length) / 4;
		while (lineParams.Count < lineCount)
		{
			lineParams.Add(new SlideLineParam());
		}
		for (int i = 0; i < lineCount; i++)
		{
			SlideLineParam param = lineParams[i];
			param.set1 = MakePoint(positions[i * 4], wides[i * 4]);
			param.set2 = MakePoint(positions[i * 4 + 1], wides[i * 4 + 1]);
			param.set3 = MakePoint(positions[i * 4 + 2], wides[i * 4 + 2]);
			param.set4 = MakePoint(positions[i * 4 + 3], wides[i * 4 + 3]);
		}
		Draw();
	}

	/// <summary>
	/// 始点だけ動かして描き直す
	/// </summary>
	public void UpdateFirstPosition(Vector3 position)
	{
		if (lineCount == 0)
		{
			return;
		}
		// Only the position changes; the first point's half width stays as UpdateLine set it.
		lineParams[0].set1.point = position;
		Draw();
	}

	/// <summary>
	/// 線を消す
	/// </summary>
	public void EndLine()
	{
		lineCount = 0;
		if (lineDrower != null)
		{
			lineDrower.ResetLines();
		}
	}

	private SlideLineParam.LinePoint MakePoint(Vector3 position, float wide)
	{
		SlideLineParam.LinePoint point;
		point.point = position;
		// Half of the scaled width: a multiplier of 2 with lineWidth 1.5 gives a half width of
		// 1.5.
		point.halfWidth = wide * lineWidth * 0.5f;
		return point;
	}

	private void Draw()
	{
		if (lineDrower != null)
		{
			lineDrower.UpdateSlideLine(lineParams, lineCount);
		}
	}
}
