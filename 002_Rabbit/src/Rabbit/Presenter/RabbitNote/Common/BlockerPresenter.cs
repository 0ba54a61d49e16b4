/*
 * Drives a BoxCollider blocker from the model's Enable stream. Enabling takes effect at once,
 * while disabling waits waitSeconds in a coroutine. When the object is inactive in the hierarchy,
 * StartCoroutine cannot run, so the value is set directly instead.
 */
using System.Collections;
using Rabbit.Model.RabbitNote.Common;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.RabbitNote.Common
{
    public class BlockerPresenter : MonoBehaviour
    {
        [SerializeField]
        private BoxCollider blocker;

        [SerializeField]
        private float waitSeconds;

        public void Initialize(IBlockerModel model)
        {
            // Emissions that match the collider's current enabled state are dropped. During a
            // pending disable the collider is still enabled, so a further false still passes.
            model.Enable.Where(isEnable => blocker.enabled != isEnable)
                .Subscribe(isEnable => SetEnable(isEnable))
                .AddTo(this.gameObject);
        }

        void SetEnable(bool isEnable)
        {
            //デタッチ中にSetEnableが呼ばれてトラブルになるのを避ける（特にfalseな場合）
            if (!this.gameObject.activeInHierarchy)
            {
                blocker.enabled = isEnable;

                return;
            }

            //オンにする時は一瞬で。オフにする時はコールバックの前にフレームを送る（次の画面で一回だけ発火してしまうなどを防ぐため）等して、スムーズに無効がオンになるように
            if (isEnable)
            {
                blocker.enabled = true;
            }
            else
            {
                StartCoroutine(SetEnableIE());
            }
        }

        IEnumerator SetEnableIE()
        {
            yield return new WaitForSeconds(waitSeconds);

            blocker.enabled = false;
        }
    }
}
