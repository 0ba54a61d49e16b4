/*
 * Tracks whether the run-game player stands on something by counting trigger overlaps with block
 * and ground items, and asks for the run animation on landing.
 */
using UnityEngine;

public class RunGameCollisionComponent : ContentsBehaviour
{
    public bool isGround = false;
    /// <summary>
    /// Number of ground-type items currently overlapped; isGround mirrors count &gt; 0, so leaving
    /// one block while still touching another keeps the player grounded.
    /// </summary>
    private int groundContactCount = 0;
    private System.Action<RunGamePlayerController.ANIMATION_TYPE> changeAnim = null;

    void OnTriggerEnter2D(Collider2D collision)
    {
        RunGameItemCollisionComponent result = collision.gameObject.GetComponent<RunGameItemCollisionComponent>();

        if (result != null)
        {
            switch (result.itemType)
            {
                case RunGameItemView.RUN_GAME_ITEM_TYPE.BLOCK:
                case RunGameItemView.RUN_GAME_ITEM_TYPE.BLOCK_LEFT:
                case RunGameItemView.RUN_GAME_ITEM_TYPE.BLOCK_RIGHT:
                case RunGameItemView.RUN_GAME_ITEM_TYPE.GROUND:
                    // The run animation is requested only on the change from airborne to grounded,
                    // not for each extra overlap.
                    if (!isGround)
                    {
                        if (changeAnim != null)
                        {
                            changeAnim(RunGamePlayerController.ANIMATION_TYPE.RUN);
                        }
                    }
                    groundContactCount++;
                    isGround = true;
                    break;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        RunGameItemCollisionComponent result = collision.gameObject.GetComponent<RunGameItemCollisionComponent>();

        if (result != null)
        {
            switch (result.itemType)
            {
                case RunGameItemView.RUN_GAME_ITEM_TYPE.BLOCK:
                case RunGameItemView.RUN_GAME_ITEM_TYPE.BLOCK_LEFT:
                case RunGameItemView.RUN_GAME_ITEM_TYPE.BLOCK_RIGHT:
                case RunGameItemView.RUN_GAME_ITEM_TYPE.GROUND:
                    // The flag is cleared only when no block or ground is still touched.
                    if (groundContactCount > 0)
                    {
                        // Clamped at zero so an exit with no counted enter cannot make the count
                        // negative.
                        groundContactCount--;
                    }
                    isGround = groundContactCount > 0;
                    break;
            }
        }
    }

    /// <summary>
    /// Resets grounding and stores the callback; with none given, landing changes no animation.
    /// </summary>
    public void Init(System.Action<RunGamePlayerController.ANIMATION_TYPE> changeAnim = null)
    {
        isGround = false;
        groundContactCount = 0;
        this.changeAnim = changeAnim;
    }
}
