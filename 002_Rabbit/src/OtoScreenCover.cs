/*
 * Runs a full-screen cover through a four-state cycle, playing named clips on the attached
 * Animation for each change. FadeIn and Uncover start only from COVERED, and FadeOut only from
 * UNCOVERED; calls in any other state are ignored. Transitions finish only when DidFadeIn or
 * DidFadeOut is called, and each of those acts only in the matching fading state. State starts
 * from InitialState in Awake.
 */
using UnityEngine;
[RequireComponent(typeof(Animation))]
public class OtoScreenCover : MonoBehaviour
{
      public enum STATE
      {
	    COVERED,
	    FADING_IN,
	    UNCOVERED,
	    FADING_OUT
      }

      public STATE InitialState = STATE.COVERED;
      public STATE State
      {
	    get; protected set;
      }
      public bool Covered
      {
	    get
	    {
		  return State == STATE.COVERED;
	    }
      }
      public bool Uncovered
      {
	    get
	    {
		  return State == STATE.UNCOVERED;
	    }
      }
      public Animation _animation;
      public string FadeInAnimationName = "ScreenCover.FadeIn";
      public string FadeOutAnimationName = "ScreenCover.FadeOut";
      public string UncoverAnimationName = "ScreenCover.Uncover";
      public float FadeInLength
      {
	    get
	    {
		  var anim = _animation[FadeInAnimationName];
		  return anim.length;
	    }
      }
      public float FadeOutLength
      {
	    get
	    {
		  var anim = _animation[FadeOutAnimationName];
		  return anim.length;
	    }
      }

      void Awake()
      {
	    State = InitialState;
      }

      public void DidFadeIn(){
	    if (State == STATE.FADING_IN) {
		  State = STATE.UNCOVERED;
		  // The cover object is switched off once uncovered, which is why FadeOut switches it back
		  // on before playing its clip.
		  gameObject.SetActive(false);
	    }
      }
      public void DidFadeOut(){
	    if (State == STATE.FADING_OUT) {
		  State = STATE.COVERED;
	    }
      }
      public void FadeIn(){
	    if (State != STATE.COVERED) {
		  return;
	    }
	
	    State = STATE.FADING_IN;
	    _animation.Play(FadeInAnimationName);
      }
      public void FadeOut(){
	    if (State != STATE.UNCOVERED) {
		  return;
	    }
	
	    State = STATE.FADING_OUT;
	    gameObject.SetActive(true);
	    _animation.Play(FadeOutAnimationName);
      }
      public void Uncover(){
	    if (State != STATE.COVERED) {
		  return;
	    }
	
	    // Uncover differs from FadeIn only in the clip it plays, so DidFadeIn also completes it.
	    State = STATE.FADING_IN;
	    _animation.Play(UncoverAnimationName);
      }
}
