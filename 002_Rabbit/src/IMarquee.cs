/// <summary>
/// Declares one member, Get, which returns a LabelMarquee, and nothing more.
/// </summary>
public interface IMarquee {
    LabelMarquee Get();
}

/// <summary>
/// Internal value type bundling a distance, a scale rate and a Unity Vector3 position.
/// </summary>
internal struct PositionInfo {
    public float distance;
    public float scaleRate;
    public UnityEngine.Vector3 position;
}
