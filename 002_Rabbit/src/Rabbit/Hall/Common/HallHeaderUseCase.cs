/*
 * Turns back events from the header input into a fixed panel display option and exposes the scene
 * name as a reactive property. Both the name's initial value and the option come from the
 * constructor.
 */
using System;
using Rabbit.Hall.Common;
using UniRx;

namespace Rabbit.Hall.Common
{
    public class HallHeaderUseCase : IHallHeaderOutput
    {
        private readonly IHallHeaderInput _hallHeaderInput;
        private readonly ReactiveProperty<string> _sceneName;
        private readonly PanelDisplayOption _backPanelOption;

        public HallHeaderUseCase(IHallHeaderInput hallHeaderInput, string sceneName, PanelDisplayOption backPanelOption)
        {
            _hallHeaderInput = hallHeaderInput;
            _sceneName = new ReactiveProperty<string>(sceneName);
            _backPanelOption = backPanelOption;
        }

        public IReadOnlyReactiveProperty<string> SceneName
        {
            get { return _sceneName; }
        }

        public IObservable<PanelDisplayOption> OnBackAsObservable()
        {
            // Each back event is mapped to the same option stored at construction, and the event's
            // own payload is discarded.
            return _hallHeaderInput.OnBackAsObservable().Select(_ => _backPanelOption);
        }
    }
}
