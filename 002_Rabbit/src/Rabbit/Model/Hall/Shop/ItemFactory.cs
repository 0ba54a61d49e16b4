/*
 * Builds the shop list. Each exchange row inside its open and close window is joined to its avatar
 * item and attributes. The user's total and daily exchange counts and owned quantity come from the
 * server response. The result for each row is an initialised ItemModel, in the enumeration order
 * of the AvatarExchange cache.
 */
namespace Rabbit.Model.Hall.Shop
{
    using System.Collections.Generic;
    using System.Linq;
    using UniRx;

    public class ItemFactory : IItemFactory
    {
		public List<ItemModel> Create(UserShopIndexResponse response)
		{
			var list = new List<ItemModel>();

            // Both bounds are inclusive, and AppDateTime.Now is read anew for each comparison.
            Cache.mst.AvatarExchange.Select(e => e.Value).Where(e => e.OpenDate <= AppDateTime.Now  && e.CloseDate >= AppDateTime.Now).Foreach(e => {

                // SingleOrDefault throws if two avatar items share an id.
                var avatarItem = Cache.mst.AvatarItem.Select(l=>l.Value).SingleOrDefault(l => e.AvatarItemID == l.AvatarItemID);
                // Exchange rows with no matching avatar item are skipped without any notice.
                if(avatarItem != null) {
                    // Attributes come out in cache order, not in AttributeList order. An exchange
                    // id missing from either count dictionary counts as 0.
                    var avatarAttributes = Cache.mst.AvatarAttribute.Where(l => avatarItem.AttributeList.Contains(l.Value.AttributeID)).Select(l => l.Value).ToList();

                    //上限
                    var exchangeCountAll = response.ExchangeCountAll.ContainsKey(e.ExchangeID) ? response.ExchangeCountAll[e.ExchangeID] : 0;
                    //本日上限
                    var exchangeCountToday = response.ExchangeCountToday.ContainsKey(e.ExchangeID) ? response.ExchangeCountToday[e.ExchangeID] : 0;
                    // Owned quantity is 0 when the user has no entry; duplicate entries for one
                    // item make SingleOrDefault throw.
                    var userAvatarItemData = response.UserAvatarItems.SingleOrDefault(l => l.AvatarItemID == e.AvatarItemID);
                    var itemCount = userAvatarItemData == null ? 0 : userAvatarItemData.Count;
                    var itemModel = new ItemModel(itemCount, exchangeCountAll, exchangeCountToday, new ItemData(e, avatarItem, avatarAttributes));
                    // Each model is initialised before it is added, so the returned list needs no
                    // further setup.
                    itemModel.Init();
                    list.Add(itemModel);
                }
            });

			return list;
		}
    }
}
