/*
 * Runs one play of the run game. ViewActionPrep loads the config, and its handler builds
 * RunGameParameter and then requests the map. The map handler initialises the map, player and
 * score, sets READY and calls ViewPreped. The start animation then moves status to PLAY, and
 * Update drives scrolling, column loading and held jumps only while in PLAY. Item contacts arrive
 * through CollisionItem, and the pause and banner dialogs switch between PLAY and STOP. The game
 * ends either at the stage end, with an ending scroll and a result dialog, or through GameOver
 * when a hazard is hit.
 */
using System;
using System.Collections;
using UnityEngine;

public class RunGamePanelController : PanelController
{
    /// <summary>
    /// Only PLAY runs the per-frame work in Update and accepts collisions; STOP marks an open pause
    /// dialog, and NONE is set once the game is ending.
    /// </summary>
    enum RUN_GAME_STATUS
    {
        NONE,
        READY,
        START_ANIM,
        PLAY,
        STOP
    }

    [SerializeField]
    private RunGameMapManager mapMgr;
    [SerializeField]
    private RunGameScoreManager scoreMgr;
    [SerializeField]
    private RunGamePlayerController playerController;

    [SerializeField]
    private new Animation animation;

    [SerializeField]
    private GameImageView banner;
    [SerializeField]
    private GameObject objStopButton;
    [SerializeField]
    private ButtonComponent bannerButton;

    private RUN_GAME_STATUS status;

    private RunGameParameter gameParameter;

    /// <summary>
    /// Divided by gridWidth in RunGameParameter to get gridX, the number of columns per screen.
    /// </summary>
    private const int DISPLAY_WIDTH = 1140;
    private const int DISPLAY_HEIGHT = 720;
    /// <summary>
    /// Item collision checks compare the entering collider's name against this value through
    /// RunGameParameter.playerName.
    /// </summary>
    private const string PLAYER_NAME = "Player";
    /// <summary>
    /// Background tile width, used by RunGameMapManager for tile recycling and for the finish
    /// thresholds.
    /// </summary>
    private const int BACK_WIDTH = 1476;

    private const string START_KEY = "startGame";
    private const string SP_START_KEY = "spStartGame";
    private const string END_KEY = "endGame";

    /// <summary>
    /// isTap is true while a jump started by a press is still held; tapTime is how long extra force
    /// has been added so far.
    /// </summary>
    private bool isTap;
    private float tapTime;

    private int getSpoonCount;
    private int getPuddingCount;
    private bool isSpMode;

    protected override void ViewActionPrep()
    {
        ResorceAccess();
    }

