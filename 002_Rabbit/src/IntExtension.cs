using System;

/// <summary>
/// int型の拡張クラス
/// </summary>
public static class IntExtension
{
  /// <summary> バイト→キロバイト変換 </summary>
  public static int ByteToKB(this int ibyte)
  {
    // Math.Round uses round-half-to-even. For example, 1536 bytes gives 2, and 2560 bytes also
    // gives 2.
    return (int)Math.Round((double)ibyte / 1024.0f);
  }

  /// <summary> バイト→キロバイト変換 </summary>
  public static float ByteToKB(this int ibyte,int digits)
  {
    return (float)Math.Round((double)ibyte / 1024.0f, digits);
  }

  /// <summary> バイト→メガバイト変換 </summary>
  public static int ByteToMB(this int ibyte)
  {
    return (int)Math.Round((double)ibyte / 1048576.0f);
  }

  /// <summary> バイト→メガバイト変換 </summary>
  public static float ByteToMB(this int ibyte,int digits)
  {
    return (float)Math.Round((double)ibyte / 1048576.0f, digits);
  }

  /// <summary> バイト→ギガバイト変換 </summary>
  public static int ByteToGB(this int ibyte)
  {
    return (int)Math.Round((double)ibyte / 1073741824.0f);
  }

  /// <summary> バイト→ギガバイト変換 </summary>
  public static float ByteToGB(this int ibyte,int digits)
  {
    return (float)Math.Round((double)ibyte / 1073741824.0f, digits);
  }

  /// <summary> キロバイト→バイト変換 </summary>
  public static int KbToByte(this int kb)
  {
    // Uses unchecked int arithmetic. Values above about 2 GB in bytes wrap around.
    return kb * 1024;
  }

  /// <summary> メガバイト→バイト変換 </summary>
  public static int MbToByte(this int mb)
  {
    return mb * 1024 * 1024;
  }

  /// <summary> ギガバイト→バイト変換 </summary>
  public static int GbToByte(this int gb)
  {
    // Any gb of 2 or more exceeds int range and wraps.
    return gb * 1024 * 1024 * 1024;
  }

  /// <summary>
  /// int型からenum型への変換
  /// </summary>
  public static T ToEnum<T>(this int num) where T : struct
  {
    // Values that are not defined members of T are returned without error.
    return (T)Enum.ToObject(typeof(T), num);
  }

  /// <summary>
  /// int型からbool型への変換
  /// </summary>
  public static bool ToBool(this int num)
  {
    // Any non-zero value, including negatives, is true.
    if (num == 0)
    {
      return false;
    }
    return true;
  }
}
