/*
 * Opens through its animator and loads the skill help image into its image view. It destroys
 * itself when AnimExitCloseState is called after closing.
 */
using UnityEngine;

public class OtoSkillDescriptionModal : ModalController {

    public GameImageView skillImageView;

    public string imageUrl = "help/help_skill_info.png";
    
    public void InitSkillDescriptionModal()
    {
        gameObject.SetActive(true);
        animatorModal.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen);
        if (skillImageView != null)
        {
            skillImageView.LoadImageName(imageUrl, false);
        }
    }

    public void OnPushClose()
    {
        animatorModal.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayClose);
    }
    
    public void AnimExitCloseState()
    {
        // Removes the modal completely, so each display needs a new call to
        // InitSkillDescriptionModal on a live instance.
        Destroy(gameObject);
    }
}
