/*
 * Runs the top screen of the mofu mini-game through the PanelController phases. ViewActionPrep
 * calls the top API. Its callback caches status and any pending visit reward, sets up the reward
 * presenter and queues downloads. Instantiation loads the avatar viewer prefab and wires it to the
 * presenter in Init before the panel is shown. The care buttons start an avatar action under an
 * input-blocking shadow. Completion points then flow avatar → presenter → gauge → model check, and
 * back here as a reward or null. A reward plays its animation, then the completion and gauge-reset
 * logic lowers the shadow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Rabbit.MofuGame.Top.Presenter;
using UniRx;
using UnityEngine;

namespace Rabbit.MofuGame.Top
{
    public class MofuGameTopPanelController : PanelController
    {
        [SerializeField] private MofuGameRewardPresenter rewardPresenter;
        [SerializeField] private Transform avatarViewerRoot;
        [SerializeField] private GameImageView coinIcon;
        [SerializeField, Header("文言(※言語対応)")] private List<GameImageView> textImageList;
        [SerializeField, Header("演出中の入力防止用")] private GameObject shadow;
        
        /// <summary>
        /// Reward returned by the top API when it includes a character id; it is played once when
        /// the panel appears, then cleared.
        /// </summary>
        private MofuGameCareRewardData visitData;
        /// <summary>
        /// Created from the asset bundle in ViewActionInstantiate; it is null until that load
        /// finishes, so Init and the buttons depend on it.
        /// </summary>
        private MofuGameTopAvatarViewer topAvatarViewer;
        
        protected override void ViewActionPrep()
        {
            var apiAccess = new ApiAccess("event/minigame/mofu/top", null, OnApiSuccessCallBack, ApiErrorViewApper);
            AppMgrs.access.AccessSet(apiAccess);
        }

        private void OnApiSuccessCallBack(ServerAccess access, AppData appData)
        {
            var actionData = appData["action"];

            if (actionData.ContainsKey("user_mofu_status"))
            {
                Cache.user.SetUserEventMofuStatus(actionData["user_mofu_status"]);
            }

            if (actionData.ContainsKey("mofu_chara_id"))
            {
                // Kept for ViewActionDidApper, which plays it once the panel is visible.
                visitData = new MofuGameCareRewardData(actionData);
            }
            
            // The threshold is passed straight through; the presenter clamps negatives to zero.
            rewardPresenter.Initialize(actionData["next_mofu_pt"]);
            
            // Downloads are queued before ViewPreped so the assets used in instantiation are part
            // of the preparation step.
            ResourceDownload();
            
            ViewPreped();
        }

        protected override void ViewActionInstantiate()
        {
            textImageList.ForEach(e => e.LoadImageTypeImage());

            // The argument 10 matches the one used for the BGM file queued in ResourceDownload.
            var bgmName = string.Format(APP_DEFINE.EVENT.BGM_NAME, 10);
            var source = AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM);
            // Playback is started only when a different cue is playing, so the BGM does not
            // restart when this panel is re-entered from a screen that already plays it.
            if (source != null && source.CurrentCueName != bgmName)
            {
                AppMgrs.audio.PlayBgm(bgmName);
            }

            // First throws if no item has ItemType 1, so the master data must contain one.
            var coinItem = Cache.mst.EventMofuItem.Values.First(e => e.ItemType == 1);
            coinIcon.LoadItemImage(coinItem.ItemId);
            
            var bundleName = APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MOFU_GAME_TOP;
            var assetName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_MOFU_GAME_TOP;
            AppMgrs.assettBndle.LoadPrefab(bundleName, assetName, _prefab =>
            {
                topAvatarViewer = Instantiate(_prefab, avatarViewerRoot).GetComponent<MofuGameTopAvatarViewer>();
                // Only the first emission of the viewer's setup is used; wiring, the title
                // animation and ViewInstantiated all wait for it.
                topAvatarViewer.Initialize().First()
                .Subscribe(_ =>
                {
                    Init();

                    // The title animation plays only while the panel is not yet marked as looked
                    // at; ViewInstantiated then runs from the animation's decide action.
                    if (!Cache.kvsUser.IsLookedPanel(panelDispOpt.PanelId))
                    {
                        ShowAnimationFromAssetBundle(
                            APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_MOFU_TITLE_ANIM,
                            ViewInstantiated);
                    }
                    else
                    {
                        ViewInstantiated();
                    }
                }).AddTo(gameObject);
            }, false, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
        }

        protected override void ViewActionWillApper()
        {
            // The same not-yet-looked check starts the sub tutorial on the first visit.
            if (!Cache.kvsUser.IsLookedPanel(panelDispOpt.PanelId))
            {
                CallSubTutorial();
            }

            ViewDidApper();
        }
        
        protected override void ViewActionDidApper()
        {
            // The shadow goes up before the visit reward animation; ExecCheckCompleteReward lowers
            // it, or plays the completion animation first.
            if (visitData != null)
            {
                shadow.SafeActive();
                topAvatarViewer.OnGetReward(visitData);
                topAvatarViewer.OnCompleteAsObservable.First()
                .Subscribe(e =>
                {
                    ExecCheckCompleteReward();
                }).AddTo(gameObject);
                // Cleared so that a later appear phase does not replay the same reward.
                visitData = null;
            }
            ViewDidAppeared();
        }
        
        /// <summary>
        /// Queues everything the screen may load: the top bundle, one avatar bundle per character,
        /// one effect bundle per motion with a positive effect id, the text and logo images, one
        /// icon per item key, and the event BGM file.
        /// </summary>
        private void ResourceDownload()
        {
            PreDownloader.AddUnityAsset(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MOFU_GAME_TOP);

            Cache.mst.EventMofuChara.Values.Select(e => e.MofuCharaId).Foreach(e =>
            {
                PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.MOFU_AVATAR_ITEM, e));
            });

            Cache.mst.EventMofuMotion.Values.Select(e => e.EffectResourceId).Where(e => e > 0).Foreach(e =>
            {
                PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.MOFU_AVATAR_EFFECT, e));
            });

            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_BACK]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_HOME]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_SHOP]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_TREASURE]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_ITEM]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_MEAL]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_STROKE]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_CLEAN]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TEXT_CARE_PT]);
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_TITLE_LOGO]);
            
            Cache.mst.EventMofuItem.Keys.Foreach(e =>
            {
                PreDownloader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_ITEM_ICON], e));
            });
            
            PreDownloader.AddAcb(
                string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, 10),
                AppCriAtom.BIND_TYPE.TEMP,
                true);
        }

        /// <summary>
        /// Points from each finished avatar action go to the presenter's gauge. The model's reward
        /// stream then either plays a reward or, on null, lowers the shadow. The viewer is
        /// activated only after these subscriptions exist.
        /// </summary>
        private void Init()
        {
            topAvatarViewer.OnCompleteAsObservable
            .Subscribe(rewardPresenter.UpdatePoint).AddTo(gameObject);
            
            rewardPresenter.OnGetRewardAsObservable
            .Subscribe(reward =>
            {
                if (reward != null)
                {
                    OnGetReward(reward);
                }
                else
                {
                    shadow.SafeActive(false);
                }
            }).AddTo(gameObject);

            topAvatarViewer.SafeActive();
        }

        protected override void SetSubTutorialList()
        {
            subTutorialList = Cache.mst.GetSubTutorial(panelDispOpt.PanelId);
        }

        /// <summary>
        /// After the reward animation, the completion check runs with a gauge reset so leftover
        /// points refill from zero.
        /// </summary>
        private void OnGetReward(MofuGameCareRewardData rewardData)
        {
            shadow.SafeActive();
            topAvatarViewer.OnGetReward(rewardData);

            topAvatarViewer.OnCompleteAsObservable.First()
            .Subscribe(_ =>
            {
                ExecCheckCompleteReward(true);
            }).AddTo(gameObject);
        }

        /// <summary>
        /// With a complete treasure set not yet celebrated, it shows the completion animation once.
        /// The flag is set right away, not when the animation ends. Otherwise the gauge is reset
        /// only when asked. The shadow stays up only if leftover points remain: their refill ends
        /// in another model check, and that check lowers it.
        /// </summary>
        private void ExecCheckCompleteReward(bool doResetGauge = false)
        {
            if (Cache.user.EventMofuStatus.IsTreasureComplete
                && !Cache.kvsUser.MofuCompleteFlg)
            {
                ShowAnimationFromAssetBundle(
                    APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_MOFU_COMPLETE_ANIM,
                    () =>
                    {
                        rewardPresenter.ResetPoint();
                        shadow.SafeActive(false);
                    });
                
                Cache.kvsUser.MofuCompleteFlg = true;
            }
            else
            {
                var active = false;
                if (doResetGauge)
                {
                    rewardPresenter.ResetPoint();
                    active = Cache.kvsUser.MofuRewardPoint > 0;
                }

                shadow.SetActive(active);
            }
        }

        /// <summary>
        /// Loads an animation prefab from the top bundle and shows it as a dialog; the callback
        /// runs from the dialog's decide action.
        /// </summary>
        private void ShowAnimationFromAssetBundle(string prefabName, Action onFinishedCallBack)
        {
            AppMgrs.assettBndle.LoadPrefab(
                APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MOFU_GAME_TOP, prefabName, _prefab =>
                {
                    DialogManager
                        .Show<EventTitleAnimController>(_prefab, false)
                        .SetDecideAction(obj => { onFinishedCallBack(); });
                }, false, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
        }
        
        #region Touch Action

        /// <summary>
        /// Each touch handler first returns early when IsProcess(true, true, true, true) is true.
        /// </summary>
        public void OnBackButton()
        {
            if (IsProcess(true, true, true, true))
            {
                return;
            }

            // Goes back only when the display option is the mofu top type that carries the back
            // page and panel ids; otherwise nothing happens.
            if (panelDispOpt is MofuGameTopPanelDisplayOption option)
            {
                AppMgrs.scene.Next(option.BackPageId, null, option.BackPanelId);
            }
        }
        
        public void OnDetailButton()
        {
            if (IsProcess(true, true, true, true))
            {
                return;
            }

            // Restarts the sub tutorial from its first entry.
            subTutorialIndex = 0;
            LoadSubTutorialItem();
        }

        public void OnTreasureListButton()
        {
            if (IsProcess(true, true, true, true))
            {
                return;
            }
            
            AppMgrs.scene.Next(new MofuGameTreasureListPanelDisplayOption());
        }

        public void OnItemShopButton()
        {
            if (IsProcess(true, true, true, true))
            {
                return;
            }
            
            AppMgrs.scene.Next(new MofuGameItemShopPanelDisplayOption());
        }

        public void OnItemButton()
        {
            if (IsProcess(true, true, true, true))
            {
                return;
            }
            
            // The chosen item's reward data arrives as args[0]; its use animation runs under the
            // shadow, and on completion the check runs without a gauge reset, which leaves the
            // shadow off unless the completion animation plays.
            DialogManager
                .Show<MofuGameItemListDialogController>(false)
                .SetTitle(MST_MESSAGE.MOFU_GAME.MOFU_ITEM_LIST_TITLE, 0)
                .SetDecideAction(args =>
                {
                    shadow.SetActive(true);
                    topAvatarViewer.OnUseItem((MofuGameCareRewardData) args[0]);

                    topAvatarViewer.OnCompleteAsObservable.First()
                        .Subscribe(e =>
                        {
                            ExecCheckCompleteReward();
                        });
                });
        }

        public void OnMealButton()
        {
            if (IsProcess(true, true, true, true))
            {
                return;
            }
            // The shadow is lowered later: the action's completion adds points in Init, and the
            // gauge fill then leads to the model check and its null or reward emission.
            shadow.SetActive(true);
            topAvatarViewer.OnMeal();
        }

        public void OnStrokeButton()
        {
            if (IsProcess(true, true, true, true))
            {
                return;
            }
            shadow.SetActive(true);
            topAvatarViewer.OnStroke();
        }

        public void OnCleanButton()
        {
            if (IsProcess(true, true, true, true))
            {
                return;
            }
            shadow.SetActive(true);
            topAvatarViewer.OnClean();
        }

        #endregion
    }
}
