//================================================================================
/*!
    @brief APIリトライ時専用のマスターデータ.
*/
//================================================================================
public class MstApiErrorControllerData
{
    public MstApiErrorControllerData(AppData appData)
    {
        this.appData = appData;
        apiNameHash = (string)appData["api_name"];
        // Only this constructor sets timeOutType and apiNameHash. A subclass that later replaces
        // appData through its protected setter does not refresh them, because they are copied from
        // the row just once.
        timeOutType = UtilComponent.ConvertEnumVaule<APP_DEFINE.ACCESS.API_TIME_OUT_TYPE>((int)appData["time_out_type"]);
    }

    //! マスターデータ。.
    public AppData appData
    {
        get;
        protected set;
    }

    //! API名.
    public string apiNameHash
    {
        get; private set;
    }

    //! timeOyuTypeを取得します.
    public APP_DEFINE.ACCESS.API_TIME_OUT_TYPE timeOutType
    {
        get;
        protected set;
    }
}
