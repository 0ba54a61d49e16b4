/*
 * Extension methods that set or offset one component of a Transform's world or local position,
 * scale or Euler angles, or of a RectTransform's anchoredPosition. Further helpers find an
 * ancestor component, destroy children and build a hierarchy path. Position and scale setters
 * write through the shared static scratch vectors temp and temp2D: each call reads the current
 * values, fills the vector with Set and assigns it once. The rotation helpers use a local copy
 * instead.
 */
using UnityEngine;

public static class TransformExtension
{
    /// <summary>
    /// 親からコンポーネントを見つける
    /// </summary>
    /// <param name="self"></param>
    /// <returns></returns>
    public static T FindParentComponent<T>(this Transform self) where T : Component
    {
        // Starts at the parent, so a component on self itself is never returned. The nearest
        // ancestor with T wins, and null means none exists up to the root.
        for (var parent = self.parent; parent != null; parent = parent.parent)
        {
            var component = parent.GetComponent<T>();

            if (component != null)
            {
                return component;
            }
        }

        return null;
    }


    /// <summary>
    /// Shared scratch vector for every Vector3 setter. Vector3 is a value type, so assigning it
    /// copies it and later reuse cannot change a transform already written. As unsynchronized
    /// static state, it is only consistent for calls on one thread, which the main-thread Transform
    /// API already implies.
    /// </summary>
    private static Vector3 temp = Vector3.zero;

    /// <summary>
    /// Omitted arguments are 0, so SetPosition() moves to the world origin and SetPosition(5) gives
    /// (5, 0, 0).
    /// </summary>
    public static void SetPosition(this Transform in_transform, float in_x = 0f, float in_y = 0f, float in_z = 0f)
    {
        temp.Set(in_x, in_y, in_z);
        in_transform.position = temp;
    }

    public static void SetPositionX(this Transform in_transform, float in_x)
    {
        // Reads the current world y and z before writing. Example: at (1, 2, 3), SetPositionX(7)
        // writes (7, 2, 3).
        temp.Set(in_x, in_transform.position.y, in_transform.position.z);
        in_transform.position = temp;
    }

    public static void SetPositionY(this Transform in_transform, float in_y)
    {
        temp.Set(in_transform.position.x, in_y, in_transform.position.z);
        in_transform.position = temp;
    }


    public static void SetPositionZ(this Transform in_transform, float in_z)
    {
        temp.Set(in_transform.position.x, in_transform.position.y, in_z);
        in_transform.position = temp;
    }

    /// <summary>
    /// Unlike the single-axis setters, omitted arguments become 0 instead of keeping current
    /// values, so SetLocalPosition(4) gives (4, 0, 0) in parent space.
    /// </summary>
    public static void SetLocalPosition(this Transform in_transform, float in_x = 0f, float in_y = 0f, float in_z = 0f)
    {
        temp.Set(in_x, in_y, in_z);
        in_transform.localPosition = temp;
    }


    public static void SetLocalPositionX(this Transform in_transform, float in_x)
    {
        temp.Set(in_x, in_transform.localPosition.y, in_transform.localPosition.z);
        in_transform.localPosition = temp;
    }

    public static void SetLocalPositionY(this Transform in_transform, float in_y)
    {
        temp.Set(in_transform.localPosition.x, in_y, in_transform.localPosition.z);
        in_transform.localPosition = temp;
    }

    public static void SetLocalPositionZ(this Transform in_transform, float in_z)
    {
        temp.Set(in_transform.localPosition.x, in_transform.localPosition.y, in_z);
        in_transform.localPosition = temp;
    }



    public static void AddLocalPositionX(this Transform in_transform, float in_x)
    {
        // Offsets are in parent space. Example: at local (1, 2, 3), AddLocalPositionX(0.5f) writes
        // (1.5, 2, 3).
        temp.Set(in_transform.localPosition.x + in_x, in_transform.localPosition.y, in_transform.localPosition.z);
        in_transform.localPosition = temp;
    }

    public static void AddLocalPositionY(this Transform in_transform, float in_y)
    {
        temp.Set(in_transform.localPosition.x, in_transform.localPosition.y + in_y, in_transform.localPosition.z);
        in_transform.localPosition = temp;
    }

    public static void AddLocalPositionZ(this Transform in_transform, float in_z)
    {
        temp.Set(in_transform.localPosition.x, in_transform.localPosition.y, in_transform.localPosition.z + in_z);
        in_transform.localPosition = temp;
    }



