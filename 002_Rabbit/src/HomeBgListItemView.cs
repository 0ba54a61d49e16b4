/*
 * A single tile in the home background picker. It passes taps to a subscriber and swaps its
 * background sprite and icons to show the selected, set, new or grayed-out state. Init must run
 * first, because it wires the button to OnTap, which raises TapEvent with the tile itself. Every
 * background sprite name comes from one format string filled with 1, 2 or 3. Whether the set icon
 * is showing decides which sprite wins.
 */
using UnityEngine;

public class HomeBgListItemView : BaseDataView
{
  [SerializeField]
  private GameObject selectiveEffect;
  [SerializeField]
  private UISprite background;
  [SerializeField]
  private GameImageView thumbnail;
  [SerializeField]
  private GameObject setIcon;
  [SerializeField]
  private GameObject newIcon;
  [SerializeField]
  private GameObject grayOut;
  [SerializeField]
  private ButtonComponent button;

  public int BackgroundId { get; set; }

  public HomeBgListItemView.TapEventHandler TapEvent;

  internal void Init() => this.button.BtnInit(new System.Action(this.OnTap), ButtonComponent.Trigger.OnClick);

  /// <summary>
  /// TapEvent must have a subscriber before the first tap, because it is invoked directly with this
  /// tile as its argument.
  /// </summary>
  private void OnTap() => this.TapEvent(this);

  public void ActivateGrayOut(bool active) => UtilComponent.SetActive(this.grayOut, active);

  public void Selected()
  {
    UtilComponent.SetActive(this.selectiveEffect, true);
    // The set sprite (argument 3) takes priority. The selected sprite (argument 2) is applied only
    // while the set icon is hidden in the hierarchy.
    if (!this.setIcon.activeInHierarchy)
    {
      string imageName = string.Format(APP_DEFINE.PINS.PINS_BACK_EFFECT_NAME, (object) 2);
      UtilComponent.SetSprite(this.background, imageName);
    }
    // Selecting a tile hides its new badge if the badge is showing.
    if (!this.newIcon.activeInHierarchy)
      return;
    UtilComponent.SetActive(this.newIcon, false);
  }

  public void Unselected()
  {
    UtilComponent.SetActive(this.selectiveEffect, false);
    // A tile marked as set keeps its set sprite when it is deselected. Any other tile goes back to
    // the plain sprite (argument 1).
    if (this.setIcon.activeInHierarchy)
      return;
    string imageName = string.Format(APP_DEFINE.PINS.PINS_BACK_EFFECT_NAME, (object) 1);
    UtilComponent.SetSprite(this.background, imageName);
  }

  public void Set()
  {
    string imageName = string.Format(APP_DEFINE.PINS.PINS_BACK_EFFECT_NAME, (object) 3);
    UtilComponent.SetSprite(this.background, imageName);
    UtilComponent.SetActive(this.setIcon, true);
  }

  /// <summary>
  /// Restores the plain sprite whatever state the tile was in, which also drops a selected sprite.
  /// </summary>
  public void Unset()
  {
    string imageName = string.Format(APP_DEFINE.PINS.PINS_BACK_EFFECT_NAME, (object) 1);
    UtilComponent.SetSprite(this.background, imageName);
    UtilComponent.SetActive(this.setIcon, false);
  }

  public void ActivateSetIcon(bool active) => UtilComponent.SetActive(this.setIcon, active);

  public void ActivateNewIcon(bool active) => UtilComponent.SetActive(this.newIcon, active);

  public void SetThumbnail(int backgroundId) => this.thumbnail.LoadBackGroundImage(backgroundId);

  public delegate void TapEventHandler(HomeBgListItemView item);
}
