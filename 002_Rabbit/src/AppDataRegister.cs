/// <summary>
/// Saves and loads AppData values under string tags in a binary key/value table, through the
/// BLOBRegister base set up on the local database path and the l_kvs table. Store packs the data
/// with MsgPack through MsgPackData.Serialize and a BoxingPacker, and a null value removes the tag
/// instead. Load deserializes the stored bytes back into AppData. The static helpers open a
/// register, run one operation and dispose of it through using, so each call stands alone.
/// </summary>
public class AppDataRegister : BLOBRegister {

    private static readonly string DB_FILE = "resume.db";
    private static readonly string DB_TABLE = "l_kvs";


    public AppDataRegister()
        : base( System.IO.Path.Combine( APP_DEFINE.FILE.TEMP_PATH + APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.DB], APP_DEFINE.FILE.FILE_NAME.DB_LOCAL ), DB_TABLE ) {
    }

    public bool Store(string tag, AppData data) {
        if (data == null) {
            BinRemove(tag);
            return true;
        }

        object obj = MsgPackData.Serialize(data);
        MsgPack.BoxingPacker packer = new MsgPack.BoxingPacker();
        byte[] bin = packer.Pack(obj);

        AppDataDump.DumpData(data, "AppDataRegisterStore: tag[" + tag + "package size[" + bin.Length + "]");

        return BinStore(tag, bin);
    }

    public AppData Load(string tag) {
        try {
            byte[] bin = BinLoad(tag);
            AppData appData = MsgPackData.Deserialize(bin);

            AppDataDump.DumpData(appData, "AppDataRegisterLoad: tag[" + tag + "package size[" + bin.Length + "]");

            return appData;
        } catch (System.Exception e) {
            throw e;
        }
    }

    public static bool SaveAppDataToKVS(string tag, AppData data) {
        bool result;
        using(AppDataRegister register = new AppDataRegister()) {
            result = register.Store(tag, data);
        }
        return result;
    }

    public static AppData LoadAppDataFromKVS(string tag) {
        AppData result;
        using (AppDataRegister register = new AppDataRegister()) {
            result = register.Load(tag);
        }
        return result;
    }

    /// <summary>
    /// Deletion goes through Store's null branch, which calls BinRemove.
    /// </summary>
    public static void DeleateAppDataFromKVS(string tag) {
        SaveAppDataToKVS(tag, null);
    }
}
