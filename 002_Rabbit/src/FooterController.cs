/*
 * Drives the footer bar. The menu and close buttons open and close it through an Animator bool,
 * which isFooterOpen mirrors for observers. UpdateFooter applies each panel's display option, then
 * refreshes badges, icon images and the grid layout. Badge flags and the tutorial state come from
 * Cache.user. Before the tutorial ends, badges stay off, several buttons are ignored and cover
 * sprites mark locked buttons. Each navigation handler returns while a process runs, plays the
 * confirm sound and asks the scene manager for the next page and panel.
 */
using UnityEngine;
using System.Collections.Generic;
using WelvoTo.NGUI;
using UniRx;
using System;

public class FooterController : PrefabBehaviour
{
    private enum FOOTER_BTN_TYPE
    {
        HOME = 0,
        LIVE,
        STORY,
        CHARA,
        GACHA,
        SHOP,
        MENU,
        OTHER,
    }

    /// <summary>
    /// Re-evaluated by UpdateAnchor, which HeaderController calls on its first header update.
    /// </summary>
    public SelfAnchorUpdateComponent[] selfAnchorUpdate;

    /// <summary>
    /// Each entry's sprite is active while that page's footer button is locked.
    /// </summary>
    public FooterButtonTable[] coverTable;

    public Animator tweenAnimator;
    public GameObject homeBadge;
    public GameObject gachaBadge;
    public GameObject storyBadge;               // メインストーリー
    public GameObject subStoryBadge;            // サブストーリー
    public GameObject liveBadge;
    public GameObject LiveButtonDisplay;
    public UIGrid sepaGrid;
    public UIGrid iconGrid;
    public TweenAlpha twLiveIcon;
    public TweenAlpha twLiveGuerrillaIcon;

    /// <summary>
    /// SwitchFooter, ActivateHeader and ActivateFooter all read or write this same animator key.
    /// </summary>
    public string boolKeyActivate = "isFooter";

    [SerializeField]
    private ButtonComponent menuButton;

    [SerializeField]
    private ButtonComponent closeButton;

    [SerializeField]
    private List<GameImageView> textImageList = new List<GameImageView>();

    /// <summary>
    /// Subscribers get the open state from here without reading the animator.
    /// </summary>
    private readonly ReactiveProperty<bool> isFooterOpen = new ReactiveProperty<bool>();

    public IReadOnlyReactiveProperty<bool> IsFooterOpen
    {
        get { return this.isFooterOpen; }
    }

    void Start()
    {
        // Both callbacks write the animator bool and isFooterOpen together.
        menuButton.BtnInit(() =>
        {
            tweenAnimator.SetBool(boolKeyActivate, true);
            isFooterOpen.Value = true;
        });

        closeButton.BtnInit(() =>
        {
            tweenAnimator.SetBool(boolKeyActivate, false);
            isFooterOpen.Value = false;
        });
    }

    public void UpdateFooter(PanelDisplayOption pnlOpt)
    {
        if (!gameObject.activeInHierarchy) gameObject.SetActive(true);

        // KeepHeaderAndFooter leaves the current open state alone. Otherwise closable panels start
        // closed and other panels are open exactly when HasFooter is set; for example, IsClosable
        // false with HasFooter true opens it.
        if (!pnlOpt.KeepHeaderAndFooter)
        {
            if (pnlOpt.IsClosable)
            {
                isFooterOpen.Value = false;
            }
            else
            {
                isFooterOpen.Value = pnlOpt.HasFooter;
            }

            tweenAnimator.SetBool(boolKeyActivate, isFooterOpen.Value);
        }

        // The menu and close buttons exist only on closable panels.
        menuButton.SetActive(pnlOpt.IsClosable);
        closeButton.SetActive(pnlOpt.IsClosable);

        // Without a footer, badges and images are skipped, but the layout is still applied.
        if (pnlOpt.HasFooter)
        {
            PageCheck(pnlOpt.PanelId);
            UpdateFooterBadge();

            BuildupIconTextImages();
        }

        SetFooterMenuPosition();

        LiveButtonDisplay.SafeActive();
    }

