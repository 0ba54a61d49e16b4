/*
 * Carries one level-up animation: a character profile id plus the from and to levels, each split
 * into a digit array of one or two elements as built by AvatarLvUp.
 */
using JetBrains.Annotations;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class AvatarLvData
    {
        private readonly int _charaProfileId;
        private readonly int[] _lvFromNumbers;
        private readonly int[] _lvToNumbers;

        public AvatarLvData(int charaProfileId, [NotNull] int[] lvFromNumbers, [NotNull] int[] lvToNumbers)
        {
            _charaProfileId = charaProfileId;
            _lvFromNumbers = lvFromNumbers;
            _lvToNumbers = lvToNumbers;
        }

        public int CharaProfileId => _charaProfileId;
        [NotNull]public int[] LvFromNumbers => _lvFromNumbers;
        [NotNull]public int[] LvToNumbers => _lvToNumbers;
    }
}
