namespace NCMB {
	/**
	 * @brief ファイル取得コールバック定義
	 */
	public delegate void NCMBGetFileCallback(byte[] data, NCMBException error);
}
