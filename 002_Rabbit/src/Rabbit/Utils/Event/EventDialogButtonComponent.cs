/*
 * A button that loads a dialog prefab from the configured event's asset bundle and shows it as a
 * dialog.
 */
using Rabbit.Event;
using UnityEngine;

namespace Rabbit.Utils.Event
{
    public class EventDialogButtonComponent : ButtonComponent
    {
        [SerializeField] private int eventId;
        [SerializeField] private string prefabName;

        [SerializeField] private string separateKey;
        [SerializeField] private bool useShadow = true;

        public override void Done()
        {
            base.Done();

            // The bundle name is the event's dialog bundle with separateKey appended. The dialog
            // appears only once loading calls back, and the shadow setting is applied right after.
            AssetBundleManager.Instance.LoadPrefab(
                APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(eventId) +
                separateKey,
                prefabName,
                prefab =>
                {
                    DialogManager.Show<BaseDialogController>(prefab, false);
                    DialogManager.DisplayShadow(useShadow);
                });
        }
    }
}
