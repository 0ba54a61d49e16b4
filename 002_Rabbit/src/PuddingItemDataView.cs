/*
 * Card view for a pudding item material. Init fills the name, count, image, rarity frame and icon,
 * and attribute background. It also resets the overlays: shadow off, blocking collider off, filter
 * mark and number mark hidden. Later calls layer states on top of that. The NotSelect and
 * NotOverlimit marks turn on the shadow and the collider and show a filter label. The number mark
 * shows a selection number or range. The count passed to Init decides IsStock and whether the
 * skill-up mark may appear.
 */
using UnityEngine;
using System;

/// <summary>
/// プリンアイテム画面用のデータ
/// </summary>
public class PuddingItemDataView : BaseDataView
{
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private GameImageView _imageView;
    [SerializeField]
    private UISprite _shadow;
    [SerializeField]
    private BoxCollider _blockCollider;
    [SerializeField]
    private UILabel _lblCount;
    [SerializeField]
    private UISprite _cardRarityFrame;
    [SerializeField]
    private UISprite _cardRarityIcon;
    [SerializeField]
    private UISprite _cardBackground;
    [SerializeField]
    private UISprite _cardAttributeBackground;
    [SerializeField]
    private ButtonComponent _buttonComponent;

    [SerializeField]
    private GameObject _filterMarkBase;
    [SerializeField]
    private UISprite _filterMarkSprite;
    [SerializeField]
    private UILabel _filterMarkLabel;

    [SerializeField]
    private GameObject _skillUpMark;
    [SerializeField]
    private UILabel _skillUpLabel;

    [SerializeField]
    private GameObject _numberMark;
    [SerializeField]
    private UILabel _numberLabel;

    [SerializeField]
    private UILabel _name;

    /// <summary>
    /// A count of 3 is shown as "x 3".
    /// </summary>
    private const string COUNT_FORMAT = "x {0}";
    /// <summary>
    /// A starting number and count are shown as a range, so number 4 with count 3 gives "4~6".
    /// </summary>
    private const string NUMBER_MARK_FORMAT = "{0}~{1}";

    // 周りで向いろいろ使いそうなので、プロパティ化しておく
    private MstPuddingItemData _puddingItemData;
    public MstPuddingItemData PuddingItemData
    {
        get
        {
            return _puddingItemData;
        }
    }

    /// <summary>
    /// Number of items in stock. It stays 0 when Init is called without a count.
    /// </summary>
    private int _count;

    public void Init(MstPuddingItemData puddingItemData, int count = 0)
    {
        this._puddingItemData = puddingItemData;
        this._count = count;

        if (_shadow != null)
        {
            _shadow.enabled = false;
        }

        // The blocking collider starts off, so the card can be tapped.
        UtilComponent.SetBoxCollider(_blockCollider, false);

        UtilComponent.SetActive(_filterMarkBase, false);
        UtilComponent.SetLabel(_name, puddingItemData.Name);
        UtilComponent.SetLabel(_lblCount, string.Format(COUNT_FORMAT, count));
        _imageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_PUDDING;
        _imageView.LoadImage(puddingItemData.ItemId);

        // The frame sprite is chosen by rarity id alone.
        UtilComponent.SetSprite(_cardRarityFrame, string.Format("frame_{0}", puddingItemData.RareId));

        // Rarity N uses an icon that also includes the main attribute. Other rarities use the
        // rarity-only icon.
        if (puddingItemData.Rare == APP_DEFINE.CARD.RARE.N)
        {
            UtilComponent.SetSprite(_cardRarityIcon, string.Format("icon_{0}_{1}", puddingItemData.RareId, puddingItemData.MainAttributeId));
        }
        else
        {
            UtilComponent.SetSprite(_cardRarityIcon, string.Format("icon_{0}", puddingItemData.RareId));
        }

        UtilComponent.SetWidgetColor(_cardBackground, GetBackgroundColor(puddingItemData.MainAttributeId));
        // The attribute background sprite combines rarity id and attribute id, for example
        // "bg_2_1".
        UtilComponent.SetSprite(_cardAttributeBackground, string.Format("bg_{0}_{1}", puddingItemData.RareId, puddingItemData.MainAttributeId));

        // Also turns the shadow off again.
        ResetNumberMark();

        return;
    }

    /// <summary>
    /// 属性に応じたテーマカラーの取得
    /// </summary>
    /// <param name="mainAttributeId">キャラ主属性ID</param>
    /// <returns>背景カラー</returns>
    private Color GetBackgroundColor(int mainAttributeId)
    {
        switch ((APP_DEFINE.CARD.ATTRIBUTE)mainAttributeId)
        {
            case APP_DEFINE.CARD.ATTRIBUTE.RED:
                return APP_DEFINE.COLOR.colorAttributeRed;

            case APP_DEFINE.CARD.ATTRIBUTE.BULE:
                return APP_DEFINE.COLOR.colorAttributeBlue;

            case APP_DEFINE.CARD.ATTRIBUTE.GREEN:
                return APP_DEFINE.COLOR.colorAttributeGreen;

            // Attributes other than red, green and blue get a white background.
            default : return Color.white;
        }
    }

