using UnityEngine;

/// <summary>
/// ライブ楽曲選択パネル.
/// </summary>
public class TutorialLiveSelectPanelController : LiveSelectPanelController
{
}