    /// <summary>
    /// Separate scratch vector for the RectTransform helpers, since anchoredPosition is a Vector2.
    /// The same single-thread rule as temp applies.
    /// </summary>
    private static Vector2 temp2D = Vector2.zero;

    /// <summary>
    /// anchoredPosition places the pivot relative to the anchors, so these helpers move a UI
    /// element without changing its anchors or size.
    /// </summary>
    public static void SetAnchorPosition(this RectTransform in_transform, float in_x = 0f, float in_y = 0f)
    {
        temp2D.Set(in_x, in_y);
        in_transform.anchoredPosition = temp2D;
    }

    public static void SetAnchorPositionX(this RectTransform in_transform, float in_x)
    {
        temp2D.Set(in_x, in_transform.anchoredPosition.y);
        in_transform.anchoredPosition = temp2D;
    }

    public static void SetAnchorPositionY(this RectTransform in_transform, float in_y)
    {
        temp2D.Set(in_transform.anchoredPosition.x, in_y);
        in_transform.anchoredPosition = temp2D;
    }

    public static void AddAnchorPositionX(this RectTransform in_transform, float in_x)
    {
        temp2D.Set(in_transform.anchoredPosition.x + in_x, in_transform.anchoredPosition.y);
        in_transform.anchoredPosition = temp2D;
    }

    public static void AddAnchorPositionY(this RectTransform in_transform, float in_y)
    {
        temp2D.Set(in_transform.anchoredPosition.x, in_transform.anchoredPosition.y + in_y);
        in_transform.anchoredPosition = temp2D;
    }

    /// <summary>
    /// Example: at anchoredPosition (10, 20), AddAnchorPosition(5, -5) writes (15, 15).
    /// </summary>
    public static void AddAnchorPosition(this RectTransform in_transform, float in_x, float in_y)
    {
        temp2D.Set(in_transform.anchoredPosition.x + in_x, in_transform.anchoredPosition.y + in_y);
        in_transform.anchoredPosition = temp2D;
    }



    /// <summary>
    /// Omitted axes get scale 0, not 1. SetLocalScale(2) gives (2, 0, 0), which flattens the object
    /// on y and z.
    /// </summary>
    public static void SetLocalScale(this Transform in_transform, float in_x = 0f, float in_y = 0f, float in_z = 0f)
    {
        temp.Set(in_x, in_y, in_z);
        in_transform.localScale = temp;
    }

    public static void SetLocalScaleX(this Transform in_transform, float in_x)
    {
        temp.Set(in_x, in_transform.localScale.y, in_transform.localScale.z);
        in_transform.localScale = temp;
    }

    public static void SetLocalScaleY(this Transform in_transform, float in_y)
    {
        temp.Set(in_transform.localScale.x, in_y, in_transform.localScale.z);
        in_transform.localScale = temp;
    }

    public static void SetLocalScaleZ(this Transform in_transform, float in_z)
    {
        temp.Set(in_transform.localScale.x, in_transform.localScale.y, in_z);
        in_transform.localScale = temp;
    }


    /// <summary>
    /// ワールドの回転Xのセット
    /// </summary>
    /// <param name="self"></param>
    /// <param name="x"></param>
    public static void SetEulerAnglesX(this Transform self, float x)
    {
        // The untouched axes are read back from the current rotation as angles in 0..360, not
        // necessarily the values last assigned.
        Vector3 angles = self.eulerAngles;
        angles.x = x;
        self.eulerAngles = angles;
    }

    /// <summary>
    /// ワールドの回転Yのセット
    /// </summary>
    /// <param name="self"></param>
    /// <param name="y"></param>
    public static void SetEulerAnglesY(this Transform self, float y)
    {
        Vector3 angles = self.eulerAngles;
        angles.y = y;
        self.eulerAngles = angles;
    }

    /// <summary>
    /// ワールドの回転Zのセット
    /// </summary>
    /// <param name="self"></param>
    /// <param name="z"></param>
    public static void SetEulerAnglesZ(this Transform self, float z)
    {
        Vector3 angles = self.eulerAngles;
        angles.z = z;
        self.eulerAngles = angles;
    }

    /// <summary>
    /// ワールドの回転Xに加算する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="x"></param>
    public static void AddEulerAnglesX(this Transform self, float x)
    {
        Vector3 angles = self.eulerAngles;
        // Adds to the read-back angle. For example, at x 350, AddEulerAnglesX(20) writes 370,
        // which the rotation holds as the equivalent 10.
        angles.x += x;
        self.eulerAngles = angles;
    }