    public void UpdateFooterBadge()
    {
        // The home badge lights for either a friend or a mail badge.
        bool isGrayBadge = Cache.user.badgeTypeList.Contains(APP_DEFINE.BADGE_TYPE.FRIEND) || Cache.user.badgeTypeList.Contains(APP_DEFINE.BADGE_TYPE.MAIL);
        bool isGachaBadge = Cache.user.badgeTypeList.Contains(APP_DEFINE.BADGE_TYPE.GACHA);
        bool isMainStoryBadge = Cache.user.badgeTypeList.Contains(APP_DEFINE.BADGE_TYPE.STORY);// メインストーリー
        bool isSubStoryBadge = Cache.user.badgeTypeList.Contains(APP_DEFINE.BADGE_TYPE.SUB_STORY);   // サブストーリー
        bool isLiveBadge = Cache.user.badgeTypeList.Contains(APP_DEFINE.BADGE_TYPE.LIVE);

        // Before the tutorial ends, every badge is hidden whatever the cached list holds.
        if (!Cache.user.param.isTutorialEnd)
        {
            isGrayBadge = false;
            isGachaBadge = false;
            isMainStoryBadge = false;
            isSubStoryBadge = false;
            isLiveBadge = false;
        }

        UtilComponent.SetActive(homeBadge, isGrayBadge);
        UtilComponent.SetActive(gachaBadge, isGachaBadge);
        UtilComponent.SetActive(liveBadge, isLiveBadge);

        // メインストーリーとサブストーリー・バッジ両方が点灯する場合
        if (isMainStoryBadge && isSubStoryBadge)
        {
            // Both badge objects must carry a TweenAlpha, because GetComponent returns null
            // otherwise.
            UtilComponent.SetActive(storyBadge, true);
            UtilComponent.SetActive(subStoryBadge, true);

            // 点滅開始
            TweenAlpha storyTweenAlpha = storyBadge.GetComponent<TweenAlpha>();
            storyTweenAlpha.PlayForward();

            TweenAlpha subStoryTweenAlpha = subStoryBadge.GetComponent<TweenAlpha>();
            subStoryTweenAlpha.PlayForward();
        }
        // 片方だけ点灯する場合
        else
        {
            UtilComponent.SetActive(storyBadge, isMainStoryBadge);
            UtilComponent.SetActive(subStoryBadge, isSubStoryBadge);
        }
    }

    void PageCheck(APP_DEFINE.PANEL_ID panelId)
    {
        // Integer division drops the last two digits: panel id 305 gives 300, and ids below 100
        // give 0 and return early.
        int hoge = ((int)panelId / 100) * 100;
        if (hoge == 0)
            return;
    }

    /// <summary>
    /// フッターメニューの幅を設定
    /// </summary>
    public void SetFooterMenuPosition()
    {
        var manualSize = AppMgrs.screen.ManualSize;
        var footerWidth = manualSize.x;

        // The width is split into eight cells rounded up; a 1334-wide screen gives 166.75, so each
        // cell is 167.
        var separatorWidth = Mathf.Ceil(footerWidth / 8f);

        if (!Cache.user.param.isTutorialEnd)
        {
            // During the tutorial, each cover sprite is resized to one cell so it fits over its
            // button.
            foreach (FooterButtonTable tableEntry in coverTable)
            {
                tableEntry.Value.width = (int)separatorWidth;
            }
        }

        // Giving both grids the same cell width keeps separators aligned with icons, and
        // Reposition applies the new width.
        sepaGrid.cellWidth = separatorWidth;
        iconGrid.cellWidth = separatorWidth;

        sepaGrid.Reposition();
        iconGrid.Reposition();
    }

    public void UpdateAnchor()
    {
        // Null when unassigned; an empty array simply loops zero times.
        if (selfAnchorUpdate == null)
            return;

        foreach (SelfAnchorUpdateComponent anchorComponent in selfAnchorUpdate)
        {
            anchorComponent.UpdateAllAnchor();
        }
    }

    public void SwitchFooter()
    {
        if (tweenAnimator == null)
            return;

        // Flips the open state on this footer's own animator through ActivateHeader; isFooterOpen
        // is not updated here.
        bool isActive = tweenAnimator.GetBool(boolKeyActivate);
        ActivateHeader(!isActive);
    }

    public void ActivateHeader(bool isActive)
    {
        if (tweenAnimator == null)
            return;

        tweenAnimator.SetBool(boolKeyActivate, isActive);
    }

