/*
 * Sizes an item's sprite and its 2D trigger box together, and reports through the callback given
 * in SetParameter when a collider named as the player enters the trigger.
 */
using System;
using UnityEngine;

public class RunGameItemCollisionComponent : ContentsBehaviour
{
    public RunGameItemView.RUN_GAME_ITEM_TYPE itemType;

    [SerializeField]
    private UISprite sprite;
    [SerializeField]
    private new BoxCollider2D collider;

    private string playerName;

    private Action collisionCallback;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.name == playerName && collisionCallback != null)
        {
            collisionCallback();
        }
    }

    public void SetParameter(RunGameItemView.RUN_GAME_ITEM_TYPE itemType, string playerName, Action collisionCallback)
    {
        this.itemType = itemType;
        this.playerName = playerName;
        this.collisionCallback = collisionCallback;
    }

    public void SetBarSize(int width)
    {
        SetWidth(width);
        SetCollider(width);
    }

    private void SetWidth(int width)
    {
        sprite.width = width;
    }

    private void SetCollider(int width)
    {
        var height = sprite.height;
        collider.size = new Vector2(width, height);
        // The box spans x 0 to width and y 0 down to -height, which matches a sprite drawn from
        // its top-left corner; for example, width 180 and height 60 give offset (90, -30).
        collider.offset = new Vector2(width / 2, -(height / 2));
    }
}
