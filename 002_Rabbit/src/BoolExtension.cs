/// <summary>
/// Converts a bool to an int, giving 1 for true and 0 for false.
/// </summary>
public static class BoolExtension
{
  public static int ToInt(this bool self)
  {
    return self ? 1 : 0;
  }
}
