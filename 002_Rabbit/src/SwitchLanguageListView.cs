/*
 * Language selection list that reacts to a tapped language button by showing a dialog. Tapping the
 * current language shows a one-button notice; another language is highlighted at once and a
 * confirm dialog follows, where confirm calls Save and cancel restores the previous highlight.
 * isModalOpen blocks further taps until either dialog button is pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Rabbit;
using System;

// 言語切り替え一覧
public class SwitchLanguageListView : MonoBehaviour
{
    [SerializeField]
    Transform trParent = null;

    [SerializeField]
    GameObject prefab = null;

    /// <summary>
    /// Maps each language to its button; the current and the tapped language must both be present
    /// or indexing throws KeyNotFoundException.
    /// </summary>
    Dictionary<APP_DEFINE_LOCALIZE.LANGUAGE_LOCATE.LANGUAGE_TYPE, SwitchLanguageButton> dictLanguageButton = new Dictionary<APP_DEFINE_LOCALIZE.LANGUAGE_LOCATE.LANGUAGE_TYPE, SwitchLanguageButton>();
    APP_DEFINE_LOCALIZE.LANGUAGE_LOCATE.LANGUAGE_TYPE currentLanguageType;
    /// <summary>
    /// Set while a dialog is open and cleared only inside the dialog button callbacks.
    /// </summary>
    bool isModalOpen = false;
    bool isInitialized = false;

    // 初期化
    public void Initialize()
    {

    }

    // 選択された言語ボタンが押されたか
    void OnSelectCallback(APP_DEFINE_LOCALIZE.LANGUAGE_LOCATE.LANGUAGE_TYPE lang)
    {
        // Drops taps while a dialog is open, so only one dialog is handled at a time.
        if (isModalOpen)
            return;

        isModalOpen = true;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        if (lang.Equals(currentLanguageType))
        {
            // The only button just clears the modal flag; no language change follows.
            DialogManager.Show<ButtonStandardDialogController>()
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                    .SetMessage(string.Format(MST_MESSAGE.LOCALIZE.NOTICE_ALREADY_SELECTED, MST_MESSAGE.LOCALIZE.GetApplicationLanguage(lang)))
                    .SetDecideButton(MST_MESSAGE.LOCALIZE.SWITCH_LANGUAGE_CONFIRM, APP_DEFINE.SE_ID.DONE, (object[] obj) =>
                    {
                        isModalOpen = false;
                    });
        }
        else
        {
            // 言語切り替え現在言語以外
            dictLanguageButton[currentLanguageType].Switch(false);
            // The new language is highlighted before confirmation, so cancel must undo both
            // switches.
            dictLanguageButton[lang].Switch(true);
            DialogManager.Show<ButtonStandardDialogController>()
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                    .SetMessage(string.Format(MST_MESSAGE.LOCALIZE.CHECK_SWITCH_LANGUAGE, MST_MESSAGE.LOCALIZE.GetApplicationLanguage(lang)))
                    .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (object[] obj) =>
                    {
                        isModalOpen = false;
                        // The flag is cleared before Save, so the list accepts taps again even
                        // while saving.
                        Save(lang);
                    })
                    .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (object[] obj) =>
                    {
                        dictLanguageButton[lang].Switch(false);
                        dictLanguageButton[currentLanguageType].Switch(true);
                        isModalOpen = false;
                    });
        }
    }

    void Save(APP_DEFINE_LOCALIZE.LANGUAGE_LOCATE.LANGUAGE_TYPE lang)
    {

    }
}
