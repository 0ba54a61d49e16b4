using System.Collections.Generic;

namespace NCMB {
	/**
	 * @brief クエリ検索処理結果コールバック定義
	 */
	public delegate void NCMBQueryCallback<T> (List<T> objects, NCMBException error);
}