    private void ResorceAccess()
    {
        var resourceAccess = new ResourceAccess(
        APP_DEFINE.FILE.RESOURCE_TYPE.RUNGAME_CONFIG,
        APP_DEFINE.FILE.RUN_GAME_CONFIG_NAME,
        ResponseSuccessConfig
        );

        AppMgrs.access.AccessSet(resourceAccess, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
    }

    private void ResponseSuccessConfig(ResourceAccess access, byte[] data)
    {
        var serializedStr = System.Text.Encoding.UTF8.GetString(data);
        var deserializedObj = MiniJsonData.Deserialize(serializedStr);

        // The parameter must exist before the map is requested, because ResponseSuccessMap passes
        // it to the map and the player.
        this.gameParameter = new RunGameParameter(deserializedObj, DISPLAY_WIDTH, PLAYER_NAME, BACK_WIDTH);

        var resourceAccess = new ResourceAccess(
        APP_DEFINE.FILE.RESOURCE_TYPE.RUNGAME_CONFIG,
        APP_DEFINE.FILE.RUN_GAME_MAP_NAME,
        ResponseSuccessMap
        );

        AppMgrs.access.AccessSet(resourceAccess, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
    }

    private void ResponseSuccessMap(ResourceAccess access, byte[] data)
    {
        var serializedStr = System.Text.Encoding.UTF8.GetString(data);

        var playCount = Cache.kvsUser.runGamePlayCount;
        var forceSp = (panelDispOpt as RunGamePanelDisplayOption).isForceSP;
        // SP mode is on when the cached play count is exactly 6; otherwise it follows the panel
        // option's isForceSP.
        isSpMode = playCount == 6 ? true : forceSp;
        // CollisionItem is handed to the pooled item views, so item contacts come back to this
        // controller.
        mapMgr.Init(gameParameter, serializedStr, isSpMode, CollisionItem);

        playerController.CreatePlayer(gameParameter, isSpMode);
        scoreMgr.InitScore();

        UtilComponent.SetActive(objStopButton, false);

        status = RUN_GAME_STATUS.READY;

        getSpoonCount = 0;
        getPuddingCount = 0;

        SetBanner();
        ViewPreped();
    }

    private void SetBanner()
    {
        // Random.Range with ints excludes the upper bound, so bannerIndex runs from 1 to
        // bannerCount.
        var bannerIndex = UnityEngine.Random.Range(0, gameParameter.bannerCount)+1;
        banner.LoadImageName("run_game/banner_" + bannerIndex + ".png");

        // Only banners with a configured URL get a tap action.
        if (gameParameter.canTapBannerUrls.ContainsKey(bannerIndex))
        {
            Action action = () =>
            {
                // Taps are ignored while a process runs or outside PLAY; otherwise the game pauses
                // the same way as OnTapStop before asking whether to open the URL.
                if (IsProcess())
                    return;

                if (status != RUN_GAME_STATUS.PLAY)
                {
                    return;
                }

                status = RUN_GAME_STATUS.STOP;
                playerController.PausePlayer();
                playerController.SetAnimation(RunGamePlayerController.ANIMATION_TYPE.IDLE);

                Action closeAction = () =>
                {
                    // Resumes only if the game is still paused, so a state change made while the
                    // dialog was open is not overridden.
                    if (status != RUN_GAME_STATUS.STOP)
                    {
                        return;
                    }

                    status = RUN_GAME_STATUS.PLAY;
                    playerController.SetAnimation(RunGamePlayerController.ANIMATION_TYPE.RUN);
                    playerController.ResumePlayer();
                };

                var url = gameParameter.canTapBannerUrls[bannerIndex];
                DialogManager.Show<RunGameStandardDialog>(false)
                .SetMessage(MST_MESSAGE.RUN_GAME.TO_URL)
                .SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (_) =>
                {
                    // After the URL opens, the game stays paused behind the pause dialog, and its
                    // cancel button resumes play.
                    Application.OpenURL(url);
                    DialogManager.Show<RunGamePauseDialog>(false)
                    .SetData(new object[]
                            {
                                scoreMgr.score,
                                getSpoonCount,
                                getPuddingCount
                            })
                    .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (__) =>
                    {
                        if (status != RUN_GAME_STATUS.STOP)
                        {
                            return;
                        }

                        status = RUN_GAME_STATUS.PLAY;
                        playerController.SetAnimation(RunGamePlayerController.ANIMATION_TYPE.RUN);
                        playerController.ResumePlayer();
                    });
                })
                .SetCancelButton(MESSAGE_DEFINE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL, (_) =>
                {
                    closeAction();
                })
                .SetCloseAction((_) =>
                {
                    closeAction();
                });
            };
            bannerButton.BtnInit(action);
        }
    }

    protected override void ViewActionWillApper()
    {
        StartCoroutine(PlayStartAnimation());
    }

    IEnumerator PlayStartAnimation()
    {
        status = RUN_GAME_STATUS.START_ANIM;

        var animationKey = string.Empty;
        if (isSpMode)
        {
            animationKey = SP_START_KEY;
        }
        else
        {
            animationKey = START_KEY;
        }

        animation.Play(animationKey);

        while(animation.isPlaying)
        {
            yield return null;
        }

        StartGame();
        ViewDidApper();
    }

    public void StartGame()
    {
        UtilComponent.SetActive(objStopButton, true);

        status = RUN_GAME_STATUS.PLAY;

        this.isTap = false;
        // Clears any press made before play began, so no jump force carries over.
        this.tapTime = 0f;
    }

    public void ChangeSpTime()
    {
        // Switches the music to the SP track and puts the player into SP mode.
        AppMgrs.audio.PlayBgm(APP_DEFINE.BGM_ID.RUN_GAME_SP);
        playerController.SetSpMode();
    }

    void Update()
    {
        switch (status)
        {
            case RUN_GAME_STATUS.PLAY:
                this.PlayStateCheck();
                break;
        }
    }

