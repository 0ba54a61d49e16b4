namespace NCMB {
	/**
	 * @brief トークン取得コールバック定義
	 */
	public delegate void NCMBGetTokenCallback (string token, NCMBException error);
}
