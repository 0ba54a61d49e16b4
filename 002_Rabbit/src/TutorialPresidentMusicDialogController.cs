/*
 * Reuses the tutorial president dialog unchanged, loading it from a separate music prefab path.
 */
using UnityEngine;

/// <summary>
/// チュートリアル用 楽曲開始コメント表示ダイアログ
/// </summary>
public class TutorialPresidentMusicDialogController : TutorialPresidentDialogController
{
    public override string Path { get { return "Prefabs/Dialog/Tutorial/TutorialPresidentDialog_Music"; } }
}
