/*
 * Plays motions on a Spine skeleton. SetSkeletonAnimation installs a data asset with the LF skin,
 * resets and reinitialises it, then subscribes a Complete handler that sends the skeleton back to
 * the idle motion whenever a non-looping track ends. ChangeMotion looks motion ids up in the
 * avatar motion master table and loops only the idle id, so its other motions fall back to idle on
 * completion. RunMotion plays a named animation on track 0, looping.
 */
using Spine.Unity;
using UnityEngine;

namespace Rabbit.Helper.Chara
{
  public class SpineAnimator : MonoBehaviour
  {
    [SerializeField]
    private SkeletonAnimation _skeletonAnimation;
    
    private const string LeftSkin = "LF";

    private const int IdleMotionId = 3;
    private const int LastMotionId = 8;

    public void SetSkeletonAnimation(SkeletonDataAsset skeletonDataAsset)
    {
      _skeletonAnimation.skeletonDataAsset = skeletonDataAsset;
      _skeletonAnimation.initialSkinName = LeftSkin;

      foreach (var atlasAsset in _skeletonAnimation.skeletonDataAsset.atlasAssets)
      {
        // Resetting the atlases and data clears cached state, so Initialize(true) rebuilds from
        // the newly assigned asset.
        atlasAsset.Reset();
      }
      _skeletonAnimation.SkeletonDataAsset.Reset();
      _skeletonAnimation.Initialize(true);

      // Whenever a non-looping track animation completes, the avatar returns to the idle motion.
      _skeletonAnimation.AnimationState.Complete += (state, trackIndex, loopCount) =>
      {
        var entry = state.GetCurrent(trackIndex);
        // Looping entries keep playing; only finished one-shot motions return to idle.
        if (entry != null && entry.Loop) { return; }
        ChangeMotion(IdleMotionId);
      };
      ChangeMotion(IdleMotionId);
    }
    
    public Vector2 GetSize()
    {
      var w = _skeletonAnimation.Skeleton.Data.Width;
      var h = _skeletonAnimation.Skeleton.Data.Height;
      // Skeleton bounds scaled by the data asset's scale.
      return new Vector2(w, h) * _skeletonAnimation.SkeletonDataAsset.scale;
    }

    public void RunMotion(string motionName)
    {
      StopMotion();
      _skeletonAnimation.AnimationState.SetAnimation(0, motionName, true);
    }

    public void StopMotion()
    {
      _skeletonAnimation.AnimationState.ClearTrack(0);
      _skeletonAnimation.Skeleton.SetToSetupPose();
    }

    public void ChangeMotionRandom()
    {
      StopMotion();
      // The int upper bound of Random.Range is exclusive, so ids 1 through 8 are possible.
      ChangeMotion(UnityEngine.Random.Range(1 , LastMotionId + 1));
    }

    public void ChangeMotion(int motionId)
    {
      if (_skeletonAnimation == null) { return; }
      
      MstAvatarMotion avatarMotion;
      // Unknown ids are ignored and the current animation keeps playing.
      if (Cache.mst.AvatarMotion.TryGetValue(motionId, out avatarMotion))
      {
        var loop = motionId == IdleMotionId;
        _skeletonAnimation.skeleton.SetToSetupPose();
        _skeletonAnimation.AnimationState.SetAnimation(0, avatarMotion.FileName, loop);
      }
    }
  }
}
