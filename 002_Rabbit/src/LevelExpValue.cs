/// <summary>
/// Value type holding a level, two experience values and a max-level flag.
/// </summary>
public struct LevelExpValue {
    public int level;
    public int preExpValue;
    public int nextExpValue;
    public bool isMaxLevel;
}
