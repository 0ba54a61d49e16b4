/*
 * Builds server API requests on top of ServerAccess, with fixed timeout, reboot wait and base
 * endpoint. Every overload chains down to the first constructor, which passes the constant flags
 * true and false to the base and then sets timeOut, rebootWaitTime and serverPath from
 * APP_DEFINE.ACCESS. The other overloads add isShowNotice, isHoldNotice or rebootOnError. Those
 * fields are assigned after the chained constructors have run, so their values override whatever
 * the base constructor set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ApiAccess : ServerAccess {
	// コンストラクタ必ず必要なサーバファイル名のみ渡すコンストラクタ
    public ApiAccess(string path, IDictionary<object,object> parameters, System.Action<ServerAccess,AppData>  successAction, System.Action<Access> quitAction, System.Action<ServerAccess,AppData> errorAction
    ) : base(path, parameters, successAction, quitAction, errorAction, true, false){

        //オリジナル側で、タイムアウトの時間を設定可能!!
        timeOut = APP_DEFINE.ACCESS.TIME_OUT_API;

        //リブート用待ち時間を設定
        rebootWaitTime = APP_DEFINE.ACCESS.REBOOT_WAIT_TIME;

        //情報通信端末のエンドポイントの接続点を指定
        serverPath = APP_DEFINE.ACCESS.PATH_API_BASE;
    }

	// コンストラクタ ***ServerAccess
    public ApiAccess(string path, IDictionary<object,object> parameters, System.Action<ServerAccess,AppData> successAction, bool isShowNotice, bool isHoldNotice, System.Action<Access> quitAction = null, System.Action<ServerAccess,AppData> errorAction = null
    ): this(path, parameters, successAction, isShowNotice, quitAction, errorAction){

        // Reached only after the chain through the isShowNotice overload, so isShowNotice is
        // already set here; this overload adds only isHoldNotice.
        this.isHoldNotice = isHoldNotice;
    }


	// コンストラクタ ***ServerAccess
    public ApiAccess(string path, IDictionary<object,object> parameters, System.Action<ServerAccess,AppData>  successAction, bool isShowNotice, System.Action<Access> quitAction = null, System.Action<ServerAccess,AppData> errorAction = null
    ): this(path, parameters, successAction, quitAction, errorAction){

        this.isShowNotice = isShowNotice;
    }

	// コンストラクタ ***ServerAccess
	public ApiAccess(string path, IDictionary<object,object> parameters, System.Action<ServerAccess,AppData> successAction
    ) : this(path, parameters, successAction, null, null){
    }

	// コンストラクタ ***ServerAccess rebootOnError
	public ApiAccess(string path, IDictionary<object,object> parameters, System.Action<ServerAccess, AppData> successAction, System.Action<Access> quitAction, bool rebootOnError
	) : this(path, parameters, successAction, quitAction, null){
		// Set after the primary constructor has finished, so it overrides the base value;
		// errorAction is passed as null on this path.
		this.rebootOnError = rebootOnError;
	}

	// コンストラクタ
	public ApiAccess(string path, IDictionary<object,object> parameters, System.Action<ServerAccess, AppData> successAction, System.Action<Access> quitAction
	) : this(path, parameters, successAction, quitAction, null){
	}
}
