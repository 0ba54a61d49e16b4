using System;

/// <summary>
/// Tests that every bit of flag is set in self; both must be the same enum type, else
/// ArgumentException is thrown.
/// </summary>
public static class EnumExtensions
{
  public static bool HasFlag(this Enum self, Enum flag)
  {
    if (self.GetType() != flag.GetType())
    {
      throw new ArgumentException("flag の型が、現在のインスタンスの型と異なっています。");
    }

    ulong value = Convert.ToUInt64(self);
    ulong check = Convert.ToUInt64(flag);
    return (value & check) == check;
  }
}
