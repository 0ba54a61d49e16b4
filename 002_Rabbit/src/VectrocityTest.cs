/*
 * Draws a Vectrosity line from this object's position through points placed by left mouse clicks,
 * up to segmentCounts clicks. Points not yet placed copy the last placed one, so the line stops
 * there.
 */
using UnityEngine;
using Vectrosity;

public class VectrocityTest : MonoBehaviour {

	private VectorLine _vectorLine;

	public Material lineMaterial;
	public Vector3[] curvePositions;
	public float[] curveWidth;

	private int pathIndex;
	public Color linecolor = new Color();

	public int segmentCounts = 10;

	void Start()
	{

		curvePositions = new Vector3[segmentCounts + 1];
		curvePositions[0] = transform.position;
		// There is one width per segment: segmentCounts + 1 points make segmentCounts segments.
		// Points from 1 onward stay at the zero vector until the first click.
		curveWidth = new float[segmentCounts];
		_vectorLine = new VectorLine("testLineaa",curvePositions,lineMaterial,15.0f,LineType.Continuous);
		
		_vectorLine.joins = Joins.Weld;
		_vectorLine.textureScale = (float)1;
		_vectorLine.lineWidth = 15f;
		for (int i = 0; i < curveWidth.Length; i++)
		{
			curveWidth[i] = _vectorLine.lineWidth;
		}
		_vectorLine.smoothWidth = true;

		if (lineMaterial != null)
		{
			_vectorLine.material = lineMaterial;
		}
		pathIndex = 1;
	}

	void Update()
	{
        // マウスクリック地点をカーブの要素に追加
        if (Input.GetMouseButtonDown(0) && pathIndex < curvePositions.Length)
        {
			Vector3 mousePos = Input.mousePosition;
			// Places the point 10 units in front of the main camera, then offsets it by this
			// object's position.
			mousePos.z = 10;

			Vector3 targetPos = Camera.main.ScreenToWorldPoint(mousePos);

			targetPos += transform.position;
			curvePositions[pathIndex] = targetPos;
			pathIndex++;
			for (int i = pathIndex; i < curvePositions.Length; i++)
			{
				// After the first click (pathIndex 2), points 2 to 10 all take point 1's value.
				curvePositions[i] = curvePositions[pathIndex - 1];
			}
		}
		//カーブの要素が更新される場所
		_vectorLine.SetWidths(curveWidth);

        _vectorLine.Draw();
	}
}