    /// <summary>
    /// ワールドの回転Yに加算する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="y"></param>
    public static void AddEulerAnglesY(this Transform self, float y)
    {
        Vector3 angles = self.eulerAngles;
        angles.y += y;
        self.eulerAngles = angles;
    }

    /// <summary>
    /// ワールドの回転Zに加算する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="z"></param>
    public static void AddEulerAnglesZ(this Transform self, float z)
    {
        Vector3 angles = self.eulerAngles;
        angles.z += z;
        self.eulerAngles = angles;
    }



    /// <summary>
    /// ローカルの回転Xのセット
    /// </summary>
    /// <param name="self"></param>
    /// <param name="x"></param>
    public static void SetLocalEulerAnglesX(this Transform self, float x)
    {
        // Same as the world version but relative to the parent through localEulerAngles. The other
        // axes are again read back from the current rotation.
        Vector3 angles = self.localEulerAngles;
        angles.x = x;
        self.localEulerAngles = angles;
    }

    /// <summary>
    /// ローカルの回転Yのセット
    /// </summary>
    /// <param name="self"></param>
    /// <param name="y"></param>
    public static void SetLocalEulerAnglesY(this Transform self, float y)
    {
        Vector3 angles = self.localEulerAngles;
        angles.y = y;
        self.localEulerAngles = angles;
    }

    /// <summary>
    /// ローカルの回転Zのセット
    /// </summary>
    /// <param name="self"></param>
    /// <param name="z"></param>
    public static void SetLocalEulerAnglesZ(this Transform self, float z)
    {
        Vector3 angles = self.localEulerAngles;
        angles.z = z;
        self.localEulerAngles = angles;
    }


    /// <summary>
    /// ローカルの回転Xに加算する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="x"></param>
    public static void AddLocalEulerAnglesX(this Transform self, float x)
    {
        // Adds to the read-back local angle, so results wrap the same way as the world version.
        Vector3 angles = self.localEulerAngles;
        angles.x += x;
        self.localEulerAngles = angles;
    }

    /// <summary>
    /// ローカルの回転Yに加算する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="y"></param>
    public static void AddLocalEulerAnglesY(this Transform self, float y)
    {
        Vector3 angles = self.localEulerAngles;
        angles.y += y;
        self.localEulerAngles = angles;
    }

    /// <summary>
    /// ローカルの回転Zに加算する
    /// </summary>
    /// <param name="self"></param>
    /// <param name="z"></param>
    public static void AddLocalEulerAnglesZ(this Transform self, float z)
    {
        Vector3 angles = self.localEulerAngles;
        angles.z += z;
        self.localEulerAngles = angles;
    }


    public static void DestroyChildObject(this Transform self)
    {
        // Counts down from the last child. Destroy is deferred to the end of the frame, so
        // children stay in place during the loop and all of them are queued.
        for (int i = self.childCount - 1; i >= 0; --i)
        {
            UnityEngine.Object.Destroy(self.GetChild(i).gameObject);
        }
    }

    public static void DestroyImmediateChildObject(this Transform self)
    {
        // DestroyImmediate removes each child at once, so counting down keeps the remaining
        // indices valid. Counting up over A, B, C would destroy A, then C at index 1, and skip B.
        for (int i = self.childCount - 1; i >= 0; --i)
        {
            UnityEngine.Object.DestroyImmediate(self.GetChild(i).gameObject);
        }
    }


    /// <summary>
    /// ルートからの階層を返す
    /// </summary>
    /// <param name="self"></param>
    /// <param name="includeRoot">rootを含めるかどうか</param>
    /// <returns></returns>
    public static string GetPathFromRoot(this Transform self, bool includeRoot = true)
    {
        // Builds the path by recursing to the parent and appending /name. Root/Panel/Button gives
        // Root/Panel/Button, or Panel/Button when includeRoot is false. A root object returns its
        // own name whatever includeRoot is.
        if (self.parent == null)
        {
            return self.name;

        }
        else if (self.parent.parent == null)
        {
            //第二階層の場合のみ 含めるかどうか
            return includeRoot ? self.parent.GetPathFromRoot(includeRoot) + "/" + self.name : self.name;
        }
        else
        {
            // Deeper levels pass includeRoot on unchanged, so the choice takes effect once, at the
            // root's direct child.
            return self.parent.GetPathFromRoot(includeRoot) + "/" + self.name;
        }
    }
}
