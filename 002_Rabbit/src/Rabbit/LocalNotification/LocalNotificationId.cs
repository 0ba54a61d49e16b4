namespace Rabbit.LocalNotification
{
    /// <summary>
    /// 0 means no notification. Ids are fixed numbers.
    /// </summary>
    public enum LocalNotificationId
    {
        //! 無し
        None = 0,

        //! プリンゲリラ
        PrinGuerrilla = 1,

        //! イベントゲリラ
        EventGuerrilla = 2,

        //! ライフ最大
        LifeMax = 3,

        //! 声援最大　
        YellMax = 4,

        //! もふもふ未訪問
        MofuVisit = 5,

        //! もふもふホコリ最大
        MofuDust = 6
    }
}
