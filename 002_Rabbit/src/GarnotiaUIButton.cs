/*
 * Gates pressing on the attached collider: a press is forwarded, or reported possible, only while
 * that collider is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
[RequireComponent(typeof(Collider))]
public class OtoUIButton : MonoBehaviour {
    protected Collider _collider = null;

    public void Awake() {
        _collider = GetComponent<Collider>();
    }

    public bool CanBePressedAt(Vector2 screenCoord) {
        Camera camera = GarnotiaCameraUtil.Main;
        return CanBePressedAt(screenCoord, camera);
    }

    public bool CanBePressedAt(Vector2 screenCoord, Camera camera) {
        return _collider.enabled && _collider.CollidesAt(screenCoord, camera);
    }

    public void Press(bool isPressed) {
        if (_collider.enabled) {
            // SendMessage calls OnPress on every script of this object that defines it.
            SendMessage ("OnPress", isPressed);
        }
    }
}
