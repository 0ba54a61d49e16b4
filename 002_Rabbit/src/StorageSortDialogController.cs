// 持ち物ソート用のダイアログのコントローラー
public class StorageSortDialogController : SortDialogController
{
    public override string Path
    {
        get
        {
            return "Prefabs/Dialog/SortFilter/StorageSortDialog";
        }
    }

    // 決定ボタンを押したとき
    public override void OnDecideButton()
    {
        // Presses that arrive while the dialog is not showing are ignored. Otherwise the decide
        // button commits exactly as the done button does.
        if(!IsShowing)
        {
            return;
        }

        OnDoneButton();
    }
}
