namespace NCMB {
	/**
	 * @brief 保存処理結果コールバック定義
	 */
	public delegate void NCMBCallback (NCMBException error);
}
