// Stand-in for UniRx (UniRx.Triggers: Unity messages as observables): written from the game's callers, not
// from UniRx's source. No served package targets net35 with these types.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx.Triggers
{
	/// <summary>Base of the trigger components: a subject per message, completed when the object is destroyed.</summary>
	internal abstract class ObservableTriggerBase : MonoBehaviour
	{
		bool destroyed;

		protected bool IsDestroyed { get { return destroyed; } }

		protected virtual void OnDestroy()
		{
			destroyed = true;
			RaiseOnCompletedOnDestroy();
		}

		protected abstract void RaiseOnCompletedOnDestroy();

		internal static T GetOrAdd<T>(GameObject gameObject) where T : Component
		{
			var c = gameObject.GetComponent<T>();
			return c != null ? c : gameObject.AddComponent<T>();
		}
	}

	/// <summary>OnDestroy as an observable, and the disposables that AddTo ties to the object.</summary>
	internal class ObservableDestroyTrigger : MonoBehaviour
	{
		bool calledDestroy;
		Subject<Unit> onDestroy;
		CompositeDisposable disposablesOnDestroy;

		void OnDestroy()
		{
			if (calledDestroy) return;
			calledDestroy = true;
			if (disposablesOnDestroy != null) disposablesOnDestroy.Dispose();
			if (onDestroy != null)
			{
				onDestroy.OnNext(Unit.Default);
				onDestroy.OnCompleted();
			}
		}

		public IObservable<Unit> OnDestroyAsObservable()
		{
			if (this == null || calledDestroy) return Observable.Return(Unit.Default);
			return onDestroy ?? (onDestroy = new Subject<Unit>());
		}

		public void AddDisposableOnDestroy(IDisposable disposable)
		{
			if (calledDestroy)
			{
				disposable.Dispose();
				return;
			}
			if (disposablesOnDestroy == null) disposablesOnDestroy = new CompositeDisposable();
			disposablesOnDestroy.Add(disposable);
		}
	}

	/// <summary>
	/// The trigger classes are internal here, while UniRx makes them public components. Each one
	/// raises only the single message it shows, so there is no OnEnable, OnTriggerExit or
	/// OnTriggerStay.
	/// </summary>
	internal class ObservableUpdateTrigger : ObservableTriggerBase
	{
		Subject<Unit> update;

		void Update()
		{
			if (update != null) update.OnNext(Unit.Default);
		}

		public IObservable<Unit> UpdateAsObservable()
		{
			if (IsDestroyed) return Observable.Empty<Unit>();
			return update ?? (update = new Subject<Unit>());
		}

		protected override void RaiseOnCompletedOnDestroy()
		{
			if (update != null) update.OnCompleted();
		}
	}

	internal class ObservableEnableTrigger : ObservableTriggerBase
	{
		Subject<Unit> onDisable;

		void OnDisable()
		{
			if (onDisable != null) onDisable.OnNext(Unit.Default);
		}

		public IObservable<Unit> OnDisableAsObservable()
		{
			if (IsDestroyed) return Observable.Empty<Unit>();
			return onDisable ?? (onDisable = new Subject<Unit>());
		}

		protected override void RaiseOnCompletedOnDestroy()
		{
			if (onDisable != null) onDisable.OnCompleted();
		}
	}

	internal class ObservableTransformChangedTrigger : ObservableTriggerBase
	{
		Subject<Unit> onTransformParentChanged;

		void OnTransformParentChanged()
		{
			if (onTransformParentChanged != null) onTransformParentChanged.OnNext(Unit.Default);
		}

		public IObservable<Unit> OnTransformParentChangedAsObservable()
		{
			if (IsDestroyed) return Observable.Empty<Unit>();
			return onTransformParentChanged ?? (onTransformParentChanged = new Subject<Unit>());
		}

		protected override void RaiseOnCompletedOnDestroy()
		{
			if (onTransformParentChanged != null) onTransformParentChanged.OnCompleted();
		}
	}

	internal class ObservableTriggerTrigger : ObservableTriggerBase
	{
		Subject<Collider> onTriggerEnter;

		void OnTriggerEnter(Collider other)
		{
			if (onTriggerEnter != null) onTriggerEnter.OnNext(other);
		}

		public IObservable<Collider> OnTriggerEnterAsObservable()
		{
			if (IsDestroyed) return Observable.Empty<Collider>();
			return onTriggerEnter ?? (onTriggerEnter = new Subject<Collider>());
		}

		protected override void RaiseOnCompletedOnDestroy()
		{
			if (onTriggerEnter != null) onTriggerEnter.OnCompleted();
		}
	}

	/// <summary>Unity messages of a component's GameObject as observables. The trigger component is added on
	/// first use; a missing target gives an observable that completes at once.</summary>
	public static class ObservableTriggerExtensions
	{
		public static IObservable<Unit> UpdateAsObservable(this Component component)
		{
			if (component == null || component.gameObject == null) return Observable.Empty<Unit>();
			return ObservableTriggerBase.GetOrAdd<ObservableUpdateTrigger>(component.gameObject).UpdateAsObservable();
		}

		public static IObservable<Unit> OnDestroyAsObservable(this Component component)
		{
			if (component == null || component.gameObject == null) return Observable.Return(Unit.Default);
			return OnDestroyAsObservable(component.gameObject);
		}

		static IObservable<Unit> OnDestroyAsObservable(GameObject gameObject)
		{
			if (gameObject == null) return Observable.Return(Unit.Default);
			return ObservableTriggerBase.GetOrAdd<ObservableDestroyTrigger>(gameObject).OnDestroyAsObservable();
		}

		/// <summary>
		/// For a null object this sends one value and then completes, as OnDestroyAsObservable
		/// does. UniRx's OnDisableAsObservable is an extension on Component, and for a missing
		/// component it completes without sending a value.
		/// </summary>
		internal static IObservable<Unit> OnDisableAsObservable(GameObject gameObject)
		{
			if (gameObject == null) return Observable.Return(Unit.Default);
			return ObservableTriggerBase.GetOrAdd<ObservableEnableTrigger>(gameObject).OnDisableAsObservable();
		}

		public static IObservable<Unit> OnTransformParentChangedAsObservable(this Component component)
		{
			if (component == null || component.gameObject == null) return Observable.Empty<Unit>();
			return ObservableTriggerBase.GetOrAdd<ObservableTransformChangedTrigger>(component.gameObject).OnTransformParentChangedAsObservable();
		}

		public static IObservable<Collider> OnTriggerEnterAsObservable(this Component component)
		{
			if (component == null || component.gameObject == null) return Observable.Empty<Collider>();
			return ObservableTriggerBase.GetOrAdd<ObservableTriggerTrigger>(component.gameObject).OnTriggerEnterAsObservable();
		}
	}
}
