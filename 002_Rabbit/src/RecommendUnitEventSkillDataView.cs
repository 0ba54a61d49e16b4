/*
 * Shows one event skill entry: its text, a selection highlight and, for an entry tied to one event
 * item, that item's image. The effect kind and target item id stay readable from outside after
 * Init.
 */
using UnityEngine;

public class RecommendUnitEventSkillDataView : PrefabBehaviour
{
    [SerializeField]
    private UILabel effectKindInfoLabel;
    [SerializeField]
    private GameImageView itemImage;

    //選択時アクティブオブジェクト
    public GameObject activeDisplayObject;
    // 自身の情報
    public APP_DEFINE.EVENT.EVENT_SKILL_TYPE effectKind { get; private set; }

    // 効果対象アイテムID、0の場合は全て対象
    public int targetItemId { get; private set; }

    // 配信時インスタンス化
    public void Init(APP_DEFINE.EVENT.EVENT_SKILL_TYPE effectKind, string text, bool isSelect, int itemId = 0)
    {
        this.effectKind = effectKind;

        this.targetItemId = itemId;

        //アイコン種別は書いたのでtextはそのまま表示をぶっこむ
        UILabelExtension.SetLabel(this.effectKindInfoLabel, text);
        // The highlight object is active only while the entry is selected.
        this.activeDisplayObject.SafeActive(isSelect);

        // An item id of 0 means all items, so the image is hidden by scaling it to zero rather
        // than deactivating it. Any other id is looked up in Cache.mst.eventItem for its image
        // URL.
        if (itemId != 0)
        {
            this.itemImage.transform.localScale = Vector3.one;
            this.itemImage.LoadImageName(Cache.mst.eventItem[itemId].imageUrl, false);
        }
        else
        {
            this.itemImage.transform.localScale = Vector3.zero;
        }
    }

    public ButtonComponent buttonComponent;
}
