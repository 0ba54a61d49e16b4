/*
 * Shows the listed target objects only while this object's world position lies inside its
 * UIPanel's world rectangle, and hides them otherwise. Start finds the panel, waits delaytime,
 * then captures the rectangle once. After that, Update checks the position against it every frame.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 表示されいている画面の中に存在時のみ表示する処理を行うクラス
/// </summary>
public class InActiveByInVisible : MonoBehaviour
{

    [SerializeField] private UIPanel panel;
    [SerializeField] private float delaytime;
    [SerializeField] private GameObject[] targets;
    private Transform trCache;
    private Rect rect;

    private void Awake()
    {
        trCache = transform;
    }
    IEnumerator Start()
    {
        if (panel == null)
        {
            panel = GetComponentInParent<UIPanel>();
            if (panel == null)
            {
                AppDebug.LogError("Not Found UIPanel");
                Destroy(this);
                yield break;
            }
        }

        // Disabling the component keeps Update from testing against the still-empty rect during
        // the wait.
        enabled = false;
        yield return new WaitForSeconds(delaytime);

        var worldConers = panel.worldCorners;
        // Corners 0 and 2 are opposite corners, so their difference gives width and height, and z
        // is dropped. The rect is not refreshed if the panel moves later.
        rect = new Rect(worldConers[0], worldConers[2] - worldConers[0]);
        enabled = true;
    }

    void Update()
    {
        var isInside = rect.Contains(trCache.position);
        foreach (var target in targets)
        {
            target.SetActive(isInside);
        }
    }

}
