/*
 * Builds a triangle mesh for a list of bent strips, each given by a SlideLineParam with four
 * points (set1 to set4) and a half-width at each. UpdateSlideLine moves this object to the first
 * start point. For each item, SetLinePoint writes an inner ring of 8 vertices and an outer, wider
 * ring of 8, and AddLineIndic copies fixed triangle templates shifted by item × 16. The filled
 * arrays go to MeshDrower.SetMesh.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SlideLineDrower : MeshDrower
{
	/// <summary>
	/// These are reused across calls and reallocated only when the vertex count changes.
	/// </summary>
	private Vector3[] _setVertices;
	private Vector2[] _setUvs;
	private int[] _setIndices;
	/// <summary>
	/// Write cursors into _setVertices and _setIndices, reset at the start of each UpdateSlideLine.
	/// </summary>
	private int nowVecIndex = 0;
	private int nowIndicIndex = 0;
	/// <summary>
	/// Holds the last vertex count, not the item count; MinValue forces the next UpdateSlideLine to
	/// reallocate.
	/// </summary>
	private int preItemCounts = int.MinValue;
	/// <summary>
	/// Each item has two rings of 8 vertices: local 0 to 7 form the inner ring and 8 to 15 the
	/// outer ring.
	/// </summary>
	private const int oneLineVertexCnt = 16;

	/// <summary>
	/// The outer ring's half-width is halfWidth × (1 + edgeWidthRate). The inner ring's u runs from
	/// uvWidth to 1 − uvWidth, and the outer ring's from 0 to 1.
	/// </summary>
	public float edgeWidthRate = 0.1f;
	public float uvWidth = 0.1f;
	/// <summary>
	/// Turns the sideways offset into the y offset at the two middle points, so halfWidth 1 gives
	/// 0.1.
	/// </summary>
	private float heightRate = 0.1f;

	/// <summary>
	/// Forces triangle topology each frame before the upload, replacing the Quads value that
	/// ResetLines sets.
	/// </summary>
	protected override void Update()
	{
		// Do not forget to set topology before start runtime(Only Editor)
		topology = MeshTopology.Triangles;
		base.Update();
	}

	protected override void Awake()
	{
		// The arrays must exist before base.Awake hands them to the mesh.
		ResetLines();
		base.Awake();
	}

	/// <summary>
	/// Empties the mesh and forces reallocation on the next UpdateSlideLine.
	/// </summary>
	public void ResetLines()
	{
		_setVertices = new Vector3[0];
		_setUvs = new Vector2[0];
		_setIndices = new int[0];
		this.preItemCounts = int.MinValue;
		topology = MeshTopology.Quads;
		SetMesh(_setVertices, _setUvs, _setIndices);
	}

	/// <summary>
	/// lineParams needs at least itemCount entries; itemCount 0 yields empty arrays, and the mesh
	/// is cleared on upload.
	/// </summary>
	public void UpdateSlideLine( List<SlideLineParam> lineParams, int itemCount )
	{
		// 頂点数が変わっていたら配列を作りなおし
		int setVertexCounts = GetVerticesCount(lineParams,itemCount);
		if (this.preItemCounts != setVertexCounts)
		{
			// Each item writes 54 indices (6 inner and 12 outer triangles) while 72 are allocated;
			// unwritten entries stay 0 and form zero-area triangles on vertex 0.
			this._setVertices = new Vector3[setVertexCounts];
			this._setUvs = new Vector2[setVertexCounts];
			// バーツ数達4ヶので4を掛ける
			// 折れ線１ヶ所追加ごとに9個面を追加するので9をかける
			// 両端2ヶ所分表裏を作成するので、2をかける
			this._setIndices = new int[itemCount * 4 * 9 * 2];
		}
		this.preItemCounts = setVertexCounts;
		//ワールドからローカルに直しておく
		nowVecIndex = 0;
		nowIndicIndex = 0;
		int now = 0;

		if (itemCount > 0)
		{
			// SetLinePoint subtracts transform.position, so this must come before the loop; the
			// vertices end up relative to the first start point.
			this.transform.position = lineParams[0].set1.point;
		}


		for (int i = 0; i < itemCount; i++)
		{
			// now equals i, so item i's indices are shifted by i × 16, matching the 16 vertices
			// its two SetLinePoint calls add.
			SetOneLine(lineParams[i], now);
			now++;
		}

		SetMesh(_setVertices, _setUvs, _setIndices);
	}

	/// <summary>
	/// 必要な頂点数を算出する
	/// </summary>
	/// <param name="lineParams"></param>
	/// <param name="itemCount"></param>
	private int GetVerticesCount(List<SlideLineParam> lineParams, int itemCount)
	{
		// The count is fixed at 16 per item regardless of lineParams, so 3 items give 48.
		return itemCount * oneLineVertexCnt;
	}

	private void SetOneLine(SlideLineParam lineParam, int now)
	{
		int nowVertexCnt;
		// ----------
		// 真ん中側
		// ----------
		// 頂点をセット
		nowVertexCnt = SetLinePoint(lineParam, 1f, uvWidth,nowVecIndex);
		// The inner ring uses the full half-width with u inset by uvWidth; its 6 triangles form
		// quads for set1–set2, set2–set3 and set3–set4.
		nowVecIndex += nowVertexCnt;
		// インデックスをセット
		nowIndicIndex += AddLineIndic(innerIndicBase1,nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(innerIndicBase2,nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(innerIndicBase3,nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(innerIndicBase4,nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(innerIndicBase5,nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(innerIndicBase6,nowIndicIndex, now * oneLineVertexCnt);

		// ----------
		// 外側
		// ----------
		// 頂点をセット
		nowVertexCnt = SetLinePoint(lineParam, (1f + edgeWidthRate),0f, nowVecIndex);
		// The L triangles bridge the outer and inner left edges, and the R triangles bridge the
		// right edges.
		nowVecIndex += nowVertexCnt;
		// インデックスをセット
		nowIndicIndex += AddLineIndic(outerIndicBaseL1, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseL2, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseL3, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseL4, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseL5, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseL6, nowIndicIndex, now * oneLineVertexCnt);

		nowIndicIndex += AddLineIndic(outerIndicBaseR1, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseR2, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseR3, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseR4, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseR5, nowIndicIndex, now * oneLineVertexCnt);
		nowIndicIndex += AddLineIndic(outerIndicBaseR6, nowIndicIndex, now * oneLineVertexCnt);
    }

	private Vector2 vecUvRate1 = Vector2.zero;
	private Vector2 vecUvRate2 = Vector2.zero;
	private Vector3 minusVec = Vector3.zero;
	private Vector3 vecVertices = Vector3.one;
	/// <summary>
	/// Writes 8 vertices starting at index now and returns 8. Left vertices are local 0, 3, 4 and 7
	/// with u = uvRate; right ones are 1, 2, 5 and 6 with u = 1 − uvRate; v is 0, 0.33, 0.66 and 1
	/// at set1 to set4.
	/// </summary>
	private int SetLinePoint( SlideLineParam lineParam, float widthRate, float uvRate, int now )
	{
		// Only the translation is removed, so the mesh matches the input points only when the
		// transform has no rotation or scale.
		minusVec.Set(this.transform.position.x, this.transform.position.y, this.transform.position.z);

		// 値をセットして上にあげる
		vecUvRate1.x = uvRate;	vecUvRate2.x = 1f - uvRate;
		int nowVecPos = 0;
		float addPosX = lineParam.set1.halfWidth * widthRate;
		float addPosZ = addPosX * heightRate;
		// The endpoints set1 and set4 are offset along x only.
		_setVertices[now + nowVecPos].x = lineParam.set1.point.x - minusVec.x - addPosX;
		_setVertices[now + nowVecPos].y = lineParam.set1.point.y - minusVec.y;
		_setVertices[now + nowVecPos].z = lineParam.set1.point.z - minusVec.z;
		vecUvRate1.y = 0f;vecUvRate2.y = 0f;
		_setUvs[now + nowVecPos] = vecUvRate1;
        nowVecPos++;
		_setVertices[now + nowVecPos].x = lineParam.set1.point.x - minusVec.x + addPosX;
		_setVertices[now + nowVecPos].y = lineParam.set1.point.y - minusVec.y;
		_setVertices[now + nowVecPos].z = lineParam.set1.point.z - minusVec.z;
		_setUvs[now + nowVecPos] = vecUvRate2;

		// Picks the sign of the y and z offsets at set2 and set3. When set3.x > set2.x, the +x
		// vertex gets −addPosZ and −nextAddPosZ; otherwise it gets +addPosZ and +nextAddPosZ. The
		// −x vertex always gets the opposite.
		if ( lineParam.set3.point.x > lineParam.set2.point.x )
		{
			addPosX = lineParam.set2.halfWidth * widthRate;
			addPosZ = addPosX * heightRate;

			float nextAddPosZ = 0;
			// Skips the division when the segment has no y change or the offset is zero. Example:
			// halfWidth 1, widthRate 1, set1 at y 0, z 0 and set2 at y 2, z 1 give addPosZ 0.1 and
			// nextAddPosZ 0.1 × 1 / 2 = 0.05.
			if (lineParam.set2.point.y != lineParam.set1.point.y && addPosZ > 0)
			{
				nextAddPosZ = addPosZ * (lineParam.set2.point.z - lineParam.set1.point.z) / (lineParam.set2.point.y - lineParam.set1.point.y);
			}

			nowVecPos++;vecUvRate1.y = 0.33f;vecUvRate2.y = 0.33f;
			vecVertices.x = addPosX;vecVertices.y = -addPosZ;vecVertices.z = -nextAddPosZ;
			_setVertices[now + nowVecPos].x = lineParam.set2.point.x + addPosX - minusVec.x;
			_setVertices[now + nowVecPos].y = lineParam.set2.point.y - addPosZ - minusVec.y;
			_setVertices[now + nowVecPos].z = lineParam.set2.point.z - nextAddPosZ - minusVec.z;
			_setUvs[now + nowVecPos] = vecUvRate2;
			nowVecPos++;
			_setVertices[now + nowVecPos].x = lineParam.set2.point.x - addPosX - minusVec.x;
			_setVertices[now + nowVecPos].y = lineParam.set2.point.y + addPosZ - minusVec.y;
			_setVertices[now + nowVecPos].z = lineParam.set2.point.z + nextAddPosZ - minusVec.z;
			_setUvs[now + nowVecPos] = vecUvRate1;

			addPosX = lineParam.set3.halfWidth * widthRate;
			addPosZ = addPosX * heightRate;

			nowVecPos++;
			nextAddPosZ = 0;
			// set3's z offset follows the set3–set4 slope, in the same way set2's follows
			// set1–set2.
			if (lineParam.set4.point.y != lineParam.set3.point.y && addPosZ > 0)
			{
				nextAddPosZ = addPosZ * (lineParam.set4.point.z - lineParam.set3.point.z) / (lineParam.set4.point.y - lineParam.set3.point.y);
			}

			vecUvRate1.y = 0.66f;vecUvRate2.y = 0.66f;
			vecVertices.x = addPosX;vecVertices.y =  -addPosZ;vecVertices.z = -nextAddPosZ;
			_setVertices[now + nowVecPos].x = lineParam.set3.point.x - addPosX - minusVec.x;
			_setVertices[now + nowVecPos].y = lineParam.set3.point.y + addPosZ - minusVec.y;
			_setVertices[now + nowVecPos].z = lineParam.set3.point.z + nextAddPosZ - minusVec.z;
			_setUvs[now + nowVecPos] = vecUvRate1;
			nowVecPos++;
			_setVertices[now + nowVecPos].x = lineParam.set3.point.x + addPosX - minusVec.x;
			_setVertices[now + nowVecPos].y = lineParam.set3.point.y - addPosZ - minusVec.y;
			_setVertices[now + nowVecPos].z = lineParam.set3.point.z - nextAddPosZ - minusVec.z;
			_setUvs[now + nowVecPos] = vecUvRate2;

		}
		else
		{
			addPosX = lineParam.set2.halfWidth * widthRate;
			addPosZ = addPosX * heightRate;

			nowVecPos++;
			float nextAddPosZ = 0;
			if (lineParam.set2.point.y != lineParam.set1.point.y && addPosZ > 0)
			{
				nextAddPosZ = addPosZ * (lineParam.set2.point.z - lineParam.set1.point.z) / (lineParam.set2.point.y - lineParam.set1.point.y);
			}
			vecUvRate1.y = 0.33f;vecUvRate2.y = 0.33f;
			vecVertices.x = addPosX;vecVertices.y  = addPosZ;vecVertices.z = nextAddPosZ;
			_setVertices[now + nowVecPos].x = lineParam.set2.point.x + addPosX - minusVec.x;
			_setVertices[now + nowVecPos].y = lineParam.set2.point.y + addPosZ - minusVec.y;
			_setVertices[now + nowVecPos].z = lineParam.set2.point.z + nextAddPosZ - minusVec.z;
			_setUvs[now + nowVecPos] = vecUvRate2;
			nowVecPos++;
			_setVertices[now + nowVecPos].x = lineParam.set2.point.x - addPosX - minusVec.x;
			_setVertices[now + nowVecPos].y = lineParam.set2.point.y - addPosZ - minusVec.y;
			_setVertices[now + nowVecPos].z = lineParam.set2.point.z - nextAddPosZ - minusVec.z;
			_setUvs[now + nowVecPos] = vecUvRate1;
			
			addPosX = lineParam.set3.halfWidth * widthRate;
			addPosZ = addPosX * heightRate;

			nowVecPos++;
			nextAddPosZ = 0;
			if (lineParam.set4.point.y != lineParam.set3.point.y && addPosZ > 0)
			{
				nextAddPosZ = addPosZ * (lineParam.set4.point.z - lineParam.set3.point.z) / (lineParam.set4.point.y - lineParam.set3.point.y);
			}
			vecUvRate1.y = 0.66f;vecUvRate2.y = 0.66f;
			vecVertices.x = addPosX;vecVertices.y    = addPosZ;vecVertices.z = nextAddPosZ;
			_setVertices[now + nowVecPos].x = lineParam.set3.point.x - addPosX - minusVec.x;
			_setVertices[now + nowVecPos].y = lineParam.set3.point.y - addPosZ - minusVec.y;
			_setVertices[now + nowVecPos].z = lineParam.set3.point.z - nextAddPosZ - minusVec.z;
			_setUvs[now + nowVecPos] = vecUvRate1;
			nowVecPos++;
			_setVertices[now + nowVecPos].x = lineParam.set3.point.x + addPosX - minusVec.x;
			_setVertices[now + nowVecPos].y = lineParam.set3.point.y + addPosZ - minusVec.y;
			_setVertices[now + nowVecPos].z = lineParam.set3.point.z + nextAddPosZ - minusVec.z;
			_setUvs[now + nowVecPos] = vecUvRate2;
		}

		addPosX = lineParam.set4.halfWidth * widthRate;
		nowVecPos++;vecUvRate1.y = 1f;vecUvRate2.y = 1f;
		_setVertices[now + nowVecPos].x = lineParam.set4.point.x - minusVec.x + addPosX;
		_setVertices[now + nowVecPos].y = lineParam.set4.point.y - minusVec.y;
		_setVertices[now + nowVecPos].z = lineParam.set4.point.z - minusVec.z;
		_setUvs[now + nowVecPos] = vecUvRate2;
		nowVecPos++;
		_setVertices[now + nowVecPos].x = lineParam.set4.point.x - minusVec.x - addPosX;
		_setVertices[now + nowVecPos].y = lineParam.set4.point.y - minusVec.y;
		_setVertices[now + nowVecPos].z = lineParam.set4.point.z - minusVec.z;
		_setUvs[now + nowVecPos] = vecUvRate1;
		nowVecPos++;

		return nowVecPos;
	}
        
	/// <summary>
	/// Copies a triangle template into _setIndices at position now, adding addPos so the local
	/// vertex numbers point into this item's 16; it returns the template length so the caller's
	/// cursor advances.
	/// </summary>
	private int AddLineIndic(int[] indicBase, int now, int addPos = 0)
	{
		for (int i = 0; i < indicBase.Length; i++)
		{
			_setIndices[now + i] = addPos + indicBase[i];
		}
		return indicBase.Length;
	}

	/// <summary>
	/// The inner templates use two triangles per quad, built from left vertices 0, 3, 4, 7 and
	/// right vertices 1, 2, 5, 6.
	/// </summary>
	private int[] innerIndicBase1 = new int[] 
	{
		0,1,3
	};
	private int[] innerIndicBase2 = new int[] 
	{
		1,2,3
	};
	private int[] innerIndicBase3 = new int[] 
	{
		3,2,4
    };
	private int[] innerIndicBase4 = new int[] 
	{
		2,5,4
	};
	private int[] innerIndicBase5 = new int[] 
	{
		4,5,7
	};
	private int[] innerIndicBase6 = new int[] 
	{
		5,6,7
	};

	/// <summary>
	/// The left band joins outer-left vertices 8, 11, 12, 15 to inner-left vertices 0, 3, 4, 7.
	/// </summary>
	private int[] outerIndicBaseL1 = new int[] 
	{
		8, 0,11
	};

	private int[] outerIndicBaseL2 = new int[] 
	{
		0, 3,11
	};
	private int[] outerIndicBaseL3 = new int[] 
	{
		11,3,12
	};
	private int[] outerIndicBaseL4 = new int[] 
	{
		3, 4,12
	};
	private int[] outerIndicBaseL5 = new int[] 
	{
		12,4,15
	};
	private int[] outerIndicBaseL6 = new int[] 
	{
		4, 7,15
	};


	/// <summary>
	/// The right band joins inner-right vertices 1, 2, 5, 6 to outer-right vertices 9, 10, 13, 14.
	/// </summary>
	private int[] outerIndicBaseR1 = new int[] 
	{
		1, 9, 2
	};
	private int[] outerIndicBaseR2 = new int[] 
	{
		2, 9,10
	};
	private int[] outerIndicBaseR3 = new int[] 
	{
		2,10, 5
	};
	private int[] outerIndicBaseR4 = new int[] 
	{
		5,10,13
	};
	private int[] outerIndicBaseR5 = new int[] 
	{
		5,13, 6
	};
	private int[] outerIndicBaseR6 = new int[] 
	{
		6,13,14
	};
}
