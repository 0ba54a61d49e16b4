/*
 * Creates empty GameObjects or prefab clones under an optional parent. Create resets the local
 * pose to origin, zero rotation and unit scale. Instantiate reproduces the prefab's local pose and
 * RectTransform layout, plus an offset, and pushes the parent's layer through the whole clone. A
 * parent on layer 0 leaves layers as they are.
 */
using UnityEngine;

namespace Syrobex
{
    public class ObjectManager
    {
        public static T Create<T>(string name, Transform parent = null)
        {
            GameObject obj = new GameObject(name, new System.Type[] { typeof(T) });
            // fixed position
            obj.transform.SetParent(parent);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            // A new GameObject starts on layer 0, so only a nonzero parent layer needs copying.
            if (parent != null && parent.gameObject.layer != 0)
            {
                obj.layer = parent.gameObject.layer;
            }

            return obj.GetComponent<T>();
        }

        public static GameObject Create(string name, Transform parent = null)
        {
            GameObject obj = new GameObject(name);
            // fixed position
            obj.transform.SetParent(parent);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            if (parent != null && parent.gameObject.layer != 0)
            {
                obj.layer = parent.gameObject.layer;
            }

            return obj;
        }


        public static GameObject Instantiate(GameObject prefab)
        {
            return Instantiate(prefab, Vector3.zero, null);
        }

        public static GameObject Instantiate(GameObject prefab, Vector3 localPosOffset)
        {
            return Instantiate(prefab, localPosOffset, null);
        }

        public static GameObject Instantiate(GameObject prefab, Transform parent)
        {
            return Instantiate(prefab, Vector3.zero, parent);
        }

        public static GameObject Instantiate(GameObject prefab, Vector3 localPosOffset, Transform parent)
        {
            if (prefab == null) return null;

            GameObject obj = null;
            if (obj == null)
            {
                obj = GameObject.Instantiate(prefab) as GameObject;
                // Replaces the name Unity gives clones, so the copy carries exactly the prefab's
                // name.
                obj.name = prefab.name;
            }
            //object form prefab
            // fixed position
            obj.transform.SetParent(parent);
            // Local values are written after parenting, so they are relative to the new parent.
            // For example, a prefab at local (1, 0, 0) with offset (0, 2, 0) lands at (1, 2, 0).
            obj.transform.localPosition = prefab.transform.localPosition + localPosOffset;
            obj.transform.localEulerAngles = prefab.transform.localEulerAngles;
            obj.transform.localScale = prefab.transform.localScale;

            RectTransform rtr = prefab.transform as RectTransform;
            if (null != rtr)
            {
                RectTransform rt = obj.transform as RectTransform;
                if (null != rt)
                {
                    //rect transform.
                    Vector2 anchoredOffset = new Vector2(localPosOffset.x, localPosOffset.y);
                    // For UI objects, anchoredPosition is the prefab's value plus only the
                    // offset's x and y. The offset's z affects only localPosition.
                    rt.anchoredPosition = rtr.anchoredPosition + anchoredOffset;
                    rt.anchorMin = rtr.anchorMin;
                    rt.anchorMax = rtr.anchorMax;
                    rt.pivot = rtr.pivot;
                }
            }

            if (parent != null && parent.gameObject.layer != 0)
            {
                // SetLayer applies the layer to the clone and every descendant, whereas Create
                // sets it on the object alone.
                obj.SetLayer(parent.gameObject.layer);
            }

            return obj;
        }

       
    }
}
