/*
 * Binds the hall header to an IHallHeaderOutput: the scene-name stream drives the title label, and
 * each back event turns into a scene change. All subscriptions are tied to this component and end
 * when its GameObject is destroyed.
 */
using Rabbit.Hall.Common;
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Common
{
    public class HallHeaderPresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel _sceneName = null;

        public void Init(IHallHeaderOutput hallHeaderOutput)
        {
            hallHeaderOutput.SceneName
                .Subscribe(e =>
                {
                    _sceneName.text = e;
                })
                .AddTo(this);

            hallHeaderOutput.OnBackAsObservable()
                .Subscribe(e =>
                {
                    // The back event's payload is wrapped as the page option, so the output
                    // decides which page Back leads to.
                    var option = new HallPageOption(e);
                    AppMgrs.scene.Next(option);
                })
                .AddTo(this);
        }
    }
}
