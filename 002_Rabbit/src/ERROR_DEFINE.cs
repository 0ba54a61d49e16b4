/// <summary>
/// エラー系
/// </summary>
public static class ERROR_DEFINE
{
    public static class CARD
    {
        /// <summary>
        /// 所持していない
        /// </summary>
        public const string NO_CARD = "対象のメンバーを所持していません。";
    }
    /// <summary>
    /// APP_ERROR_BASE is a composite format string with four slots: {0} the message, {1} inside the
    /// parenthesized error-code label, and {2} and {3} each on a line of its own, so string.Format
    /// must be given four arguments.
    /// </summary>
    public static class FW
    {
        /// <summary>
        /// アプリ内エラー
        /// </summary>
        public const string APP_ERROR_BASE = "{0}" + "\n" + "（エラーコード：{1}）" + "\n{2}\n{3}";

        public const string APP_ERROR_REBOOT = "※一度再起動をお試しください。";

        public const string APP_ERROR_RESUME = "※タップでゲーム画面に戻ります。";

        public const string APP_ERROR_ANNOUNCE = "※再起動で改善しない場合は" + "\n" + "お問い合わせをお願いします。";

        public const string APP_ERROR_KVS = "エラーが続く場合、中断情報を削除して下さい";

        public const string APP_ERROR_BTN_KVS_DELETE = "諦める";
        public const string APP_ERROR_BTN_REBOOT     = "アプリ再起動";

        /// <summary>
        /// Holds only the first two slots of APP_ERROR_BASE, so it needs just a message and an
        /// error code.
        /// </summary>
        public const string APP_SERVER_ERROR_BASE = "{0}" + "\n" + "（エラーコード：{1}）";

        public const string APP_ERROR_DOWNLOAD = "ダウンロード中のファイルにエラーが発生しました。";
    }

    public static class KVS
    {
        public const string RESET_CONFIRM_TITLE = "中断情報の削除";
        /// <summary>
        /// The pieces are joined with "\n" when compiled, so the dialog shows three fixed lines.
        /// </summary>
        public const string RESET_CONFIRM_MSG   = "複数端末によるログインや" + "\n"
                                                + "データの保持期限切れ等により" + "\n"
                                                + "中断データが無効となりました。";
        public const string RESET_CONFIRM_BTN   = "確認";
    }

    /// <summary>
    /// Bracketed six-digit hex tags inside these texts are color markup, so the highlighted phrase
    /// stands out from the text around it.
    /// </summary>
    public static class SELLING
    {
        /// <summary>
        /// レア以上が選択済み
        /// </summary>
        public const string INCLUDED_RARE = "[ffffff]選択メンバーに[ff0000]レア以上[ffffff]が含まれています。\nよろしいですか？";

        /// <summary>
        /// 売却可能なメンバーを所持していない
        /// </summary>
        public const string NO_CARD = "売却可能なメンバーを所持していません。";
    }

    /// <summary>
    /// INCLUDED_RARE here repeats the SELLING text, and each copy must be edited separately.
    /// </summary>
    public static class SUCCESSION
    {
        public const string MONEY_IS_MISSING_TITLE = "所持クラン不足";
        /// <summary>
        /// Its single {0} slot takes the cost, so it must pass through string.Format before
        /// display.
        /// </summary>
        public const string MONEY_IS_MISSING       = "所持クランが不足しています。\n闘技場や売却でクランを増やしましょう。\n\n[FFFF00](強化費用 {0}クラン)";

        /// <summary>
        /// レア以上が選択済み
        /// </summary>
        public const string INCLUDED_RARE = "[ffffff]選択メンバーに[ff0000]レア以上[ffffff]が含まれています。\nよろしいですか？";
    }
}
