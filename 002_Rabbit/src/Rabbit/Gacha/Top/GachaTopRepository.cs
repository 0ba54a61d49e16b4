/*
 * Holds the state behind the gacha top screen. It fetches the open-gacha response from the server
 * and builds a sorted list of open gacha groups from that response and from master data. It then
 * answers the screen's lookups by group index or gacha id. GetGachaTopResponse must complete
 * first, because every later lookup reads the response it stores. The open-group list is built
 * once and cached, and a failure while building it is kept and rethrown by AddGachaResource.
 * Top-screen effects are loaded once per effect type, cached, and shared by PlayEffect and
 * StopEffect.
 */
namespace Rabbit.Gacha.Top {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using UniRx;

	public class GachaTopRepository : IGachaTopRepository {
		/// <summary>
		/// Set only by the top request's success callback, so it is null until GetGachaTopResponse
		/// has emitted.
		/// </summary>
		private GachaTopResponse gachaTopResponse;
		/// <summary>
		/// Cached result of GetOpenGachaGroups; it stays null while building the list fails, so
		/// each later call tries again.
		/// </summary>
		private List<MstGachaGroupData> openGachaGroups;

		/// <summary>
		/// One instantiated effect per view effect type, created by the first PlayEffect for that
		/// type and reused afterwards.
		/// </summary>
		private readonly Dictionary<int, AssetBundleGachaTopEffect> effects = new Dictionary<int, AssetBundleGachaTopEffect>();

		/// <summary>
		/// Set before the log request starts, so calls made during or after that request skip it.
		/// </summary>
		private bool hasGachaLog = false;

		/// <summary>
		/// Exception caught while building the open-group list, kept for AddGachaResource to
		/// rethrow.
		/// </summary>
		private Exception myException;

		public UniRx.IObservable<Unit> GetGachaTopResponse () {
			// Wraps the request coroutine as an observable that emits one Unit and then completes,
			// only after the response has been stored.
			return Observable.FromMicroCoroutine<Unit>(observer => GetGachaTopResponseCoroutine(observer), FrameCountType.EndOfFrame);
		}

		private IEnumerator GetGachaTopResponseCoroutine (UniRx.IObserver<Unit> observer) {
			// Cleared by the success callback; the coroutine polls it once per frame until the
			// response arrives.
			var connecting = true;
			var apiAccess = new ApiAccess("gacha/top/", null,
				(_, response) => {
					gachaTopResponse = new GachaTopResponse(response["action"]);
					connecting = false;
				},
				(access) => {
					observer.OnError(new AccessException(access));
				});
			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

			while (connecting) {
				yield return null;
			}

			observer.OnNext(Unit.Default);
			observer.OnCompleted();
		}

		public UniRx.IObservable<Unit> LoadGachaLogData () {
			// Returns at once when the history is already cached or this instance has already
			// started a log request.
			if (Cache.user.GachaHistoryData.Any() || this.hasGachaLog) {
				return Observable.ReturnUnit();
			}
			this.hasGachaLog = true;

			return Observable.FromMicroCoroutine<Unit>(observer => GetGachaLogResponseCoroutine(observer), FrameCountType.EndOfFrame);
		}

		private IEnumerator GetGachaLogResponseCoroutine (UniRx.IObserver<Unit> observer) {
			var connecting = true;
			var apiAccess = new ApiAccess("gacha/log/index", null,
				(_, response) => {
					Cache.user.SetUserGachaHistoryData(response["action"]["user_gacha_log"]);
					connecting = false;
				},
				false,
				true,
				null,
				null);
			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

			while (connecting) {
				yield return null;
			}

			observer.OnNext(Unit.Default);
			observer.OnCompleted();
		}

