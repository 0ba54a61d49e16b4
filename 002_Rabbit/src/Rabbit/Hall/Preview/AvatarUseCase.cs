/*
 * Runs a timed live motion for one avatar. PlayLiveMotion forces true onto Motion and sets
 * _isMotion for the given number of seconds, and repeated plays are ignored during that time.
 * StopLiveMotion clears both flags, but only while effects are enabled.
 */
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Preview {
	public class AvatarUseCase : AbstractAvatarUseCase, IAvatarOutput {
		private readonly float _liveMotionDuration;

		private bool _isMotion;
		private readonly ReactiveProperty<bool> _motion = new ReactiveProperty<bool>();

		public AvatarUseCase(int id, MstAvatarItem mstAvatarItem, float duration) : base(id, mstAvatarItem) {
			_liveMotionDuration = duration;
		}

		public IReadOnlyReactiveProperty<bool> Motion => _motion;

		public bool IsMotion => _isMotion;

		public override void PlayLiveMotion() {
			if (_isMotion || !EffectEnabled) {
				return;
			}

			// The value is forced out so a later play still emits even though Motion is already
			// true.
			_motion.SetValueAndForceNotify(true);
			_isMotion = true;
			// When the timer ends only the lockout is cleared. Motion stays true until
			// StopLiveMotion sets it to false.
			Observable.Timer(TimeSpan.FromSeconds(_liveMotionDuration)).First().Subscribe(_ => _isMotion = false);
		}

		public override void StopLiveMotion() {
			if (EffectEnabled) {
				this._motion.Value = false;
				this._isMotion = false;
			}
		}
	}
}
