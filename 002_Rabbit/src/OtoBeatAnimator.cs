/*
 * Drives an Animator or legacy Animation component in step with a tempo. Initialize picks
 * whichever component is present, sets its playback speed from the tempo times beatRate, and
 * starts playback. UpdateBeatTiming must then be called repeatedly with a time value. When that
 * value stops changing, the animation is frozen at speed 0; when it moves again, the beat speed is
 * restored.
 */
using UnityEngine;

public class OtoBeatAnimator : OtoBeatSyncBehaviour
{
    private enum STATE
    {
        WAIT,
        PLAY,
        PAUSE,
    }
    private enum TYPE
    {
        ANIMATION,
        ANIMATOR,
    }
    TYPE		type;
    private Animation	myAnimation;
    private Animator	myAnimator;
    private int		prevTime;
    private STATE	playState;

    public float	beatRate = 0.5f; //1拍で次の拍になるまでのスピード １ - 1拍じゃなくて　0.5 -> 2拍 2 -> 0.5 拍

    /// <summary>
    /// An Animator on the same GameObject takes priority, and the legacy Animation is looked up
    /// only when no Animator exists.
    /// </summary>
    public void		Initialize( int samplerPerFrame ){
	playState	= STATE.WAIT;
	
	myAnimator	= GetComponent<Animator>();
	if( myAnimator != null ){
	    type	= TYPE.ANIMATOR;
	}
	else {
	    myAnimation	= GetComponent<Animation>();
	    if( myAnimation != null ){
		type	= TYPE.ANIMATION;
	    }
	}

	var speed	= _tempo.InvSecondsPerBeat * beatRate;
	SetSpeed( (float)speed );
	
	Play();
    }

    private void SetSpeed( float speed ){
	if( type == TYPE.ANIMATOR ){
	    myAnimator.speed	= speed;
	}
	else if( type == TYPE.ANIMATION ){
	    foreach( AnimationState animState in myAnimation ){
		animState.speed	= speed;
	    }
	}
    }

    private void Play(){
	if( type == TYPE.ANIMATOR ){
	    myAnimator.Play( "beatSynck" );
	}
	else if( type == TYPE.ANIMATION ){
	    myAnimation.Play();
	}
	playState	= STATE.PLAY;
    }

    public void UpdateBeatTiming( int time ){
	if( time == prevTime ){
	    if( playState == STATE.PLAY ){
		playState	= STATE.PAUSE;
		SetSpeed( 0f );
	    }
	}
	else {
	    if( playState == STATE.PAUSE ){
		playState	= STATE.PLAY;
		var speed	= _tempo.InvSecondsPerBeat * beatRate;
		SetSpeed( (float)speed );
	    }
	}

	prevTime	= time;
    }
}
