/*
 * Shows the current combo on a main counter and marks milestones on two sub counters through
 * animator triggers. The counter appears once the combo reaches 5. Below that, the animator flag
 * is cleared and the milestone thresholds next and next2 are reset to their configured steps.
 */
using UnityEngine;

public class OtoComboCounter : MonoBehaviour
{
    public Animator     comboAnimator;
    public OtoCounter4  mainCounter;
    public OtoCounter4  subCouter;
    public OtoCounter4  subCouter2;
    public OtoManualParticleBase subParticle2;
    public int   subCountApearValue	= 10;
    public int   subCountApearValue2	= 50;

    /// <summary>
    /// Upcoming milestone values: next advances by subCountApearValue and next2 by
    /// subCountApearValue2, each by only one step per update.
    /// </summary>
    private int	next;
    private int	next2;

    public void InitComboCounter(){
	mainCounter.Initialize();
	mainCounter.Value		= 999;
	mainCounter.UpdateDigitsImmediately();

	subCouter.Initialize();
	subCouter.Value		= 999;
	subCouter.UpdateDigitsImmediately();

	subCouter2.Initialize();
	subCouter2.Value		= 999;
	subCouter2.UpdateDigitsImmediately();

	next	= subCountApearValue;
	next2	= subCountApearValue2;
    }

    const string isActive   = "isActive";
    const string countUp1   = "countUp_1";
    const string countUp2   = "countUp_2";
    const string countUp3   = "countUp_3";
    public void UpdateCounter( int val ){
	bool active = 5 <= val ? true : false;

	if( gameObject.activeSelf == false ){
	    if( active == true ){
		gameObject.SetActive( true );
	    }
	}

	if( gameObject.activeInHierarchy == true ){
	    comboAnimator.SetBool(  isActive,   active );
	}

	if( mainCounter.Value != val ){
	    if( active == true ){
		mainCounter.Value    = val;

		if( active == true ){
		    // Counting up by one with the default steps: at 10 the sub counter shows 10 and next
		    // becomes 20. At 50 this branch shows next, then 50, on the second sub counter and
		    // moves next to 60 and next2 to 100.
		    if( val >= next2 ){
			subCouter2.Value    = next;
			subCouter2.UpdateDigitsImmediately();
			if( gameObject.activeInHierarchy == true ){
			    comboAnimator.SetTrigger(   countUp3 );
			    if( val > next ){
				comboAnimator.SetTrigger(   countUp1 );
			    }
			}
			if( subParticle2 ){
			    subParticle2.EmitBurst( null );
			}
			next2   += subCountApearValue2;
			next    += subCountApearValue; 
		    }
		    else if( val >= next ){
			subCouter.Value     = next;
			subCouter.UpdateDigitsImmediately();
			if( gameObject.activeInHierarchy == true ){
			    comboAnimator.SetTrigger(   countUp2 );
			    if( val > next ){
				comboAnimator.SetTrigger(   countUp1 );
			    }
			}
			next    += subCountApearValue; 
		    }
		    else if( gameObject.activeInHierarchy == true ){
			comboAnimator.SetTrigger( countUp1 );
		    }
		}
	    }
	}

	if( active == false ){
	    next    = subCountApearValue;
	    next2   = subCountApearValue2;
	}
    }
}
