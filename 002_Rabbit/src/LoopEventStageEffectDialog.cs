/*
 * Drives a loop event story scene from records keyed by sequence number, which SetData takes. Each
 * SetDisplay call completes pending tweens, takes the previous step's made animation to its end,
 * applies the record for the current sequence, and advances the sequence. Applying a record sets
 * the animator flags, runs BGM and movement commands, and updates the message, balloon color and
 * tail, and avatar motions. Once the sequence passes the last record's sequenceNo, the balloons
 * and message are hidden and the EndAnim bool is set. The serializable pair classes give the
 * inspector int-keyed entries for colors, avatar animators and tweens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class LoopEventStageEffectFrameColorPair : Serialize.KeyAndValue<int, Color>
{
    public LoopEventStageEffectFrameColorPair(int key, Color value) : base(key, value)
    {
    }
}

[Serializable]
public class AvatarAnimatiorPair : Serialize.KeyAndValue<int, AvatarAnimator>
{
    public AvatarAnimatiorPair(int key, AvatarAnimator value) : base(key, value)
    {
    }
}

[Serializable]
public class AvatarTweenPositionPair : Serialize.KeyAndValue<int, TweenPosition>
{
    public AvatarTweenPositionPair(int key, TweenPosition value) : base(key, value)
    {
    }
}

/// <summary>
/// Loopイベント深淵演出モーダルのコントローラークラス
/// </summary>
public class LoopEventStageEffectDialog : EventAnimDialogController
{
	[SerializeField]
    private UILabel messageLabel;

    [SerializeField]
    private List<AnimatedColor> balloonFrameColorList;
    
    [SerializeField]
    private AvatarAnimatiorPair[] avatarAnimatorPair;

    [SerializeField]
    private GameObject balloonNormalObject;

    [SerializeField]
    private Transform balloonTailTransform;

    /// <summary>
    /// Horizontal bounds for the balloon tail. The tail follows the speaking avatar's x but is
    /// clamped into this range.
    /// </summary>
    [SerializeField]
    private float tailLeftMaxValue;

    [SerializeField]
    private float tailRightMaxValue;

    [SerializeField]
    private GameObject balloonAllObject;

    /// <summary>
    /// Move durations up to this value start the "N02,true" motion and longer ones start
    /// "N01,true"; a zero duration starts neither.
    /// </summary>
    [SerializeField]
    private float runDurationThreshold = 1.0f;

    /// <summary>
    /// Looked up with First by actor id to color every balloon frame, so each actor id in the scene
    /// data, including 0, needs an entry.
    /// </summary>
    [SerializeField]
    private LoopEventStageEffectFrameColorPair[] frameColorPair;

    private Dictionary<int, MstEventStorySceneData> storyDataDictionary;

    /// <summary>
    /// Keys read from a scene record's ParameterData.
    /// </summary>
    private const string MST_EVENT_STORY_SCENE_PARAMETER_BGM_ID 	= "bgmId";
    private const string MST_EVENT_STORY_SCENE_PARAMETER_BGM_MODE 	= "mode";
    private const string MST_EVENT_STORY_SCENE_PARAMETER_ANIM 		= "playMadeAnimation";
    private const string MST_EVENT_STORY_SCENE_PARAMETER_MOVE 		= "move";

    /// <summary>
    /// Keys read from each entry of the move JSON.
    /// </summary>
    private const string MST_EVENT_STORY_SCENE_PARAMETER_ACTOR 				= "actor";
    private const string MST_EVENT_STORY_SCENE_PARAMETER_CHARA_POSITION 	= "chara_position";
    private const string MST_EVENT_STORY_SCENE_PARAMETER_DURATION 			= "duration";
    private const string MST_EVENT_STORY_SCENE_PARAMETER_STOP_DIRECTION 	= "stop_direction";

    private const string ANIMATOR_PARAMETER_END                 = "EndAnim";
    private const string ANIMATOR_PARAMETER_PLAY_MADE_ANIMATION = "PlayMadeAnimation";
    private const string ANIMATOR_PARAMETER_MADE_ANIMATION_ID   = "MadeAnimationId";

    /// <summary>初期化処理</summary>
    /// <param name="args">引数</param>
    public override DialogController SetData(params object[] args)
    {
        this.storyDataDictionary = this.GetArgs<Dictionary<int, MstEventStorySceneData>>(0, args);
        return this;
    }

    public void SetDisplay()
    {
        //演出の派生が全て終わったら、早々にendにする。
        if (this.sequence > this.storyDataDictionary.Last().Value.sequenceNo)
        {
            balloonAllObject.SafeActive(false);        //途中でもmessageのテキストが消えなかったので
            balloonNormalObject.SafeActive(false);     //途中でもmessageのテキストが消えなかったので
            this.messageLabel.SafeActive(false);        //終了時と終了後の再生時(機械的に)に文章を消す
            
            myAnimator.SetBool(ANIMATOR_PARAMETER_END, true);
        }
        else
        {
            // Completing every tween with callbacks snaps avatars still moving from the previous
            // step to their destinations and runs their finishing code, including the depth
            // restore, before new commands start.
            DOTween.CompleteAll(true);

            // When the previous step played a made animation, the current animator state is jumped
            // to normalized time 1, its end.
            if (this.storyDataDictionary.ContainsKey(this.sequence - 1) && this.storyDataDictionary[this.sequence - 1].ParameterData != null)
            {
                if (this.storyDataDictionary[this.sequence - 1].ParameterData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_ANIM))
                {
                    var currentAnimStateHash = myAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash;
                    this.myAnimator.Play(currentAnimStateHash, 0, 1.0f);
                }
            }
            
            //この数値まで入った時に、テキストを表示させる
            if (this.storyDataDictionary.ContainsKey(this.sequence))
            {
                var currentStorySceneData = this.storyDataDictionary[this.sequence];
                
                if (currentStorySceneData.ParameterData != null && currentStorySceneData.ParameterData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_ANIM))
                {
                    myAnimator.SetBool(ANIMATOR_PARAMETER_PLAY_MADE_ANIMATION, true);
                    myAnimator.SetInteger(ANIMATOR_PARAMETER_MADE_ANIMATION_ID, (int) currentStorySceneData.ParameterData[MST_EVENT_STORY_SCENE_PARAMETER_ANIM]);
                }
                else
                {
                    myAnimator.SetBool(ANIMATOR_PARAMETER_PLAY_MADE_ANIMATION, false);
                }

                if (currentStorySceneData.ParameterData != null)
                {
                    this.ExecuteCommand(currentStorySceneData);
                }

                var avatarId = currentStorySceneData.actorId;
                this.messageLabel.text = currentStorySceneData.message;
                this.balloonFrameColorList.ForEach(e => e.color = this.frameColorPair.First(colorPair => colorPair.Key == avatarId).Value);

                // Actor id 0 shows the all-object balloon; any other id shows the normal balloon,
                // whose tail tracks that avatar. Example: with limits -200 and 200, an avatar at x
                // -350 puts the tail at -200, and one at x 120 puts it at 120.
                var middleBalloonIsAlive = currentStorySceneData.actorId != 0;
                
                balloonAllObject.SafeActive(!middleBalloonIsAlive);
                balloonNormalObject.SafeActive(middleBalloonIsAlive);
                if (middleBalloonIsAlive)
                {
                    var avatorAnimator = this.avatarAnimatorPair.First(e => e.Key == avatarId);
                    if (avatorAnimator != null)
                    {
                        var avatorPos = avatorAnimator.Value.transform.localPosition;
                        var newTailVerPos = Mathf.Clamp(avatorPos.x, this.tailLeftMaxValue, this.tailRightMaxValue);
                        this.balloonTailTransform.localPosition = new Vector3(newTailVerPos, this.balloonTailTransform.localPosition.y);
                    }
                }
                
                AnimationEvent animationEvent = new AnimationEvent();
                // motionType is read in triples of actor id followed by two values, and the two
                // values are passed to the avatar joined by a comma. Example:
                // "1,N01,true,2,N03,false" gives avatar 1 "N01,true" and avatar 2 "N03,false". A
                // trailing group of fewer than three items is dropped by the integer division.
                var splitedMotionData = currentStorySceneData.motionType.Split(',');
                var stringBuilder = new System.Text.StringBuilder();

                for (var i = 0; i < splitedMotionData.Length / 3; i++)
                {
                    stringBuilder.Length = 0;
                    stringBuilder.Append(splitedMotionData[i * 3 + 1]).Append(",").Append(splitedMotionData[i * 3 + 2]);
                    animationEvent.stringParameter = stringBuilder.ToString();
                    
                    this.avatarAnimatorPair.First(e => e.Key == int.Parse(splitedMotionData[i * 3])).Value.SetAnimation(animationEvent);
                }
            }
            // Advances the sequence even when no record exists for the current number, so each gap
            // in sequence numbers is stepped over one call at a time.
            AnimEventNextSequence();
        }
    }
    
    /// <summary>
    /// Applies a record's commands: a BGM change when either bgmId or mode is present, and
    /// character moves when move is present.
    /// </summary>
    private void ExecuteCommand(MstEventStorySceneData currentStorySceneData)
    {
        if (currentStorySceneData.ParameterData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_BGM_ID) || currentStorySceneData.ParameterData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_BGM_MODE))
        {
            // Defaults are BGM 300 when only mode is given, and mode 1 when only bgmId is given.
            var bgmId = 300;
            if (currentStorySceneData.ParameterData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_BGM_ID))
            {
                bgmId = (int) currentStorySceneData.ParameterData[MST_EVENT_STORY_SCENE_PARAMETER_BGM_ID];
            }

            var mode = 1;
            if (currentStorySceneData.ParameterData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_BGM_MODE))
            {
                mode = (int) currentStorySceneData.ParameterData[MST_EVENT_STORY_SCENE_PARAMETER_BGM_MODE];
            }

            var audioSourceBase = AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.BGM);
            // Mode 1 stops the BGM and plays the new one at once with a near-instant fade in. Mode
            // 2 fades out over 0.5, then switches and fades in over 1.0. Mode 3 stops; mode 4
            // fades out over 1.0 and then stops; any other value does nothing.
            switch (mode)
            {
                case 1:
                    AppMgrs.audio.StopBgm();
                    audioSourceBase.FadeIn(0.01f);
                    AppMgrs.audio.PlayBgm(bgmId);
                    break;
                case 2:
                    audioSourceBase.FadeOut(0.5f, 0.0f, () =>
                    {
                        AppMgrs.audio.StopBgm();
                        AppMgrs.audio.PlayBgm(bgmId);
                        audioSourceBase.FadeIn(1.0f);
                    });
                    break;
                case 3:
                    AppMgrs.audio.StopBgm();
                    break;
                case 4:
                    audioSourceBase.FadeOut(1.0f, 0.0f, () =>
                    {
                        AppMgrs.audio.StopBgm();
                    });
                    break;
                default:
                    break;
            }
        }

        if (currentStorySceneData.ParameterData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_MOVE))
        {
            // The move parameter is a JSON string holding a list of entries, one per character to
            // move.
            var moveData = MiniJsonData.Deserialize((string) currentStorySceneData.ParameterData[MST_EVENT_STORY_SCENE_PARAMETER_MOVE]);
            
            foreach (AppData charaMoveData in moveData)
            {
                var avatar = avatarAnimatorPair.First(e => e.Key == (int) charaMoveData[MST_EVENT_STORY_SCENE_PARAMETER_ACTOR]).Value;
                var avatarTransform = avatar.transform;

                //移動する場なら、移動先を代入、(x移動、x移動の場合、)移動終わり時の座標を代入。
                Vector3 destination = charaMoveData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_CHARA_POSITION)
                                          ? Cache.mst.charaPosition[(int) charaMoveData[MST_EVENT_STORY_SCENE_PARAMETER_CHARA_POSITION]].position
                                          : avatarTransform.localPosition;
                    
                // Faces the character toward the destination: the flag passed to Flip is true when
                // moving to a larger x.
                if (avatarTransform.localPosition.x != destination.x)
                {
                    var flip = avatarTransform.localPosition.x < destination.x;
                    avatar.Flip(flip);
                }   
                
                // Duration defaults to 0, which gives a zero-length tween and skips both motion
                // changes.
                float duration = !charaMoveData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_DURATION) ? 0 : (float) charaMoveData[MST_EVENT_STORY_SCENE_PARAMETER_DURATION];

                AnimationEvent animationEvent = new AnimationEvent();

                if (duration != 0)
                {
                    animationEvent.stringParameter = duration <= this.runDurationThreshold ? "N02,true" : "N01,true";

                    avatar.SetAnimation(animationEvent);
                }

                var avatarUiRenderer = avatar.gameObject.GetComponent<UIUnityRenderer>();
                // Raised by one during the move and lowered by one again on completion.
                avatarUiRenderer.depth += 1;
                avatarTransform.DOLocalMove(new Vector3(destination.x, destination.y), duration).SetEase(Ease.Linear).OnComplete(() =>
                {
                    avatarTransform.localPosition = new Vector3(destination.x, destination.y);
                    if (duration != 0)
                    {
                        // Only moves that started a motion switch to "N03,true" on arrival.
                        animationEvent.stringParameter = "N03,true";
                        
                        avatar.SetAnimation(animationEvent);
                    }

                    avatarUiRenderer.depth -= 1;
                    
                    if (charaMoveData.ContainsKey(MST_EVENT_STORY_SCENE_PARAMETER_STOP_DIRECTION))
                    {
                        // "RF" passes true to Flip, and any other value passes false.
                        var direction = (string) charaMoveData[MST_EVENT_STORY_SCENE_PARAMETER_STOP_DIRECTION];
                        avatar.Flip(direction.Equals("RF"));
                    }
                });
            }
        }
    }
}
