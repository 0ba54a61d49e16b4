namespace Rabbit.Helper.Hall.Costume
{
    using UnityEngine;

    /// <summary>
    /// アバタースキルレベルアイコン
    /// </summary>
    public class AvatarSkillLvIcon : MonoBehaviour
    {
        /// <summary>
        /// 解放
        /// </summary>
        [SerializeField]
        private GameObject _unlock;

        /// <summary>
        /// 非解放
        /// </summary>
        [SerializeField]
        private GameObject _lock;

        /// <summary>
        /// 解放レベルラベル
        /// </summary>
        [SerializeField]
        private UILabel _unlockLv;

        /// <summary>
        /// 解放レベル表示フォーマット
        /// </summary>
        [SerializeField]
        private string _unlockLvFormat;

        /// <summary>
        /// スキルレベルアイコンのセット
        /// </summary>
        /// <param name="unlock">解放フラグ</param>
        /// <param name="unlockLv">解放レベル</param>
        public void SetSkillLvData(bool unlock, int unlockLv)
        {
            this.SetUnlock(unlock);
            this.SetUnlockLv(unlockLv);
        }

        /// <summary>
        /// 解放状況のセット
        /// </summary>
        /// <param name="unlock">解放フラグ</param>
        private void SetUnlock(bool unlock)
        {
            // Exactly one of the unlocked and locked visuals is active at any time.
            this._unlock.SetActive(unlock);
            this._lock.SetActive(!unlock);
        }

        /// <summary>
        /// 解放レベルのセット
        /// </summary>
        /// <param name="unlockLv">解放レベル</param>
        private void SetUnlockLv(int unlockLv)
        {
            // The format is set in the inspector, and the level fills placeholder {0}. A format
            // with no placeholder just shows fixed text.
            string unlockLvText = string.Format(this._unlockLvFormat, unlockLv);
            this._unlockLv.text = unlockLvText;
        }
    }
}
