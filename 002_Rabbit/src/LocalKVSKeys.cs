/// <summary>
/// Groups key names for locally stored values as string constants.
/// </summary>
public static class LocalKVSKeys
{
    public const string badgeOffDate = "";
    public const string badgeOnDate = "";
    public const string gameOption = "";
}
