/*
 * Lays out the active children of rootGrid in a grid of fixed-size cells, left to right and then
 * downwards, whenever the reposition flag is raised. ExecuteInEditMode makes the flag work in the
 * editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpeedGrid : ContentsBehaviour {
    public int columnLimit = 0;
    public Transform rootGrid;
    public float cellWidth = 100;
    public float cellHeight = 100;
    public bool reposition = false;

    public void Update () {
        if (reposition) {
            RepositionNow();
            // The flag is cleared after the layout, so each request repositions once.
            this.reposition = false;
        }
    }

    public void RepositionNow () {
        // Without an assigned root, this object's own children are laid out.
        if (null == rootGrid) rootGrid = this.transform;
        int col = 0;
        int row = 0;
        foreach (Transform child in rootGrid) {
            // Inactive children take no cell, so later ones close the gap.
            if (!child.gameObject.activeInHierarchy) continue;
            float x = cellWidth * col;
            float y = -cellHeight * row;
            child.localPosition = new Vector3(x, y, child.localPosition.z);
            col++;
            // A columnLimit of 0 or less keeps every child in one row; with a limit of 3 the fifth
            // active child lands at (100, -100).
            if (columnLimit > 0 && col >= columnLimit) {
                col = 0;
                row++;
            }
        }
    }
}
