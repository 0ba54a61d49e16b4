/*
 * Wraps an experience response, reading now_exp and get_exp from appData as ints on each access,
 * with no key check.
 */
using UnityEngine;

///<summary>
///経験値のレスポンスData
///</summary>

public class ExpApiData {

    ///<summary>現在の経験値</summary>
    public int now_exp
    {
		get {
			return (int)appData["now_exp"];
		}
    }
    ///<summary>獲得した経験値</summary>
    public int get_exp
    {
		get {
			return (int)appData["get_exp"];
		}
    }

    public ExpApiData(AppData appData) {
        this.appData = appData;
    }

    /// <summary>
    /// Assigned by the constructor. Subclasses may replace it through the protected setter.
    /// </summary>
    public AppData appData { get; protected set; }

}
