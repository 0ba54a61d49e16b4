using UnityEngine;

/// <summary>
/// Unity の Renderer（アバターなど）を NGUI ウィジェットの描画順に並べるためのウィジェット.
/// depth を変えると前後が入れ替わる.
/// </summary>
public class UIUnityRenderer : UIWidget
{
}
