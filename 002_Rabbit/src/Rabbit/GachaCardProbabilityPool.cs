/*
 * Wraps a UniRx ObjectPool of GachaCardProbability rows. PreloadAsync creates the pool on first
 * use, so it has to run before Rent, Return or Finalize. Idle rows sit under this object's
 * transform; rented rows are detached, and the caller places them.
 */
using UniRx;
using UniRx.Toolkit;
using UnityEngine;
using PartClass = Rabbit.Gacha.Top.GachaCardProbability;

namespace Rabbit
{
	namespace Gacha.Top
	{
		/// <summary>
		/// カードをオブジェクトプールで管理
		/// </summary>
		public class GachaCardProbabilityPool : MonoBehaviour
		{
			[SerializeField]
			GameObject gachaCardProbabilityPrefab;

			Pool pool;

			public PartClass Rent()
			{
				return pool.Rent();
			}

			public void Return(PartClass instance)
			{
				pool.Return(instance);
			}

			public IObservable<Unit> PreloadAsync(int preloadCount, int threshold)
			{
				// The ?? keeps the existing pool, so a second preload adds to it instead of
				// replacing it.
				pool = pool ?? new Pool(gachaCardProbabilityPrefab, transform);
				return pool.PreloadAsync(preloadCount, threshold);
			}

			public void Finalize()
			{
				pool.Dispose();
			}

			class Pool : ObjectPool<PartClass>
			{
				readonly GameObject gachaCardProbabilityPrefab;
				readonly Transform parent;

				public Pool(GameObject gachaCardProbabilityPrefab, Transform parent)
				{
					this.gachaCardProbabilityPrefab = gachaCardProbabilityPrefab;
					this.parent = parent;
				}

				protected override PartClass CreateInstance()
				{
					// A new row is parented under the pool object until it is rented.
					var go = Object.Instantiate(gachaCardProbabilityPrefab);
					go.transform.SetParent(parent);
					return go.GetComponent<PartClass>();
				}

				protected override void OnBeforeRent(PartClass instance)
				{
					// The row is detached to the scene root before the base rent step, and
					// reparented under the pool when returned.
					instance.transform.SetParent(null);
					base.OnBeforeRent(instance);
				}

				protected override void OnBeforeReturn(PartClass instance)
				{
					instance.transform.SetParent(parent);
					base.OnBeforeReturn(instance);
				}
			}
		}
	}
}
