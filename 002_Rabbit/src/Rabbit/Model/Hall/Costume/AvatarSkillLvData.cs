/*
 * Immutable pair telling whether a skill level is unlocked and the level at which it unlocks;
 * default(AvatarSkillLvData) reads as locked with level 0.
 */
namespace Rabbit.Model.Hall.Costume
{
    public struct AvatarSkillLvData
    {
        /// <summary>
        /// 解除済みかどうか
        /// </summary>
        private readonly bool _unlock;
        /// <summary>
        /// 解除となるLv
        /// </summary>
        private readonly int _unlockLv;

        public AvatarSkillLvData(bool unlock, int unlockLv)
        {
            _unlock = unlock;
            _unlockLv = unlockLv;
        }

        public bool Unlock
        {
            get { return _unlock; }
        }

        public int UnlockLv
        {
            get { return _unlockLv; }
        }
    }
}
