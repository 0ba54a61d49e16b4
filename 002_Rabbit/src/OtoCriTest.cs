/*
 * Plays one cue through an assigned CriAtomSource and toggles it with mouse clicks. Start
 * registers ACB info under fixed names and registers the ACF. It then loads the cue sheet from
 * StreamingAssets/cri_acb using the cueSheet field and plays cueName. Update logs the position
 * while playing. On each click it either stops and remembers the millisecond position, or restarts
 * from it.
 */
using UnityEngine;

/// <summary>
/// サウンドのロードのカスタマイズ可能なサンプルスクリプトです。
/// </summary>
public class OtoCriTest : MonoBehaviour
{
    public string cueSheet = "OtoGame001.acb";
    public string cueName = "music001";
    public CriAtomSource atomSource;
    private bool isPlayStarted;
    private long now;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        CriAtomAcfInfo.AcbInfo acb = null;

        acb = new CriAtomAcfInfo.AcbInfo("OtoGame001", 2, string.Empty, "OtoGame001.acb",
            "OtoGame001.awb",
            "b3633e99-90b6-4fd3-a1d5-b97bfc0d1ebb");
        // The ACB info always uses the fixed OtoGame001 and music001 names, independent of the
        // cueSheet and cueName fields.
        CriAtomAcfInfo.acfInfo.acbInfoList.Add(acb);
        acb.cueInfoList.Add(0, new CriAtomAcfInfo.CueInfo("music001", 0, string.Empty));
        string tempAcfPath = APP_DEFINE.FILE.GetTempPathCriAcf();

        CriAtomEx.RegisterAcf(null, tempAcfPath);

        CriAtom.AddCueSheet(cueSheet,
            Application.streamingAssetsPath + "/cri_acb/" + cueSheet, string.Empty, null);

        // CueSheetを設定
        atomSource.cueName = cueName;

        // 準備が整ったので再生
        atomSource.Play();
        isPlayStarted = true;
    }

    void Update()
    {
        if (isPlayStarted)
        {
            if (atomSource.status == CriAtomSource.Status.Playing)
            {
                now = atomSource.time;
                Debug.Log("now:" + now);
            }
            if (Input.GetMouseButtonDown(0))
            {
                if (atomSource.status == CriAtomSource.Status.Playing
                    )
                {
                    now = atomSource.time;
                    atomSource.Stop();
                }
                else
                {
                    // Restarting at the saved time resumes where the last click stopped it.
                    atomSource.startTime = (int)now;
                    atomSource.Play();
                }
            }
        }
    }
}
