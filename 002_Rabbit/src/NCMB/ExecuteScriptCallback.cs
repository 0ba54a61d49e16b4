namespace NCMB {
	/**
	 * @brief スクリプト実行処理結果取得コールバック定義
	 */
	public delegate void NCMBExecuteScriptCallback(byte[] data, NCMBException error);
}
