/*
 * Error dialog that always shows a contact-us entry and a done button, and adds a cancel button
 * only for AppDataKvs errors. The contact entry opens a fixed inquiry page through
 * Application.OpenURL.
 */
using UnityEngine;

public class AppErrorDialogController : BaseDialogController
{
    public AppError.Type appErrorType;
    public GameObject btnDone;
    public GameObject btnCancel;
    public GameObject objContactUs;
    public UILabel lblContuctUs;
    const string INQUIRY_URL = "https://support.example/contact/index.html";

    public override string Path
    {
        get
        {
            return "Prefabs/Dialog/AppExcptionDialog";
        }
    }

    public override DialogController SetData(params object[] args)
    {
        // Argument 0 carries the AppError.Type that decides the button layout.
        appErrorType = this.GetArgs<AppError.Type>(0, args);
        return this;
    }

    protected override void ViewActionPrep()
    {
            UtilComponent.SetActive(objContactUs, true);
            UtilComponent.SetLabel(lblContuctUs, MESSAGE_DEFINE.MODEL_CHANGE.CONTAC_US_BTN_TEXT);
            UtilComponent.SetActive(btnDone, true);
            // Cancel is hidden by default, so only the AppDataKvs branch below turns it on.
            UtilComponent.SetActive(btnCancel, false);
            if (appErrorType == AppError.Type.AppDataKvs)
            {
                UtilComponent.SetActive(btnCancel, true);
            }

        ViewPreped();
    }

    public void OnContactUs()
    {
        Application.OpenURL(INQUIRY_URL);
    }
}
