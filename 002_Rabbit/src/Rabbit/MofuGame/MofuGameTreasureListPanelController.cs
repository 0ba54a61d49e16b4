/*
 * Builds the treasure list panel of the mofu minigame. During prep it loads the background, asks
 * the server for the player's obtained and newly obtained item IDs, merges them into ItemModels
 * sorted by ID, queues icon downloads for every type-3 master item and then reports prep done.
 * When the view appears it lays out all type-3 items in pages of twelve, marks the first owned one
 * as selected, builds one scroll indicator per page and wires the detail and list presenters
 * through shared subjects. ViewActionWillApper reads hasItemList, which only the server callback
 * fills, so prep must finish first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rabbit.MofuGame.Treasure.Presenter;
using Rabbit.MofuGame.Treasure.Model;
using UniRx;
using UnityEngine;

namespace Rabbit.MofuGame
{
    public class MofuGameTreasureListPanelController : PanelController
    {
        [SerializeField] private UIGrid grid;
        [SerializeField] private UIScrollView scrollView;
        [SerializeField] private ItemDetailPresenter itemDetailPresenter;
        [SerializeField] private ItemListPresenter itemListPresenter;
        [SerializeField] private ScrollPointComponent scrollPoint;
        [SerializeField] private GameObject objScrollPointer;
        [SerializeField] private GameImageView background;
        [SerializeField] private ItemPresenter itemPresenterPrefab;
        [SerializeField] private GameObject itemListPrefab;

        private List<ItemModel> hasItemList;

        private readonly Subject<ItemModel> onSelectedSubject = new Subject<ItemModel>();
        private readonly Subject<Unit> updateSubject = new Subject<Unit>();

        protected override void ViewActionPrep()
        {
            background.LoadImageName("mofu_game/treasure_background.png", enableCash:false);

            var receiveEvent = new Action<ServerAccess, AppData>((_, response) =>
            {
                // Both ID lists come from the response's action object. A missing key leaves that
                // list empty.
                var res = response["action"];

                var getList = new List<int>();
                if (res.ContainsKey("get_item_list"))
                {
					var itemDatas = res["get_item_list"];
					foreach (AppData item in itemDatas) {
						getList.Add((int)item);
					}
                }

                var newList = new List<int>();
                if (res.ContainsKey("new_item_list")) {
					AppData itemIdList = res["new_item_list"];
                    foreach (AppData item in itemIdList) {
						newList.Add((int)item);
					}				
                }

                // Both lists count as owned, with isNew false for obtained IDs and true for new
                // ones. For example, obtained [5, 2] and new [3] give models for 2, 3 (new) and 5.
                // An ID in both lists yields two models.
                hasItemList = getList.Select(id => new ItemModel(Cache.mst.EventMofuItem[id], has: true, isNew: false))
                    .Concat(newList.Select(id => new ItemModel(Cache.mst.EventMofuItem[id], has: true, isNew: true)))
                    .OrderBy(e => e.EventMofuItem.ItemId)
                    .ToList();
                
                
                // Called only inside the response callback, so prep is not reported finished
                // before the item list is known.
                ResourseDownLoad();
            });

            var req = new ApiAccess(
                "event/minigame/mofu/item/treasure/list",
                new Dictionary<object, object>(),
                receiveEvent,
                false,
                null,
                null
                );

            AppMgrs.access.AccessSet(req);
        }

        protected override void ViewActionWillApper()
        {
            // Only master items of type 3 are listed, split into pages of 12 IDs in master-table
            // order. For example, 30 items give pages of 12, 12 and 6.
            var itemIdListChunk = Cache.mst.EventMofuItem.Where(e => e.Value.ItemType == 3).Select(e => e.Key).Chunk(12);

            // first finds the first owned item in page order, and firstObjectPage keeps its page
            // so the list can open there.
            bool first = true;
            int page = 0;
            int firstObjectPage = 0;

            foreach (var itemIdList in itemIdListChunk)
            {
                var inst = Instantiate(itemListPrefab, grid.transform, false);
                var g = inst.GetComponentInChildren<UIGrid>();

                foreach (var id in itemIdList)
                {
                    var itemPresenter = Instantiate(itemPresenterPrefab, g.transform, false);

                    // IDs missing from hasItemList are shown as not owned and not new.
                    var item = hasItemList.FirstOrDefault(e => e.EventMofuItem.ItemId == id) ?? new ItemModel(Cache.mst.EventMofuItem[id], has: false, isNew:false);

                    if (first && item.Has)
                    {
                        first = false;
                        firstObjectPage = page;
                        itemPresenter.Init(
                            _onSelectedObserver: onSelectedSubject,
                            onUpdateAsObservable: updateSubject,
                            model: item,
                            _isSelected: true);
                    }
                    else
                    {
                        itemPresenter.Init(
                            _onSelectedObserver: onSelectedSubject,
                            onUpdateAsObservable: updateSubject,
                            model: item,
                            _isSelected: false);
                    }
                }

                // page is a zero-based chunk index, so an owned item at the 14th ID gives
                // firstObjectPage 1.
                page++;

                // Lays out this page's items after all of them are added.
                g.Reposition();
            }

            {
                int count = itemIdListChunk.Count();

                System.Array.Resize(ref scrollPoint.points, count);
                // The resized array is replaced at once by a new one of the same length, which the
                // loop fills with one indicator copy per page.
                scrollPoint.points = new SpriteSwitchingComponent[count];

                for (int i = 0; i < count; i++)
                {
                    var scrollPointObject = UtilComponent.CopyGameObject(objScrollPointer, scrollPoint.transform);

                    scrollPoint.points[i] = scrollPointObject.GetComponent<SpriteSwitchingComponent>();
                }

                // With no type-3 items there are no indicators, so highlighting point 0 is
                // skipped.
                if (count != 0)
                {
                    scrollPoint.SwitchingPoint(0);
                }
                
                grid.Reposition();
                
                itemDetailPresenter.Init(onChangeItem: onSelectedSubject);

                itemListPresenter.Init(
                    onTapAsObservable: onSelectedSubject,
                    onUpdateOnserver: updateSubject,
                    scrollPoint: scrollPoint,
                    listIndex: firstObjectPage);
                
                // Pushes the first entry of hasItemList, the owned item with the lowest ID, or
                // null when nothing is owned, to every subscriber of onSelectedSubject.
                onSelectedSubject.OnNext(hasItemList.FirstOrDefault());

                ViewDidApper();
            }
        }

        private void ResourseDownLoad()
        {
            // Uses the same type-3 filter as the page layout, so the icon of every item shown is
            // queued, owned or not.
            var itemIdList = Cache.mst.EventMofuItem.Where(e => e.Value.ItemType == 3).Select(e => e.Key);

            foreach (var id in itemIdList)
            {
                PreDownloader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_ITEM_ICON], id));
            }
            
            // Reports prep finished once every icon has been queued.
            ViewPreped();
        }

        protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
        {
            subTutorialItem.InitLoadPagePrefab(null,null);
        }
    }
}
