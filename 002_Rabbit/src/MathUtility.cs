using UnityEngine;

public static class MathUtility
{
    /// <summary>
    /// 整数値を百分率で加算、減算
    /// </summary>
    /// <param name="value"></param>
    /// <param name="ration">百分率値</param>
    /// <param name="digit">default=100</param>
    /// <returns></returns>
    public static int CalcRation(int value, int ration, int digit = 100)
    {
        // Rounds to the nearest integer; for example 150 with ration 15 gives 22.5, which rounds
        // to 22, since Unity rounds halves to even.
        return Mathf.RoundToInt((float)value * ((float)ration / (float)digit));
    }

    /// <summary>
    /// 整数値に百分率側を加算する
    /// </summary>
    /// <param name="value"></param>
    /// <param name="ration">百分率値</param>
    /// <param name="digit">default=100</param>
    /// <returns></returns>
    public static int SumRation(int value, int ration, int digit = 100)
    {
        // Negative ration subtracts: 200 with -10 gives 180.
        return value + CalcRation(value, ration, digit);
    }

}