    private void PlayStateCheck()
    {
        // Reaching the stage end switches status to NONE before the ending coroutine starts, so
        // this branch runs once.
        if (mapMgr.isStageFinish)
        {
            status = RUN_GAME_STATUS.NONE;
            StartCoroutine(this.PlayEndAnimation());
            return;
        }

        // The end marker is shown once, one background width before the stage end.
        if(mapMgr.isFinishBefore && !mapMgr.isEndObjectActive)
        {
            mapMgr.isEndObjectActive = true;
            UtilComponent.SetActive(mapMgr.EndObject, true);
        }

        mapMgr.ScrollMap();
        mapMgr.CheckReadPosition();

        // While the press is held, jump force is added each frame until tapTime reaches
        // longTapTime; for example, longTapTime 0.3 at 60 fps gives about 18 frames of force.
        if (this.isTap && this.tapTime < gameParameter.longTapTime)
        {
            this.tapTime += Time.deltaTime;
            playerController.AddJumpForce();
        }
    }

    private IEnumerator PlayEndAnimation()
    {
        playerController.SetLoopFace(RunGamePlayerController.FACE_TYPE.DECISION);
        UtilComponent.SetActive(this.objStopButton, false);

        // The map keeps scrolling at half speed until it has moved one background width past the
        // stage end.
        while(!mapMgr.isScrollFinish)
        {
            mapMgr.EndingScroll();
            yield return null;
        }

        animation.Play(END_KEY);

        while (animation.isPlaying)
        {
            yield return null;
        }

        UtilComponent.SetActive(playerController.gameObject, false);

        ShowResultModal();
    }

    private void ShowResultModal()
    {
        status = RUN_GAME_STATUS.NONE;

        var gameResult = 2;

        // 1:NONE 2:SILVER 3:GOLD
        var medal = 2;

        // Reaching clearScore raises the medal from 2 to 3.
        if(scoreMgr.score >= gameParameter.clearScore)
        {
            medal = 3;
        }

        // The data order is result value, score, spoon count, pudding count and medal, the same as
        // in GameOver.
        DialogManager.Show<RunGameResultDialog>(false).SetData(new object[]
        {
            gameResult,
            scoreMgr.score,
            getSpoonCount,
            getPuddingCount,
            medal
        });
    }

    public void OnPressScreen()
    {
        // Vertical speed is rounded to 2 decimals so that tiny physics residue still counts as
        // standing still.
        double velocity = playerController.rigidbody.velocity.y;
        var velocityY = (float)System.Math.Round(velocity, 2);

        // A jump needs a standing player (rounded vertical speed of 0 and on the ground) during
        // PLAY; holding the press then adds force in PlayStateCheck.
        if(velocityY == 0 && status == RUN_GAME_STATUS.PLAY && playerController.collisionComp.isGround)
        {
            playerController.SetAnimation(RunGamePlayerController.ANIMATION_TYPE.JUMP);
            playerController.JumpPlayer();
            this.isTap = true;
        }
    }

    public void OnReleaseScreen()
    {
        if(status == RUN_GAME_STATUS.PLAY)
        {
            this.isTap = false;
            this.tapTime = 0f;
        }
    }

