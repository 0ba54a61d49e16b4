namespace NCMB {
	/**
	 * @brief データ取得コールバック定義
	 */
	public delegate void NCMBGetCallback<T>(T obj, NCMBException error);
}
