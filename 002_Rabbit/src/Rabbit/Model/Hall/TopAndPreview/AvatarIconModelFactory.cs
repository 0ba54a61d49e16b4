/*
 * Builds the three kinds of hall icon model from one UserHallTopIndexResponse by splitting the
 * user's owned avatar items by their master category in Cache.mst.AvatarItem. Each method filters
 * the same UserAvatarItemInfoResponse list, resolves each item's master record, and pairs the item
 * with display models the caller has already built. Idol items get their IdolModel, stage items
 * get their StageItemModel list, and every other category gets the one NormalAvatarModel for its
 * slot. All three filters drop items whose ID is not a master key, and output follows response
 * order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class AvatarIconModelFactory : IAvatarIconModelFactory
    {
        /// <summary>
        /// The result holds one IdolIconModel for each owned item whose master category is Idol, in
        /// response order.
        /// </summary>
        public List<IdolIconModel> CreateIdolIconModels(UserHallTopIndexResponse response, AvatarDetailModel avatarDetailModel, StageModel stageModel, List<IdolModel> idolModels)
        {
            var idolIconModels = new List<IdolIconModel>();

            response.UserAvatarItemInfoResponse
                    .Where(e => Cache.mst.AvatarItem.ContainsKey(e.AvatarItemID) && Cache.mst.AvatarItem[e.AvatarItemID].Category == (short)CATEGORY.Idol)
                    .Foreach(userAvatarItemInfoResponse =>
                    {
                        // Scans the dictionary values for a matching AvatarItemID instead of
                        // indexing by key. SingleOrDefault throws if two master values share the
                        // ID.
                        var mstAvatarItem = Cache.mst.AvatarItem.SingleOrDefault(e => e.Value.AvatarItemID == userAvatarItemInfoResponse.AvatarItemID).Value;
                        // This is null when no IdolModel has the item's ID, and the null is passed
                        // to the icon model as is. Two IdolModels with the same ID throw.
                        var idolModel     = idolModels.SingleOrDefault(e => e.AvatarItemID == userAvatarItemInfoResponse.AvatarItemID);
                        
                        var idolIconModel = new IdolIconModel(userAvatarItemInfoResponse, mstAvatarItem, avatarDetailModel, stageModel, idolModel);
                        idolIconModels.Add(idolIconModel);
                    });
            return idolIconModels;
        }

        /// <summary>
        /// Uses the same filtering as CreateIdolIconModels, but for StageItem. Each icon also
        /// receives the item's attribute data, its owned count and the placements stored under its
        /// item ID.
        /// </summary>
        public List<StageItemIconModel> CreateStageItemIconModels(UserHallTopIndexResponse response, AvatarDetailModel avatarDetailModel, StageModel stageModel, Dictionary<int, List<StageItemModel>> stageItemModelLists)
        {
            var stageItemIconModels = new List<StageItemIconModel>();

            response.UserAvatarItemInfoResponse
                    .Where(e => Cache.mst.AvatarItem.ContainsKey(e.AvatarItemID) && Cache.mst.AvatarItem[e.AvatarItemID].Category == (short)CATEGORY.StageItem)
                    .Foreach(userAvatarItemInfoResponse =>
                    {
                        // Unlike SingleOrDefault in the other two methods, Single throws when no
                        // master value matches as well as when several do.
                        var mstAvatarItemPair = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == userAvatarItemInfoResponse.AvatarItemID);
                        var mstAvatarItem     = mstAvatarItemPair.Value;
                        // Collects every master attribute whose AttributeID appears in the item's
                        // AttributeList. For example, an item listing attributes 3 and 7 yields
                        // two AttributeData entries when both exist in AvatarAttribute, and fewer
                        // when some are absent.
                        var attributeDataList = Cache.mst.AvatarAttribute
                                                     .Where(e => mstAvatarItem.AttributeList.Contains(e.Value.AttributeID))
                                                     .Select(e => new AttributeData(e.Value)).ToList();

                        // An item with no entry in stageItemModelLists leaves stageItemModelList
                        // null, and the icon is built with null.
                        stageItemModelLists.TryGetValue(userAvatarItemInfoResponse.AvatarItemID, out var stageItemModelList);
                        var stageItemIconModel = new StageItemIconModel(userAvatarItemInfoResponse,
                                                                        mstAvatarItem,
                                                                        attributeDataList,
                                                                        userAvatarItemInfoResponse.Count,
                                                                        avatarDetailModel,
                                                                        stageModel,
                                                                        stageItemModelList);
                        stageItemIconModels.Add(stageItemIconModel);
                    });
            
            return stageItemIconModels;
        }

        /// <summary>
        /// Handles every owned item whose category is neither Idol nor StageItem. The six
        /// NormalAvatarModel parameters are slot models, and one of them is chosen per item by its
        /// category.
        /// </summary>
        public List<NormalAvatarIconModel> CreateNormalAvatarIconModels(UserHallTopIndexResponse response,
                                                                        NormalAvatarModel        backgroundModel,
                                                                        NormalAvatarModel        stageWallModel,
                                                                        NormalAvatarModel        stageRoofModel,
                                                                        NormalAvatarModel        frameModel,
                                                                        NormalAvatarModel        effectModel,
                                                                        NormalAvatarModel        stageStickerModel,
                                                                        AvatarDetailModel        avatarDetailModel)
        {
            var normalAvatarIconModels = new List<NormalAvatarIconModel>();

            response.UserAvatarItemInfoResponse
                    .Where(e => Cache.mst.AvatarItem.ContainsKey(e.AvatarItemID) && Cache.mst.AvatarItem[e.AvatarItemID].Category != (short)CATEGORY.Idol && Cache.mst.AvatarItem[e.AvatarItemID].Category != (short)CATEGORY.StageItem)
                    .Foreach(userAvatarItemInfoResponse =>
                    {
                        var mstAvatarItemPair = Cache.mst.AvatarItem.SingleOrDefault(e => e.Value.AvatarItemID == userAvatarItemInfoResponse.AvatarItemID);
                        var mstAvatarItem     = mstAvatarItemPair.Value;
                        var attributeDataList = Cache.mst.AvatarAttribute
                                                     .Where(e => mstAvatarItem.AttributeList.Contains(e.Value.AttributeID))
                                                     .Select(e => new AttributeData(e.Value)).ToList();
                        // Stays null for any category not listed in the switch below, and in that
                        // case null is what gets added to the result.
                        NormalAvatarIconModel normalAvatarIconModel = null;
                        // Only the first avatar set is read, so an empty AvatarSetResponse makes
                        // First throw. body is null when that set's BodyList has no entry for the
                        // item, and two entries for the same item throw.
                        var body = response.AvatarSetResponse.First().BodyList.SingleOrDefault(e => e.AvatarItemID == userAvatarItemInfoResponse.AvatarItemID);
                        // The category picks the slot model the icon is paired with. For example,
                        // a Frame item gets frameModel and a StageSticker item gets
                        // stageStickerModel.
                        switch ((CATEGORY) mstAvatarItem.Category)
                        {
                            case CATEGORY.Background:
                                normalAvatarIconModel = new NormalAvatarIconModel(userAvatarItemInfoResponse, body, mstAvatarItem, attributeDataList, backgroundModel, avatarDetailModel);
                                break;
                            case CATEGORY.StageWall:
                                normalAvatarIconModel = new NormalAvatarIconModel(userAvatarItemInfoResponse, body, mstAvatarItem, attributeDataList, stageWallModel, avatarDetailModel);
                                break;
                            case CATEGORY.StageRoof:
                                normalAvatarIconModel = new NormalAvatarIconModel(userAvatarItemInfoResponse, body, mstAvatarItem, attributeDataList, stageRoofModel, avatarDetailModel);
                                break;
                            case CATEGORY.Frame:
                                normalAvatarIconModel = new NormalAvatarIconModel(userAvatarItemInfoResponse, body, mstAvatarItem, attributeDataList, frameModel, avatarDetailModel);
                                break;
                            case CATEGORY.Effect:
                                normalAvatarIconModel = new NormalAvatarIconModel(userAvatarItemInfoResponse, body, mstAvatarItem, attributeDataList, effectModel, avatarDetailModel);
                                break;
                            case CATEGORY.StageSticker:
                                normalAvatarIconModel = new NormalAvatarIconModel(userAvatarItemInfoResponse, body, mstAvatarItem, attributeDataList, stageStickerModel, avatarDetailModel);
                                break;
                        }
                        normalAvatarIconModels.Add(normalAvatarIconModel);
                    });
            return normalAvatarIconModels;
        }
    }
}
