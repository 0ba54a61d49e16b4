/*
 * Holds a FAQ record and shows its question in the title label.
 */
using UnityEngine;

public class ImportantDataView : BaseDataView
{
    public UILabel title;

    public MstFaqData faqData;

    public void SetImportantCell(MstFaqData faqData)
    {
        this.faqData = faqData;
        UtilComponent.SetLabel(this.title, faqData.question);
    }
}
