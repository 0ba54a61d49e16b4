/*
 * Downloads the images the pudding making screen needs, as a coroutine that reports to an
 * observer. It queues fixed item and icon images for ids 4, 6, 7 and 8, plus an item and an icon
 * image for every master item whose release date has passed. It then shows the resource download
 * dialog, waits frame by frame until the loader's callback fires, emits one value unless
 * cancelled, and completes.
 */
using System.Collections;
using System.Linq;
using Rabbit.PuddingFactory.Make;
using UniRx;

namespace Rabbit.PuddingFactory.Make
{
    public class PuddingFactoryMakeRepository
    {
        public IEnumerator DownloadResourceCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken)
        {
            var connecting = true;

            // The loader's completion callback clears this flag, which ends the wait loop below.
            var downLoader = new ResourceDownLoad(_ => connecting = false);
            downLoader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ITEM], 4));
            downLoader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ITEM], 6));
            downLoader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ITEM], 7));
            downLoader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ITEM], 8));
            downLoader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ICON], 4));
            downLoader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ICON], 6));
            downLoader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ICON], 7));
            downLoader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ICON], 8));

            Cache.mst.PuddingFactoryItem.Values
                .Where(e =>
                {
                    bool IsReleased = true;
                    // Compares against true, so only items whose release date AppDateTime reports
                    // as past are queued.
                    return AppDateTime.IsPast(e.ReleaseDate) == IsReleased;
                }).Foreach(e =>
                {
                    var imageName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ITEM], e.ItemId);
                    downLoader.AddImage(imageName);
                    var imageIconName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.PUDDING_FACTORY_ICON], e.ItemId);
                    downLoader.AddImage(imageIconName);
                });

            // A failed download reaches the observer as a ResourceDownloadException.
            FileManager.Instance.ShowResourceDownloadDialog(downLoader, APP_DEFINE.ACCESS.LOADER_TYPE.Download, null, () =>
            {
                observer.OnError(new ResourceDownloadException());
            });
            
            while (connecting)
            {
                yield return null;
            }

            // A cancelled wait still completes the observer but sends no value.
            if(!cancellationToken.IsCancellationRequested)
            {
                observer.OnNext(Unit.Default);
            }
            
            observer.OnCompleted();
        }
    }
}
