/*
 * Static helpers for reparenting a Transform while keeping its local values, tinting UIWidgets on
 * direct children, and rounding to a given number of decimals.
 */
using System;

using UnityEngine;

public static class OtoTools{

public static void SetParent(Transform parent, Transform child, bool setRotate = false)
{
    if (child == null) return;
    Vector3 _setScale = child.localScale;
    Vector3 _prePole = child.localPosition;
    Vector3 _setEulerAngle = child.localEulerAngles;

    // Changing the parent alters the local values, so the saved local position and scale are
    // assigned again. Rotation is restored only when setRotate is true.
    child.parent = parent;
    child.localPosition = _prePole;
    child.localScale = _setScale;
    if(setRotate)child.localEulerAngles = _setEulerAngle;
}

public static void SetChildWidgetColor(Transform parent, Color color){
    // Only direct children are visited, and children without a UIWidget are skipped.
    foreach(Transform child in parent){
        UIWidget w = child.GetComponent<UIWidget>();
        if(w != null){
            w.color = color;
        }
    }
}

/// <summary>
/// 指定した小数点以下を四捨五入する
/// </summary>
/// <param name="dValue">四捨五入する値</param>
/// <param name="iDigits">何桁に丸めるか</param>
/// <returns>四捨五入した値</returns>
public static double ToHalfAdjust(double dValue, int iDigits){
    double dCoef = System.Math.Pow(10, iDigits);

    // This rounds half away from zero. For example, 1.2345 to 3 digits gives floor(1234.5 + 0.5) /
    // 1000 = 1.235, and -1.2345 gives ceiling(-1235) / 1000 = -1.235.
    return  dValue > 0 ?
        System.Math.Floor((dValue * dCoef) + 0.5) / dCoef :
        System.Math.Ceiling((dValue * dCoef) - 0.5) / dCoef;
}

}
