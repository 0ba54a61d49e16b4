/*
 * Base for components that record a starting state once in Start through Sample, then apply
 * position, scale and color every frame through Reflect. Subclasses define both steps.
 */
using UnityEngine;

public abstract class GarnotiaAnimationReflector : MonoBehaviour {
    protected Vector3 _origPosition;
    protected Vector3 _origScale;

    public Vector3 position = Vector3.zero;
    public Vector2 scale = Vector2.one;
    public Color color = Color.white;

    public abstract void Sample();
    public abstract void Reflect();

    public void Copy(GarnotiaAnimationReflector other) {
        position = other.position;
        scale = other.scale;
        color = other.color;

        // The protected baseline is copied too, so this object reflects against the same original
        // values as the other.
        _origPosition = other._origPosition;
        _origScale = other._origScale;
    }

    protected void Start() {
        Sample();
    }

    protected void Update() {
        Reflect();
    }

    public void Deactivate() {
        gameObject.SetActive(false);
    }
}
