namespace Rabbit.Data
{
    /// <summary>
    /// ボタン押下イベントハンドラ
    /// </summary>
    public delegate void EventButtonEventHandler(object sender, EventButtonEventArgs e);
}
