/*
 * Drives a fixed, serialized array of skill level icons: AddAvatarSkillLvData shows the icon at an
 * index and sets its unlock state and level, and Reset sets every icon to locked with level 0 and
 * hides it.
 */
namespace Rabbit.Helper.Hall.Costume
{
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// スキルレベルアイコン群
    /// </summary>
    public class AvatarSkillLvIconList : MonoBehaviour
    {
        /// <summary>
        /// アバタースキルレベルアイコン配列
        /// </summary>
        [SerializeField]
        private AvatarSkillLvIcon[] _avatarSkillLvIcon;

        /// <summary>
        /// アバタースキルレベルデータの追加
        /// </summary>
        /// <param name="index">追加レベルアイコンのインデックス</param>
        /// <param name="unlock">解放フラグ</param>
        /// <param name="unlockLv">解放レベル</param>
        public void AddAvatarSkillLvData(int index, bool unlock, int unlockLv)
        {
            // index must lie within the serialized array; the icon is activated before its data is
            // set.
            this._avatarSkillLvIcon[index].gameObject.SetActive(true);
            this._avatarSkillLvIcon[index].SetSkillLvData(unlock, unlockLv);
        }

        /// <summary>
        /// スキルレベルアイコン群を初期化情報に戻す
        /// </summary>
        public void Reset()
        {
            this._avatarSkillLvIcon.Foreach(e =>
            {
                e.SetSkillLvData(false, 0);
                e.gameObject.SetActive(false);
            });
        }
    }
}