    public void ActivateFooter(bool active)
    {
        if (tweenAnimator == null)
            return;

        if (active)
        {
            // Copies the current open state into HasMenu before firing Activate. Deactivating only
            // fires Inactivate and leaves both bools as they are.
            tweenAnimator.SetBool("HasMenu", tweenAnimator.GetBool(boolKeyActivate));
            tweenAnimator.SetTrigger("Activate");
        }
        else
        {
            tweenAnimator.SetTrigger("Inactivate");
        }
    }
    public void OnHome()
    {
        if (IsProcess())
            return;
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        AppMgrs.scene.Next(new HomePageDisplayOption(), new HomePanelDisplayOption());
    }

    public void OnLive()
    {
        if (IsProcess())
            return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        AppMgrs.scene.Next(new LiveDisplayOption(), new LiveSelectPanelDisplayOption());
    }

    public void OnStory()
    {
        if (IsProcess())
            return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // Story stays reachable during the tutorial, but it leads to the tutorial chapter select
        // instead of the part select.
        if (!Cache.user.param.isTutorialEnd)
        {
            AppMgrs.scene.Next(new TutorialStoryPageDisplayOption(), new TutorialChapterSelectPanelDisplayOption());
        }
        else
        {
            AppMgrs.scene.Next(new StoryPageDisplayOption(), new PartSelectPanelDisplayOption());
        }
    }

    public void OnMember()
    {
        if (IsProcess())
            return;

        // Until the tutorial ends, this button is ignored with no sound and no navigation, as are
        // OnAudition, OnShop and OnHall.
        if (!Cache.user.param.isTutorialEnd)
            return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        AppMgrs.scene.Next(new CharaPageDisplayOption(), new CharaTopPanelDisplayOption());
    }

    public void OnAudition()
    {
        if (IsProcess())
            return;

        if (!Cache.user.param.isTutorialEnd)
            return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        AppMgrs.scene.Next(new GachaDisplayOption(), new GachaTopDisplayOption());
    }

    public void OnShop()
    {
        if (IsProcess())
            return;

        if (!Cache.user.param.isTutorialEnd)
            return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        AppMgrs.scene.Next(new ShopDisplayOption(), new ShopTopPanelDisplayOption());
    }

    public void OnMenu()
    {
        if (IsProcess())
            return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // The menu opens as a dialog rather than a page change, and it works during the tutorial.
        DialogManager.Show<MenuDialogController>(false)
            .SetTitle(MST_MESSAGE.MENU.MENU_TITLE);
    }

    public void OnHall()
    {
        if (IsProcess())
            return;

        if (!Cache.user.param.isTutorialEnd)
            return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        var hallTopAndPreviewPanelOpt = new HallTopAndPreviewPanelOption();
        // The hall panel option is wrapped inside the page option and passed through the
        // single-argument Next.
        var hallPageOpt = new HallPageOption(hallTopAndPreviewPanelOpt);
        AppMgrs.scene.Next(hallPageOpt);
    }

    public void CloseModal()
    {
    }

    public void TutorialActivatePanel(MstTutorialData tutorialData)
    {
        // A null tutorialData leaves this empty, so every cover stays visible until the tutorial
        // ends.
        List<APP_DEFINE.PAGE_ID> avableIDList = new List<APP_DEFINE.PAGE_ID>();

        if (tutorialData != null)
        {
            avableIDList = tutorialData.avaiablePageIDs;
        }


        foreach (FooterButtonTable tableEntry in coverTable)
        {
            bool isActive = false;

            // After the tutorial, every cover is hidden. Before it, the FOOTER entry stays locked
            // and others unlock only if listed; a list holding just HOME hides HOME's cover and
            // shows all the rest.
            if (Cache.user.param.isTutorialEnd)
            {
                isActive = true;
            }
            else
            {
                if (tableEntry.Key != APP_DEFINE.PAGE_ID.FOOTER)
                {
                    isActive = avableIDList.Contains(tableEntry.Key);
                }
            }

            // The cover is shown when the button is not available.
            tableEntry.Value.SetActive(!isActive);
        }
    }

    public void ChangeTutorialPage(bool isTutorial)
    {
    }

    public void FooterButtonPush(Animator animator)
    {
        // Sets isPushed on the animator passed in by the UI event; FooterButtonRelease sets it
        // back to false.
        animator.SetBool("isPushed", true);
    }

    public void FooterButtonRelease(Animator animator)
    {
        animator.SetBool("isPushed", false);
    }

    void BuildupIconTextImages() {
        // Images load only when the resource database exists; otherwise the text images stay as
        // they are.
        if (ResourceSqlite.Instance.Exists) {
            this.textImageList.ForEach(e => {
                e.LoadImageTypeImage();
            });
        }
    }
}
