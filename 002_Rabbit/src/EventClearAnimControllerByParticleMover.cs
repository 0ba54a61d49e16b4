/*
 * Plays an event clear effect. After delaytime seconds the particle mover runs for the given area;
 * when it emits, the clear animation's mid and end steps run and the input blocker is lifted.
 */
using UnityEngine;
using UniRx;

public class EventClearAnimControllerByParticleMover : MonoBehaviour {
	[SerializeField] ParticleMover particleMover = null;
	[SerializeField] EventClearAnimController eventClearAnimController = null;
	[SerializeField] BoxCollider blocker = null;

	[SerializeField] float delaytime = 1.0f;
	private CompositeDisposable disposables = new CompositeDisposable();



	public void Run (int areaNo) {
		// Clearing first drops any pending earlier run.
		disposables.Clear();
		
		if (blocker)
		blocker.enabled = true;

		Observable.Timer(System.TimeSpan.FromSeconds(delaytime)).Subscribe((__) => {
			particleMover.Run(areaNo, 2.2f).Subscribe((_) => {
				//演出終了
				eventClearAnimController.AnimEventMidAction();
				eventClearAnimController.OnEndAnimation();
				if (blocker)
				blocker.enabled = false;
			}).AddTo(disposables, this.gameObject);
		}).AddTo(disposables, this.gameObject);
	}
}
