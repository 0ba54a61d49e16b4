/*
 * Downloads the listed image paths and invokes finishEvent when the download completes. With
 * isShowDownloadSize, the size dialog is shown first; its callback opens a two-button prompt where
 * deciding reboots to the splash screen and cancelling shows the size dialog again. Without it,
 * the download is handed straight to the access manager.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Rabbit.Utils.Event
{
    /// <summary>
    /// 指定された画像のダウンロードを行うクラス、
    /// 大きさを表示する場合と、しない場合との切り替えができる
    /// 
    /// </summary>
    public class ImageResourceDownloader : MonoBehaviour
    {
        [SerializeField]
        private string[] imagePathList;
        [SerializeField]
        private UnityEvent finishEvent;
        [SerializeField]
        private bool isShowDownloadSize = true; //ダウンロードの大きさを表示するか
        /// <summary>
        /// ダウンロードを実行
        /// </summary>
        public void Download()
        {
            // finishEvent fires from this completion callback on both paths, because both start
            // the same dl.
            var dl = new ResourceDownLoad(keeper =>
            {
                finishEvent.Invoke();
            });
            foreach (var imagePath in imagePathList)
            {
                dl.AddImage(imagePath);
            }
            //ダウンロードの大きさを表示する場合
            if (isShowDownloadSize)
            {
                // Declared as null first so the lambda can call itself. Each cancel of the reboot
                // prompt loops back to the size dialog, with no limit.
                System.Action showDialog = null;
                showDialog = () =>
                {
                    FileManager.Instance.ShowResourceDownloadDialog(dl, APP_DEFINE.ACCESS.LOADER_TYPE.Download, null, () =>
                    {
                        DialogManager.Show<ButtonStandardDialogController>(false)
                        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                        .SetMessage(MST_MESSAGE.RESOURCE.REBOOT_MESSAGE)
                        .SetDecideAction(objects => {
                            AppMgrs.app.RebootToSplash();
                        })
                        .SetCancelAction(objects => {
                            showDialog();
                        });
                    });
                };
                showDialog();
            }
            //大きさを表示しない場合
            else
            {
                AppMgrs.access.AccessKeeperSet(dl, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
            }
        }
    }
}
