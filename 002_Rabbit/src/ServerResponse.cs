/// <summary>
/// Reads the "common" block of a decoded API reply into a status, code, message and retry and
/// reboot flags. The parameterless constructor sets failure defaults: status and code -1, retry and
/// reboot true, and an empty message. The AppData constructor overrides them field by field and
/// returns early when data, common or common.status is missing, so Success stays false in those
/// cases. ServerAccess later changes IsRetry and IsReboot through their public setters.
/// </summary>
public class ServerResponse
{
    public ServerResponse()
    {
        Success = false;
        HasStatus = false;
        IsRetry = true;
        Message = string.Empty;
        Status = -1;
        Code = -1;
        IsReboot = true;
    }

    public ServerResponse(AppData data) : this()
    {
	    this.data = data;

        // Null data keeps every default, and HasData reports false.
        if (data == null)
        {
            AppDebug.LogError("api result is null", AppDebug.LogType.Async);
            return;
        }

        if (!data.ContainsKey("common"))
        {
            AppDebug.LogError("api result don't have common parameter!", AppDebug.LogType.Async);
            return;
        }

        Common = data["common"];


        if (!Common.ContainsKey("status"))
        {
            AppDebug.LogError("api result don't have common.status parameter!", AppDebug.LogType.Async);

            return;
        }
        
        HasStatus = true;
        Status = (int)data["common"]["status"];

        //BIエラー、アップデートエラー等の再試行が不要なエラーではリトライ手段を与えない
        if (Common.ContainsKey("error_type"))
        {
            // error_type 0 keeps reboot on, and any other value turns it off. For example,
            // error_type 2 gives IsReboot false.
            IsReboot = (int)Common["error_type"] == 0;
        }

        //リトライ可否（再試行して成功する見込みがあるか）
        if (Common.ContainsKey("retry_flg"))
        {
            // retry_flg 1 allows retry, and any other value, such as 0, disables it.
            IsRetry = (int)Common["retry_flg"] == 1;
        }

        if (Common.ContainsKey("message"))
        {
            Message = (string)Common["message"];
        }

        if (Common.ContainsKey("code"))
        {
            // The code arrives as text: empty text keeps -1, "1203" becomes 1203, and non-numeric
            // text makes int.Parse throw, which ServerAccess.IsValid reports as a system error.
            string codeStr = (string)Common["code"];
            if (!string.IsNullOrEmpty(codeStr))
            {
                Code = int.Parse(codeStr);
            }
        }

        // Success is set last, so any early return above leaves it false.
        Success = (Status == (int)APP_DEFINE.ACCESS.SERVER_STATUS.SUCCESS);
    }

	/// <summary>
	/// Kept only so that HasData can report whether a reply was given.
	/// </summary>
	private AppData data;
	
	/// <summary>
	/// Stays null until a reply with a common block is parsed.
	/// </summary>
	public AppData Common { get; private set; }

    /// <summary>
    /// [メンバ] 通信成功時はTrueを呼出
    /// </summary>
    public bool Success { get; private set; }

    /// <summary>
    /// [メンバ] Status情報を保持しているか
    /// </summary>
    public bool HasStatus { get; private set; }

    /// <summary>
    /// [メンバ] Result情報を保持しているか
    /// </summary>
    public bool HasData { get { return data != null;} }

	/// <summary>
    /// [メンバ] リクエスト処理結果の詳細メッセージ
    /// </summary>
    public string Message { get; private set; }

    /// <summary>
    /// [メンバ] リクエスト処理結果のステータスコード
    /// </summary>
    public int Status { get; private set; }

    /// <summary>
    /// [メンバ] リクエスト処理結果の詳細コード
    /// </summary>
    public int Code { get; private set; }

    /// <summary>
    /// [メンバ] リトライの可否を呼出
    /// </summary>
    public bool IsRetry { get; set; }

    /// <summary>
    /// [メンバ] レスポンス状態によってリブートするかの可否を呼出
    /// </summary>
    public bool IsReboot { get; set; }
}