    public void OnTapStop()
    {
        // Pauses only from PLAY and only when no process is running; STOP freezes Update and
        // collisions until the pause dialog's cancel button resumes play.
        if (IsProcess())
            return;

        if (status != RUN_GAME_STATUS.PLAY)
        {
            return;
        }

        status = RUN_GAME_STATUS.STOP;
        playerController.PausePlayer();
        playerController.SetAnimation(RunGamePlayerController.ANIMATION_TYPE.IDLE);

        DialogManager.Show<RunGamePauseDialog>(false)
            .SetData(new object[]
                    {
                        scoreMgr.score,
                        getSpoonCount,
                        getPuddingCount
                    })
            .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (_) =>
            {
                if (status != RUN_GAME_STATUS.STOP)
                {
                    return;
                }

                status = RUN_GAME_STATUS.PLAY;
                playerController.SetAnimation(RunGamePlayerController.ANIMATION_TYPE.RUN);
                playerController.ResumePlayer();
            });
    }

    private void CollisionItem(RunGameItemView itemView)
    {
        // Contacts are ignored outside PLAY, so nothing reacts after game over, during the ending
        // or while paused.
        if(status != RUN_GAME_STATUS.PLAY)
        {
            return;
        }

        var type = itemView.collisionComp.itemType;

        switch(type)
        {
            case RunGameItemView.RUN_GAME_ITEM_TYPE.JUMP:
                {
                    double velocity = playerController.rigidbody.velocity.y;
                    var velocityY = (float)System.Math.Round(velocity, 2);

                    // The jump pad fires only when the player is not rising (rounded vertical
                    // speed ≤ 0).
                    if(velocityY <= 0)
                    {
                        itemView.JumpAnimation();
                        playerController.ForceJump();
                    }
                }
                break;
            case RunGameItemView.RUN_GAME_ITEM_TYPE.GEYSER:
                if (!isSpMode)
                {
                    StartCoroutine(GameOver());
                }
                break;
            case RunGameItemView.RUN_GAME_ITEM_TYPE.ZOMBIE:
            case RunGameItemView.RUN_GAME_ITEM_TYPE.DEVIL:
                // In SP mode, enemies are knocked down instead of ending the game.
                if(isSpMode)
                {
                    StartCoroutine(itemView.PlayEnemyDown());
                }
                else
                {
                    StartCoroutine(GameOver());
                }
                break;
            case RunGameItemView.RUN_GAME_ITEM_TYPE.SPOONE:
                ++getSpoonCount;
                GetItem(itemView);
                break;
            case RunGameItemView.RUN_GAME_ITEM_TYPE.PUDDING:
                ++getPuddingCount;
                GetItem(itemView);
                break;
        }
    }

    private void GetItem(RunGameItemView itemView)
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.RUN_GAME_GET_ITEM);

        playerController.SetFace(RunGamePlayerController.FACE_TYPE.SMILE, 1f);

        var addScore = 0;

        switch(itemView.collisionComp.itemType)
        {
            case RunGameItemView.RUN_GAME_ITEM_TYPE.SPOONE:
                addScore += this.gameParameter.spoonScore;
                break;
            case RunGameItemView.RUN_GAME_ITEM_TYPE.PUDDING:
                addScore += this.gameParameter.puddingScore;
                break;
        }

        // Called with false for the pickup score and with true for the group bonus.
        this.scoreMgr.InitScoreView(addScore, false);

        // If the item belongs to a group, its remaining count in ItemGroupDict drops, and taking
        // the last one adds groupScore as well; for example, the last spoon of a group, with
        // spoonScore 10 and groupScore 50, adds 60.
        if(itemView.itemGroupNo != 0)
        {
            --mapMgr.ItemGroupDict[itemView.itemGroupNo];

            var count = mapMgr.ItemGroupDict[itemView.itemGroupNo];

            if(count == 0)
            {
                addScore += this.gameParameter.groupScore;
                this.scoreMgr.InitScoreView(this.gameParameter.groupScore, true);
            }
        }

        this.scoreMgr.AddScore(addScore);
        // The pickup is hidden at once; its view returns to the pool when its column is passed.
        UtilComponent.SetActive(itemView.gameObject, false);
    }

    private IEnumerator GameOver()
    {
        // Setting NONE first stops Update and any further collisions from acting.
        status = RUN_GAME_STATUS.NONE;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.RUN_GAME_DEAD);

        playerController.PausePlayer();
        playerController.SetFace(RunGamePlayerController.FACE_TYPE.DAMAGE, 1f);
        playerController.SetAnimation(RunGamePlayerController.ANIMATION_TYPE.DEAD);

        // Waits a frame after setting DEAD, then waits until IsEndAnim, before showing the result.
        yield return null;

        while (!playerController.IsEndAnim())
        {
            yield return null;
        }

        // Uses the same layout as ShowResultModal, with medal value 1.
        DialogManager.Show<RunGameResultDialog>(false).SetData(new object[]
        {
            2,
            scoreMgr.score,
            getSpoonCount,
            getPuddingCount,
            1
        });
    }

    public void PlayAnim(RunGamePlayerController.ANIMATION_TYPE type)
    {
        playerController.SetAnimation(type);
    }

    public void SetFace(RunGamePlayerController.FACE_TYPE type)
    {
        playerController.SetLoopFace(type);
    }
}
