/*
 * Holds one user area-mission content record and shows either the cleared or the not-cleared root
 * for it. A flag keeps isProcess true while its animation coroutine runs. Init must be called
 * before SetMissionPicture, which reads the stored record's mission status.
 */
using System.Collections;
using UnityEngine;
using static APP_DEFINE;

/// <summary>
/// エリアミッション情報データビュー
/// </summary>
public class AreaMissionEventContentDataView : BaseDataView
{
    // const & readonly
    private const int SLIDER_MAX_VALUE = 1;
    public string strFormatHP = "{0}/{1}";
    public string strFormatMissHp = "-/{0}";
    public string strFormatClearHP = "[ff216aff]{0}[-]/{1}";

    // public
    public GameObject objNoCrearRoot;
    public GameObject objClearRoot;
    public UISlider hpSlider;
    public UILabel lblHP;
    public ButtonComponent buttonComponent;
    // private
    private float changeValue;
    private AreaMissionEventTopApiData apiData;

    /// <summary>アニメーション状態判定</summary>
    public bool isPlayAnimation { get; private set; }
    /// <summary>コンテンツ情報</summary>
    public UserEventAreaMissionContentData userContentData { get; private set; }
    /// <summary>処理中判定</summary>
    public override bool isProcess
    {
        get
        {
            // Busy whenever the base view, API access or asset bundle loading is busy, or while
            // the animation is running.
            if (base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.isProcess)
            {
                return true;
            }
            // アニメーション再生中
            if (isPlayAnimation)
            {
                return true;
            }
            return false;
        }
    }

    public void Init(UserEventAreaMissionContentData userContentData, AreaMissionEventTopApiData apiData)
    {
        this.userContentData = userContentData;
        this.apiData = apiData;
    }

   /// <summary>
   /// ミッション状態からコンテンツの状態を反映させる
   /// </summary>
    public void SetMissionPicture()
    {
        // NONE, ACTIVE and INTERRUPT all show the not-cleared root, and CLEAR shows the cleared
        // root; any other status leaves both roots as they were.
        switch (userContentData.missionStatus)
        {
            case EVENT.MISSION_STATUS.NONE:
            case EVENT.MISSION_STATUS.ACTIVE:
            case EVENT.MISSION_STATUS.INTERRUPT:
                UtilComponent.SetActive(objClearRoot, false);
                UtilComponent.SetActive(objNoCrearRoot, true);
                break;
            case EVENT.MISSION_STATUS.CLEAR:
                UtilComponent.SetActive(objClearRoot, true);
                UtilComponent.SetActive(objNoCrearRoot, false);
                break;
        }
    }

    /// <summary>
    /// view側にアニメーション開始の指示
    /// </summary>
    public void PlayAnimation()
    {
        // StartCoroutine runs StartAnimation up to its first yield at once, so isPlayAnimation is
        // already true when this returns.
        StartCoroutine(StartAnimation());
    }
    private System.Collections.IEnumerator StartAnimation()
    {
        isPlayAnimation = true;
        yield return null;
        yield return StartCoroutine(StartHpSliderAnim());
        yield return null;
        // Cleared only after the slider coroutine has finished and one more frame has passed.
        isPlayAnimation = false;
    }
    /// <summary>
    /// HPスライダーのアニメーション
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator StartHpSliderAnim()
    {
        yield break;
    }
}
