/*
 * Singleton, created on first access, that answers the continue prompt. This version always grants
 * the continue, spends one stone when any are held, and reports through the callback.
 */
using UnityEngine;

/// <summary>
/// OtoGame シーンとそれを呼び出すアプリケーション間のインターフェイス.
/// </summary>
public class OtoGameOwner
{
    protected OtoGameOwner()
    {
    }
    protected static OtoGameOwner _instance;

    public static OtoGameOwner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new OtoGameOwner();
            }

            return _instance;
        }
    }

    /// <summary>
    /// コンティニュー確認コールバック.
    /// 演奏フラグは継続状態.
    /// 演奏画面のオブジェクトはコルーチン待機中.
    /// </summary>
    /// <param name="numMelodicianStones">現在所持メロディストーン数.</param>
    /// <param name="done">OK コールバック.</param>
    public virtual void OtoGameContinueCallback(int numMelodicianStones, ContinueCallbackDone done)
    {
        //　エミュレートでは数も考慮せずにコンティニューを実行させます。
        if (numMelodicianStones > 0)
        {
            // A count of zero stays zero, yet the continue still succeeds.
            numMelodicianStones--;
        }

        bool succeeded = true;
        done(succeeded, numMelodicianStones);
    }

    /// <summary>
    /// Receives whether the continue was granted and the stone count after it.
    /// </summary>
    public delegate void ContinueCallbackDone(bool succeeded, int numMelodicianStones);
}
