/*
 * Counts nested guard requests: each SetGuard(true) adds one, each SetGuard(false) removes one
 * without going below zero, and IsGuard stays true while any request is open.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Mail
{
    public class MailGuardUseCase : IMailGuardOutput
    {
        int _blockCount;

        readonly ReactiveProperty<bool> _isGuard = new ReactiveProperty<bool>();

        public MailGuardUseCase() { }

        public IReadOnlyReactiveProperty<bool> IsGuard
        {
            get
            {
                return _isGuard;
            }
        }

        public void SetGuard(bool isGuard)
        {
            if (isGuard) {
                _blockCount ++;
            } else {
                _blockCount = Mathf.Max(_blockCount - 1, 0);
            }
            _isGuard.Value = _blockCount >= 1;
        }
    }
}
