namespace NCMB {
	/**
	 * @brief　検索件数取得コールバック定義
	 */
	public delegate void NCMBCountCallback (int count, NCMBException error);
}
