using System;

/// <summary>
/// long型の拡張クラス
/// </summary>
public static class LongExtension
{
  /// <summary> バイト→キロバイト変換 </summary>
  public static long ByteToKB(this long lbyte)
  {
    // Rounds half to even, the same as the int version. For example, 1536 gives 2.
    return (long)Math.Round((double)lbyte / 1024.0f);
  }

  /// <summary> バイト→キロバイト変換 </summary>
  public static float ByteToKB(this long lbyte, int digits)
  {
    return (float)Math.Round((double)lbyte / 1024.0f, digits);
  }

  /// <summary> バイト→メガバイト変換 </summary>
  public static long ByteToMB(this long lbyte)
  {
    return (long)Math.Round((double)lbyte / 1048576.0f);
  }

  /// <summary> バイト→メガバイト変換 </summary>
  public static float ByteToMB(this long lbyte, int digits)
  {
    return (float)Math.Round((double)lbyte / 1048576.0f, digits);
  }

  /// <summary> バイト→ギガバイト変換 </summary>
  public static long ByteToGB(this long lbyte)
  {
    return (long)Math.Round((double)lbyte / 1073741824.0f);
  }

  /// <summary> バイト→ギガバイト変換 </summary>
  public static float ByteToGB(this long lbyte, int digits)
  {
    return (float)Math.Round((double)lbyte / 1073741824.0f, digits);
  }

  /// <summary> キロバイト→バイト変換 </summary>
  public static long KbToByte(this long kb)
  {
    // Uses unchecked long arithmetic. It wraps only for very large inputs.
    return kb * 1024;
  }

  /// <summary> メガバイト→バイト変換 </summary>
  public static long MbToByte(this long mb)
  {
    return mb * 1024 * 1024;
  }

  /// <summary> ギガバイト→バイト変換 </summary>
  public static long GbToByte(this long gb)
  {
    return gb * 1024 * 1024 * 1024;
  }
}
