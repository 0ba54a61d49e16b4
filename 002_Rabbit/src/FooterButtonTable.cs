/*
 * Serializable pair linking a page id to the sprite covering its footer button.
 */
using Serialize;

[System.Serializable]
public class FooterButtonTable : KeyAndValue<APP_DEFINE.PAGE_ID, UISprite>
{
    public FooterButtonTable(APP_DEFINE.PAGE_ID key, UISprite value) : base(key, value) { }
}
