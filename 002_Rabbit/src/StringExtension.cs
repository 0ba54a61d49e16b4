/*
 * Splits a string and converts each piece to int, double, float or bool through System.Convert;
 * any other struct type throws NotImplementedException. The result is a lazy Select, so
 * conversions and their exceptions happen only when it is enumerated.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public static class StringExtension
{
  // 指定した区切り文字で分割して値を変換する(Linqのselectで使用しているデリゲートに型を合わせて変換しているだけ)
  public static IEnumerable<T> Split<T>(this string self, params char[] separator) where T : struct
  {
    return self.Split(separator).Select(new Func<string, T>(Convert<T>));
  }

  // 指定された型に変換
  private static T Convert<T>(string str)
  {
    if (typeof(T) == typeof(Int32))
    {
      // The cast through object lets the concrete value be returned as the generic T.
      return (T)(object)System.Convert.ToInt32(str);
    }
    if (typeof(T) == typeof(double))
    {
      return (T)(object)System.Convert.ToDouble(str);
    }
    if (typeof(T) == typeof(float))
    {
      return (T)(object)System.Convert.ToSingle(str);
    }
    if (typeof(T) == typeof(bool))
    {
      return (T)(object)System.Convert.ToBoolean(str);
    }
    throw new NotImplementedException();
  }
}