		public void AddGachaResource (ResourceDownLoad rd) {
			// Builds or reuses the open groups first; if building them failed, the stored
			// exception is rethrown before anything is queued.
			var openGroups = this.GetOpenGachaGroups();
			if (this.myException != null) {
				throw this.myException;
			}
			// For each open group, queues its four group images. The icon and the top effect
			// bundle are queued only when their type is non-negative. It also queues a medium card
			// image per shown character, the tap image, and, for event groups, the extra group
			// image.
			openGroups.Foreach((mstGachaGroup) => {
				rd.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP_EXTRA], mstGachaGroup.gachaGroupId));
				rd.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP_LOGO], mstGachaGroup.gachaGroupId));
				rd.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP_BANNER], mstGachaGroup.gachaGroupId));
				rd.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP], mstGachaGroup.gachaGroupId));
				if (mstGachaGroup.iconType >= 0) {
					rd.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_GROUP_ICON], mstGachaGroup.iconType));
				}
				if (mstGachaGroup.viewEffectType >= 0) {
					rd.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_GACHA_TOP_EFFECT, mstGachaGroup.viewEffectType));
				}
				foreach (var charaId in mstGachaGroup.viewCharaIds) {
					rd.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M], charaId));
				}
				rd.AddImageWithType(APP_DEFINE.FILE.IMAGE_TYPE.GACHA_TOP_TAP_IMAGE);

				if (mstGachaGroup.status == APP_DEFINE.GACHA.GACHA_STATUS.EVENT) {
					rd.AddGachaGroupImage(mstGachaGroup.gachaGroupId);
				}
			});
			// Every open normal gacha is handled here, even one that no longer allows a pull. Each
			// queues its panel bundle, its result background, and a result image for each
			// character in its ratio table. Characters whose style animation type is 2 also queue
			// a USM file.
			this.gachaTopResponse.OpenGachaData.Foreach((gachaDataPair) => {
				var gachaData = Cache.mst.gacha[gachaDataPair.Key];
				rd.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_GACHA_PANEL, gachaData.gachaPanelId));
				rd.AddImage(string.Format(APP_DEFINE.FILE.GACHA.IMAGE_PATHS[APP_DEFINE.FILE.GACHA.IMAGE_TYPE.GACHA_RESULT_BACK], gachaData.gachaPanelId));
				Cache.mst.mstGachaCharaDataWithRatio(gachaData.gachaCharaDataId).Foreach((gachaCharaPair) => {
					var gachaChara = gachaCharaPair.Value;
					var charaData = Cache.mst.chara[gachaChara.charaId];
					rd.AddGachaResultImage(charaData, gachaChara.isSecret);
					if (charaData.mstCharaStyle.AnimationType == 2) {
						rd.AddUsm(string.Format(APP_DEFINE.FILE.FORMAT_USM_CHARA, charaData.mstCharaStyle.charaStyleId));
					}
				});
			});
			// The bonus banner is queued once, whichever gachas are open.
			rd.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.GACHA_BONUS_BANNER]);
		}

		/// <summary>
		/// Combines group ids from three sources: normal and event gachas that still allow a single
		/// or multi pull, and scouts that master data marks as held. The ids are deduplicated,
		/// mapped to master groups and sorted by sortId. The resulting list positions are the
		/// indexes used by FindIndex and GetOpenGachaGroupByIndex.
		/// </summary>
		public IEnumerable<MstGachaGroupData> GetOpenGachaGroups () {
			if (this.openGachaGroups == null) {
				try {
					var gachaGroupIds1 = this.gachaTopResponse.OpenGachaData.Where(pair => this.CanExecute(pair.Key, pair.Value, false)).Select(pair => Cache.mst.gacha[pair.Key].gachaGroupId);
					var gachaGroupIds2 = this.gachaTopResponse.OpenEventGachaData.Where(pair => this.CanExecute(pair.Key, pair.Value, true)).Select(pair => Cache.mst.eventGacha[pair.Key].gachaGroupId);
					var gachaGroupIds3 = Cache.mst.scoutData.Select(pair => pair.Value).Where(mstScout => mstScout.isHoldingScout).Select(mstScout => mstScout.gachaGroupId);
					this.openGachaGroups = gachaGroupIds1.Concat(gachaGroupIds2).Concat(gachaGroupIds3)
																				.Distinct()
																				.Select(gachaGroupId => Cache.mst.gachaGroup[gachaGroupId])
																				.OrderBy(mstGachaGroup => mstGachaGroup.sortId)
																				.ToList();
				}
				catch (Exception e) {
					// On failure, logs each open gacha id missing from the normal or event master
					// table and keeps the exception, so this call returns null.
					this.gachaTopResponse.OpenGachaData.Where(pair => !Cache.mst.gacha.ContainsKey(pair.Key)).Select(pair => pair.Key).Foreach(gachaId => {
						AppDebug.LogError($"m_gacha に gacha_id = {gachaId} が設定されていません。");
					});
					this.gachaTopResponse.OpenEventGachaData.Where(pair => !Cache.mst.eventGacha.ContainsKey(pair.Key)).Select(pair => pair.Key).Foreach(gachaId => {
						AppDebug.LogError($"m_event_gacha に gacha_id = {gachaId} が設定されていません。");
					});
					this.myException = e;
				}
			}
			return this.openGachaGroups;
		}

		private bool CanExecute (int gachaId, OpenGachaData openGachaData, bool eventGacha) {
			// A gacha counts as open if either its single pull or its multi pull is still allowed.
			return this.CanExecuteSingle(gachaId, openGachaData, eventGacha) || this.CanExecuteMulti(gachaId, openGachaData, eventGacha);
		}

		/// <summary>
		/// A negative price disables the single pull, and a negative maximum means no limit.
		/// Example: with maxGachaCount 3 and OnceCount 2, 2 &lt; 3 gives true; at OnceCount 3 it
		/// gives false.
		/// </summary>
		private bool CanExecuteSingle (int gachaId, OpenGachaData openGachaData, bool eventGacha) {
			var mstGacha = eventGacha ? (BaseGachaData)Cache.mst.eventGacha[gachaId] : (BaseGachaData)Cache.mst.gacha[gachaId];
			if (mstGacha.coin < 0) {
				return false;
			}
			if (mstGacha.maxGachaCount < 0) {
				return true;
			}
			return openGachaData.OnceCount < mstGacha.maxGachaCount;
		}

		/// <summary>
		/// Same rule for the multi pull, using multipleCoin, multipleMaxGachaCount and
		/// MultipleCount.
		/// </summary>
		private bool CanExecuteMulti (int gachaId, OpenGachaData openGachaData, bool eventGacha) {
			var mstGacha = eventGacha ? (BaseGachaData)Cache.mst.eventGacha[gachaId] : (BaseGachaData)Cache.mst.gacha[gachaId];
			if (mstGacha.multipleCoin < 0) {
				return false;
			}
			if (mstGacha.multipleMaxGachaCount < 0) {
				return true;
			}
			return openGachaData.MultipleCount < mstGacha.multipleMaxGachaCount;
		}

		/// <summary>
		/// Normal gachas are checked before event gachas, and a group id of 0 counts as not found,
		/// which returns -1. A found group must also be in the open-group list, because First needs
		/// a match.
		/// </summary>
		public int FindIndex (int gachaId) {
			var gachaGroupId = 0;
			if (this.gachaTopResponse.OpenGachaData.ContainsKey(gachaId)) {
				gachaGroupId = Cache.mst.gacha[gachaId].gachaGroupId;
			} else if (this.gachaTopResponse.OpenEventGachaData.ContainsKey(gachaId)) {
				gachaGroupId = Cache.mst.eventGacha[gachaId].gachaGroupId;
			}

			if (gachaGroupId > 0) {
				return this.GetOpenGachaGroups().Select((mstGachaGroup, index) => new { Index = index, GachaGroupId = mstGachaGroup.gachaGroupId }).First(pair => pair.GachaGroupId == gachaGroupId).Index;
			}
			return -1;
		}

		public MstGachaGroupData GetOpenGachaGroupByIndex (int index) {
			// Walks the cached sorted list, so index must lie within it for First to find an
			// element.
			return this.GetOpenGachaGroups().Skip(index).First();
		}

		/// <summary>
		/// Lazily pairs each open normal gacha with its master data and keeps those whose group is
		/// the one at the given position; the filter runs only when the result is enumerated.
		/// </summary>
		public IEnumerable<UniRx.Tuple<OpenGachaData, BaseGachaData>> GetOpenGacha (int index) {
			return this.gachaTopResponse.OpenGachaData.Select(openGachaData => UniRx.Tuple.Create(openGachaData.Value, (BaseGachaData)Cache.mst.gacha[openGachaData.Key])).Where(pair => pair.Item2.gachaGroupId == this.GetOpenGachaGroupByIndex(index).gachaGroupId);
		}

		/// <summary>
		/// Event-gacha counterpart of GetOpenGacha, reading the event master table.
		/// </summary>
		public IEnumerable<UniRx.Tuple<OpenEventGachaData, BaseGachaData>> GetOpenEventGacha (int index) {
			return this.gachaTopResponse.OpenEventGachaData.Select(openGachaData => UniRx.Tuple.Create(openGachaData.Value, (BaseGachaData)Cache.mst.eventGacha[openGachaData.Key])).Where(pair => pair.Item2.gachaGroupId == this.GetOpenGachaGroupByIndex(index).gachaGroupId);
		}

		public MstScoutData GetOpenScout (int gachaGroupId) {
			// Searches all scouts in master data, not only held ones, and returns null when none
			// belongs to the group.
			return Cache.mst.scoutData.Select(pair => pair.Value).FirstOrDefault(mstScout => mstScout.gachaGroupId == gachaGroupId);
		}

		/// <summary>
		/// Returns how much of the gacha's currency is still missing: the price minus the matching
		/// balance, so zero or less means the pull is affordable. Unhandled types, and a multi pull
		/// on a ticket gacha, leave int.MaxValue.
		/// </summary>
		public int GetShortCoin (int gachaId, bool multiple) {
			var shortCoin = int.MaxValue;
			var coin = int.MaxValue;
			BaseGachaData mstGacha = null;
			if (Cache.mst.gacha.ContainsKey(gachaId)) {
				mstGacha = Cache.mst.gacha[gachaId];
			} else if (Cache.mst.eventGacha.ContainsKey(gachaId)) {
				mstGacha = Cache.mst.eventGacha[gachaId];
			}

			switch (mstGacha.gachaType) {
				case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
					// The sale price applies while the pull count is below the sale count.
					// Example: with firstSaleCount 1 and OnceCount 0, firstSaleCoin is used; if it
					// is 50 and paidCoinSum is 30, shortCoin is 20.
					if (multiple) {
						coin = this.gachaTopResponse.OpenGachaData[gachaId].MultipleCount >= mstGacha.multipleSaleCount ? mstGacha.multipleCoin : mstGacha.multipleSaleCoin;
					} else {
						coin = this.gachaTopResponse.OpenGachaData[gachaId].OnceCount >= mstGacha.firstSaleCount ? mstGacha.coin : mstGacha.firstSaleCoin;
					}
					shortCoin = coin - Cache.user.param.paidCoinSum;
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
					if (multiple) {
						coin = this.gachaTopResponse.OpenGachaData[gachaId].MultipleCount >= mstGacha.multipleSaleCount ? mstGacha.multipleCoin : mstGacha.multipleSaleCoin;
					} else {
						coin = this.gachaTopResponse.OpenGachaData[gachaId].OnceCount >= mstGacha.firstSaleCount ? mstGacha.coin : mstGacha.firstSaleCoin;
					}
					// Same pricing, but only paid coins count, through paidCoin instead of
					// paidCoinSum.
					shortCoin = coin - Cache.user.param.paidCoin;
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
					// A pending free pull costs nothing; otherwise the single price is paid in
					// gachaPt.
					if (this.gachaTopResponse.OpenGachaData[gachaId].OneFreeFlg) {
						coin = 0;
						shortCoin = 0;
					} else {
						coin = mstGacha.coin;
						shortCoin = coin - Cache.user.param.gachaPt;
					}
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
					// Only a single ticket pull is priced; a multi pull keeps int.MaxValue.
					if (!multiple) {
						coin = mstGacha.coin;
						shortCoin = coin - Cache.user.param.premiumTicket;
					}
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
					if (multiple) {
						// Item gachas are read from the event map, and the balance is the held
						// item count sent with that gacha.
						coin = this.gachaTopResponse.OpenEventGachaData[gachaId].MultipleCount >= mstGacha.multipleSaleCount ? mstGacha.multipleCoin : mstGacha.multipleSaleCoin;
					} else {
						coin = this.gachaTopResponse.OpenEventGachaData[gachaId].OnceCount >= mstGacha.firstSaleCount ? mstGacha.coin : mstGacha.firstSaleCoin;
					}
					shortCoin = coin - this.gachaTopResponse.OpenEventGachaData[gachaId].HaveCount;
					break;
				default:
					break;
			}
			return shortCoin;
		}

		/// <summary>
		/// Pairs master data with the raw response of the open gacha, checking the normal map
		/// first. An id in neither map yields a GachaData built from two nulls.
		/// </summary>
		public GachaData GetGachaData (int gachaId) {
			BaseGachaData mstGacha = null;
			AppData response = null;
			if (this.gachaTopResponse.OpenGachaData.ContainsKey(gachaId)) {
				mstGacha = Cache.mst.gacha[gachaId];
				response = this.gachaTopResponse.OpenGachaData[gachaId].Response;
			} else if (this.gachaTopResponse.OpenEventGachaData.ContainsKey(gachaId)) {
				mstGacha = Cache.mst.eventGacha[gachaId];
				response = this.gachaTopResponse.OpenEventGachaData[gachaId].Response;
			}
			return new GachaData(response, mstGacha);
		}

		/// <summary>
		/// Loads the effect bundle for the type on every call. The completion callback instantiates
		/// and registers the prefab only on the first call for that type, calls createAction only
		/// then, and plays the cached instance every time.
		/// </summary>
		public void PlayEffect (int viewEffectType, Action<AssetBundleGachaTopEffect> createAction) {
			Action<AssetBundleAccess, AssetBundle> onComplete = (_, assetBundle) => {
				if (!this.effects.ContainsKey(viewEffectType)) {
					var effect = assetBundle.LoadAsset<GameObject>(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_GACHA_TOP_EFFECT);
					var effectInstance = UnityEngine.Object.Instantiate(effect);
					var effectObject = effectInstance.GetComponent<AssetBundleGachaTopEffect>();
					this.effects.Add(viewEffectType, effectObject);
					createAction(effectObject);
					// Unload(false) releases the bundle but keeps the instantiated effect alive.
					assetBundle.Unload(false);
				}
				this.effects[viewEffectType].Play();
			};
			// Load errors are ignored, so nothing plays in that case.
			Action<Access> onError = (_) => { };
			var bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_GACHA_TOP_EFFECT, viewEffectType);
			var access = new AssetBundleAccess(bundleName, onComplete, onError);
			AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.None);
		}

		public void StopEffect () {
			// Stops every effect created so far; they stay cached for later PlayEffect calls.
			this.effects.Foreach(effect => effect.Value.Stop());
		}
	}
}
