/*
 * Holds scene Transform references set in the Inspector, so other code can find stage positions
 * and UI roots without searching for them.
 */
using UnityEngine;
public class OtoStageAnchors : MonoBehaviour
{
      public Transform ModalRoot;
      public Transform[] TimelineSub;
      /// <summary>
      /// Timeline is just the first entry of TimelineSub, so an empty array throws when it is read.
      /// </summary>
      public Transform Timeline{
	    get{
		  return TimelineSub[0];
	    }
      }
      public Transform TimelineRoot;
      public Transform TimeLineStart;
      public Transform ComboCounter;

      public Transform GameStartBanner;
      public Transform YouWinBanner;
      public Transform YouLoseBanner;
    
      public Transform RewardFever;
      public Transform RewardGreat;
      public Transform RewardGood;
      public Transform RewardBad;
      public Transform RewardMiss;

      public Transform GamesRoot2D;
      public Transform BackGround;
    
      public Transform AddScoreRoot;

      public Transform[] FlickBulletPositions;
}
