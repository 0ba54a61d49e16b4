using UnityEngine;

namespace SmartBeat{
    /// <summary>
    /// SmartBeatをUnity上で使用するサンプルクラス
    /// 他のクラスとの共存を考慮してシングルトンパターンは実装していません
    /// </summary>
    public class SmartBeatBehaviour : MonoBehaviour {
        private static readonly string APP_KEY = "YOUR_SMARTBEAT_APP_KEY";

        private void Awake()
        {
            //APPキーを設定します
            //引数 APPキー, 計測機能の状態
            SmartBeat.init(APP_KEY, isEnabled());
            init();
        }
        private void init(){
            //ScreenShot機能の有効化
            SmartBeat.enableScreenshot();

            //Log機能の有効化
            SmartBeat.enableLog();

            //LogRedirect機能の有効化
            SmartBeat.enableLogRedirect("Unity: [NOSMART]");
        }

        private bool isEnabled(){
            bool isEnabled = true;
            #if DEBUG
                //デバック時のみ測定を無効化
                isEnabled = false;
            #endif
            return isEnabled;
        }

        /// <summary>
        /// OnApplicationPauseメソッド内にてonPauseメソッドを実行してください。
        /// </summary>
        private void OnApplicationPause(bool pauseStatus){
			SmartBeat.onPause(pauseStatus);
		}
    }
}
