/*
 * The gacha top screen's header, which pins its widget to the parent's top-left corner and shows
 * the scout point count with digit grouping.
 */
using UnityEngine;

namespace Rabbit.Gacha.Top
{
    /// <summary> ガチャトップヘッダーデータビュー </summary>
    public class GachaTopHeaderDataView : UserParamDataView
    {
        [SerializeField] private UIWidget myWidget;
        [SerializeField] private UILabel scoutPointCount;

        public void UpdateAnchors()
        {
            if(transform.parent == null)
            {
                return;
            }

            // The anchors keep the current size: left and top sit on the parent's left and top
            // edges, right is offset by the width and bottom by minus the height, and the anchors
            // then update every frame.
            Vector2 rightTopWidget = new Vector2(myWidget.width, myWidget.height);

            myWidget.leftAnchor .Set(transform.parent, 0, 0);
            myWidget.rightAnchor.Set(transform.parent, 0, rightTopWidget.x);
            myWidget.bottomAnchor.Set(transform.parent, 1, -rightTopWidget.y);
            myWidget.topAnchor.Set(transform.parent, 1, 0);

            myWidget.updateAnchors = UIRect.AnchorUpdate.OnUpdate;
            myWidget.ResetAnchors();
            myWidget.UpdateAnchors();
        }

        /// <summary> ガチャ専用のポイント欄を表示 </summary>
        public void SetCurrency(int scoutPointCount)
        {
            UtilComponent.SetLabel(this.scoutPointCount, string.Format("{0:#,0}", scoutPointCount));
        }
    }
}
