/// <summary>
/// ColorComponent で差し替える色の種類.
/// MAIN はメインカラー、SUB1 はサブカラー(例: シナリオパートの subCol).
/// </summary>
public enum COLOR_TYPE
{
	MAIN,
	SUB1,
}
