/*
 * Holds references to an event top page's parts and switches its single reward button between an
 * exchange action and a BOX gacha action. Each switch removes the other handler from the button's
 * onClick list before adding its own, then updates the label, icon sprite and object names to
 * match. The Animator methods either remove the page's Animator or make sure one exists, and both
 * write the result into the CollectEventTopSubViewer's topPageAnimator, so the viewer and the page
 * agree.
 */
using UnityEngine;
using Rabbit.Event;

namespace Rabbit.Editor.Event
{
  public class EventTopPageTemplate : MonoBehaviour
  {
    #region public param
    public const string EXCHANGE_ICON = "exchanges";
    public const string EXCHANGE_TEXT = "交換所";
    public const string BOX_GACHA_ICON = "box";
    public const string BOX_GACHA_TEXT = "BOXガシャ";
    #endregion

    #region public param
    public CollectEventTopSubViewer collectEventTopSubViewer;//< 全体のメインコントローラー
    
    public GameObject backGround;      //< 背景
    public GameObject titleLogo;       //< 演出を行うタイトルロゴ

    public UIEventTrigger rewardButtonEvent;
    public UILabel rewardButtonLabel;  //< ラベル（変更する対象）
    public UISprite rewardButtonIcon;  //< アイコン（変更する対象）
    public GameObject rewardButton;

    public GameObject musicButton;
    public GameObject giftButton;
    public GameObject rankingButton;
    public GameObject detailButton;

    #endregion

    public void DontUseAnimation()
    {
      this.RemoveComponentImmediate<Animator>();
      // Clearing the viewer's reference keeps it from pointing at the removed Animator.
      collectEventTopSubViewer.topPageAnimator = null;
    }

    /// <summary>
    /// BOXガシャボタンに変更する
    /// </summary>
    public void SetBoxGachaButton()
    {
      // Removing the opposite handler first keeps one click from triggering both actions.
      EventDelegate.Remove(rewardButtonEvent.onClick, collectEventTopSubViewer.OnExchange);
      EventDelegate.Add(rewardButtonEvent.onClick, collectEventTopSubViewer.OnBoxGacha);
      rewardButtonLabel.SetLabel( BOX_GACHA_TEXT );
      rewardButtonIcon.spriteName = BOX_GACHA_ICON;
      // Resizes the sprite to the native size of the newly set image.
      rewardButtonIcon.MakePixelPerfect();
      RenameRewardButton("BoxGacha");
    }

    /// <summary>
    /// 交換ボタンに変更する
    /// </summary>
    public void SetExchangeButton( bool useDefault = true )
    {
      EventDelegate.Remove(rewardButtonEvent.onClick, collectEventTopSubViewer.OnBoxGacha);
      EventDelegate.Add(rewardButtonEvent.onClick, collectEventTopSubViewer.OnExchange);
      rewardButtonLabel.SetLabel( EXCHANGE_TEXT );
      rewardButtonIcon.spriteName = EXCHANGE_ICON;
      rewardButtonIcon.MakePixelPerfect();
      RenameRewardButton("Exchange");
    }
    /// <summary>
    /// ボタンの名称を整える
    /// </summary>
    protected void RenameRewardButton(string rewardName)
    {
      // Names become e.g. "BoxGacha", "BoxGachaLabel" and "BoxGachaIcon".
      rewardButtonEvent.name = rewardName;
      rewardButtonLabel.name = string.Format("{0}Label", rewardName);
      rewardButtonIcon.name = string.Format("{0}Icon", rewardName);
    }

    /// <summary>
    /// Animatorを取得し、コードから簡単にドアニメーションを追加出来るようにする用意をする。
    /// </summary>
    /// <returns>Animatorコンポーネント</returns>
    public Animator GetAnimator()
    {
      // Adds an Animator only when none exists, so repeated calls reuse the same component.
      collectEventTopSubViewer.topPageAnimator = gameObject.AddComponentIfNull<Animator>();
      return collectEventTopSubViewer.topPageAnimator;
    }
    
    #region MonoBehaviour function
    protected virtual void Reset()
    {
      // Unity calls Reset in the editor when the component is added or reset; it picks up the
      // viewer from the same GameObject.
      collectEventTopSubViewer = GetComponent<CollectEventTopSubViewer>();
    }
    #endregion
  }
}
