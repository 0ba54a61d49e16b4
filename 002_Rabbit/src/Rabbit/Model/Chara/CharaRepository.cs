/*
 * Builds a dictionary of avatar bundle names and downloads them, then emits the dictionary once
 * the download completes.
 */
using System.Linq;
using Rabbit.Hall;
using UniRx;
using System.Collections.Generic;

namespace Rabbit.Model.Chara
{
    public class CharaRepository
    {
		public int targetId = 0;
		
        private Dictionary<string, APP_DEFINE.FILE.RESOURCE_TYPE> resourceList = new Dictionary<string, APP_DEFINE.FILE.RESOURCE_TYPE>();

		public IObservable<Dictionary<string, APP_DEFINE.FILE.RESOURCE_TYPE>> DownloadResources()
		{
			// This work runs on each subscription, and resourceList persists between
			// subscriptions, so names accumulate. A nonzero targetId that is not yet listed adds
			// only its own bundle. Otherwise every nonzero avatarItemId in the style master is
			// written in.
			return Observable.Create<Dictionary<string, APP_DEFINE.FILE.RESOURCE_TYPE>>(observer => 
			{
				if (targetId != 0 && !resourceList.ContainsKey(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, targetId)))
				{
					resourceList.Add(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, targetId), APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET);
				}
				else
				{
					Cache.mst.charaStyle.Select(e => e.Value.avatarItemId).Where(e => e != 0).Foreach(e => resourceList[string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, e)] = APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET);
				}

				var disposed = false;
				System.Action<AccessKeeper> completed = _ =>
				{
					// After the subscription is disposed, completion is dropped and does not reach
					// the observer.
					if (disposed)
					{ return; }

					observer.OnNext(resourceList);
					observer.OnCompleted();
				};

				ResourceDownLoad keeper = new ResourceDownLoad(completed);
				foreach (var element in resourceList)
				{
					// Only UNITY_ASSET entries are queued for download; other types are skipped.
					switch (element.Value)
					{
						case APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET:
							{
								keeper.AddUnityAsset(element.Key);
								break;
							}
					}
				}

				AppMgrs.access.AccessKeeperSet(keeper, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);

				return Disposable.Create(() => { disposed = true; });
			});
		}

	}
}
