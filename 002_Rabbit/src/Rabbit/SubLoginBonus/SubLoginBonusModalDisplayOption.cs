/*
 * Immutable holder pairing one sub login bonus's data with the action to run when it finishes; the
 * base option is built with an empty string and false.
 */
namespace Rabbit.SubLoginBonus
{
    using System;

    public class SubLoginBonusModalDisplayOption : ModalDisplayOption
    {
        private readonly SubLoginBonusData _subLoginBonusData;
        private readonly Action _endAction;

        public SubLoginBonusModalDisplayOption(SubLoginBonusData subLoginBonusData, Action endAction) : base(string.Empty, false)
        {
            _subLoginBonusData = subLoginBonusData;
            _endAction = endAction;
        }

        public SubLoginBonusData SubLoginBonusData
        {
            get
            {
                return _subLoginBonusData;
            }
        }

        public Action EndAction
        {
            get
            {
                return _endAction;
            }
        }
    }
}
