using UnityEngine;

/// <summary>
/// チュートリアル用フレンド選択パネルのコントローラー.
/// </summary>
public class TutorialLiveFriendSelectPanelController : LiveFriendSelectPanelController
{
}