    /// <summary>
    /// このデータが在庫から生成されたものかどうかを判定する
    /// </summary>
    public bool IsStock()
    {
        // Only items created with a positive count count as stock.
        return _count > 0;
    }

    /// <summary>
    /// 影とコライダーの有効、無効の切り替え
    /// </summary>
    /// <param name="isShadow">影</param>
    /// <param name="isCollider">コライダー</param>
    public void SetShadowAndCollider(bool isShadow, bool isCollider)
    {
        if (_shadow != null)
        {
            _shadow.enabled = isShadow;
        }

        UtilComponent.SetBoxCollider(_blockCollider, isCollider);
    }

    public void SetSkillUpMark()
    {
        // 在庫があり、スキル経験値を持ち、ベースキャラがアピールスキル持ちの場合に表示する
        if (_count > 0 && _puddingItemData.PowerupSkillExp > 0 && Cache.charaSynthesisData.selectedBaseChara.mstChara.isAppealSkill)
        {
            // Requires stock, positive skill experience on the item, and a selected base character
            // with an appeal skill. The base character is read from the synthesis cache only when
            // the first two conditions hold.
            UtilComponent.SetActive(_skillUpMark, true);
            UtilComponent.SetLabel(_skillUpLabel, MST_MESSAGE.CHARA.SKILL_EXP_GET);
        }
        else
        {
            // Hidden when any condition fails.
            UtilComponent.SetActive(_skillUpMark, false);
        }
    }

    /// <summary>
    /// （未選択かつ選択済素材で選択不可な場合のみ使用可能）
    /// "今の合成では使用不可であることを伝えるメソッド"と割り切る
    /// </summary>
    public void SetNotSelectMark()
    {
        if (_shadow != null)
        {
            _shadow.enabled = true;
        }

        // Enables the blocking collider so the card can no longer be selected while marked.
        UtilComponent.SetBoxCollider(_blockCollider, true);

        UtilComponent.SetActive(_filterMarkBase, true);
        // The sprite name separates this mark from the overlimit mark, which uses "lock_base".
        _filterMarkSprite.spriteName = "max_base";
        UtilComponent.SetLabel(_filterMarkLabel, MST_MESSAGE.CHARA.CHARA_SELECT_LOCK);
    }

    /// <summary>
    /// （未選択かつ素材が最大レベルの場合のみ使用可能）
    /// "今の合成では使用不可であることを伝えるメソッド"と割り切る
    /// </summary>
    public void SetNotOverlimitMark()
    {
        if (_shadow != null)
        {
            _shadow.enabled = true;
        }

        UtilComponent.SetBoxCollider(_blockCollider, true);

        UtilComponent.SetActive(_filterMarkBase, true);
        _filterMarkSprite.spriteName = "lock_base";
        UtilComponent.SetLabel(_filterMarkLabel, MST_MESSAGE.CHARA.CHARA_OVERLIMIT_LOCK);
    }

    public void SetNumberMark(int number, int count)
    {
        // The shadow is turned on together with the number mark.
        UtilComponent.SetActive(_numberMark, true);

        if (_shadow != null)
        {
            _shadow.enabled = true;
        }

        // More than one item shows a range ending at number + count - 1, for example 2 and 3 give
        // "2~4". Otherwise only the number is shown.
        if (count > 1)
        {
            UtilComponent.SetLabel(_numberLabel, string.Format(NUMBER_MARK_FORMAT, number, number + count - 1));
        }
        else
        {
            UtilComponent.SetLabel(_numberLabel, number, false);
        }
    }

    public void ResetNumberMark()
    {
        // Hides the number mark and turns the shadow off. The blocking collider is left as it was.
        UtilComponent.SetActive(_numberMark, false);

        if (_shadow != null)
        {
            _shadow.enabled = false;
        }
    }

    /// <summary>
    /// セットコールバック
    /// </summary>
    /// <param name="callback">callback実装メソッド</param>
    public void SetCallback(Action<BaseDataView> callback)
    {
        // Binds the callback to this card's button through the base class helper.
        InitBtn(_buttonComponent, callback);
        return;
    }

    /// <summary>
    /// アニメーション
    /// </summary>
    /// <param name="trigger">アニメーショントリガー名</param>
    public void SetAnimTrigger(string trigger)
    {
        // Without an animator, the trigger is ignored.
        if (_animator != null)
        {
            _animator.SetTrigger(trigger);
        }
    }
}
