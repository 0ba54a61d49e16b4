/*
 * Runs the music list's selection animation and hands objects to an ObjectTransitioner for fading
 * in. A selection first triggers the selected-music animator and starts every line effect. It then
 * waits until the last line effect reports that its move has finished. Only then does it notify
 * OnJacketChanged subscribers and trigger the jacket animator, in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview {
    public class MusicListAnimator : MonoBehaviour {

        private readonly Subject<Unit> _jacketChangeSubject =
            new Subject<Unit>();
        public IObservable<Unit> OnJacketChanged => _jacketChangeSubject;

        private const string ChangeAnimationTriggerName = "Change";

        [SerializeField]
        private Animator _selectedMusicAnimator;

        [SerializeField]
        private Animator _jacketAnimator;

        [SerializeField]
        private MoveToTarget[] _lineEffects;

        [SerializeField]
        private ObjectTransitioner _objectTransitioner;
        
        /// <summary>
        /// Resets the transitioner's move state before adding the targets to its leftObjects list.
        /// </summary>
        public void FadeIn(List<GameObject> targets)
        {
            _objectTransitioner.ResetMoveActive();
            targets.ForEach(_objectTransitioner.leftObjects.Add);
        }

        public void StartSelectAnimation()
        {
            StopCoroutine(SelectAnimationCoroutine());
            StartCoroutine(SelectAnimationCoroutine());
        }

        private IEnumerator SelectAnimationCoroutine()
        {
            _selectedMusicAnimator.SetTrigger(ChangeAnimationTriggerName);
            var wait = true;
            for (var i = 0; i < _lineEffects.Length - 1; i++) {
                _lineEffects[i].MoveStart();
            }

            // Only the last line effect gets a completion callback, and the loop below yields once
            // per frame until that callback clears the flag. An empty _lineEffects array makes
            // this index -1.
            _lineEffects[_lineEffects.Length - 1].MoveStart(
                new EventDelegate(() => {
                wait = false;
            }));
            while (wait) {
                yield return null;
            }

            _jacketChangeSubject.OnNext(Unit.Default);
            _jacketAnimator.SetTrigger(ChangeAnimationTriggerName);
        }
    }
}
