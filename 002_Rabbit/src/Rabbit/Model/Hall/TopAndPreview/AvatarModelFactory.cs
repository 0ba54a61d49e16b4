/*
 * Builds the hall's view models from the top-page response and the cached master data. User avatar
 * items are split by their master Category. Category 1 items become IdolModel objects, and
 * category 2 items become StageItemModel lists keyed by item id. Both are matched against the body
 * entries of the first avatar set in the response. Items missing from the master table are
 * skipped, and the remaining methods just create new default models.
 */
namespace Rabbit.Model.Hall.TopAndPreview
{
    using System.Collections.Generic;
    using System.Linq;

    public class AvatarModelFactory : IAvatarModelFactory {
        public List<IdolModel> CreateIdols(UserHallTopIndexResponse response, IInputGuardModel inputGuardModel, IAvatarLvUp avatarLvUp, IUserHallTopYellRepository yellRepository) {
            List<IdolModel> idolModels = new List<IdolModel>();

            // Only items that exist in the master table with Category 1 become idols, in the order
            // of the response list.
            response.UserAvatarItemInfoResponse
                .Where(e => { return Cache.mst.AvatarItem.ContainsKey(e.AvatarItemID) && Cache.mst.AvatarItem[e.AvatarItemID].Category == 1; })
                .ToList()
                .ForEach(e => {

                    MstAvatarItem avatarItem = Cache.mst.AvatarItem[e.AvatarItemID];

                    UserHallTopIndexResponse.AvatarSet.Body body = null;
                    // Body stays null when the first avatar set has no entry for this item;
                    // otherwise Single expects exactly one match and would throw on duplicates,
                    // and First throws if AvatarSetResponse is empty.
                    if (response.AvatarSetResponse.First().BodyList.Any(l => l.AvatarItemID == e.AvatarItemID)) {
                        body = response.AvatarSetResponse.First().BodyList.Single(l => l.AvatarItemID == e.AvatarItemID);
                    }

                    /* 吹き出し情報 */
                    AvatarMessage avatarMessage = new AvatarMessage(
                        Cache.mst.AvatarMessage
                            .Where(l => l.Value.AvatarItemID == e.AvatarItemID)
                            .Select(l => l.Value.Text)
                            .Where(l => !string.IsNullOrEmpty(l))
                            .ToList()
                    );

                    AvatarYell avatarYell = new AvatarYell(e.Lv, avatarItem.PoolExp, e.ExpTmpGauge, e.ExpDeriverDate);

                    /* 着ている場合はキャッシュから取得する */
                    Rabbit.Hall.SpineResource spineResource = null;
                    // Only worn items take a spine resource from the avatar cache; unworn idols
                    // are built with null.
                    if (e.WearFlg)
                    {
                        spineResource = Rabbit.Hall.AvatarCache.GetInstance().GetAvatar<Rabbit.Hall.SpineResource>(e.AvatarItemID);
                    }

                    IdolModel idolModel = new IdolModel(avatarItem, body, e, spineResource, inputGuardModel, avatarMessage, avatarYell, avatarLvUp, yellRepository);
                    idolModels.Add(idolModel);

                });
            return idolModels;
        }

        public Dictionary<int, List<StageItemModel>> CreateStageItemLists(UserHallTopIndexResponse response) {
            Dictionary<int, List<StageItemModel>> stageItemModelLists = new Dictionary<int, List<StageItemModel>>();

            response.UserAvatarItemInfoResponse
                .Where(e => { return Cache.mst.AvatarItem.ContainsKey(e.AvatarItemID) && Cache.mst.AvatarItem[e.AvatarItemID].Category == 2; })
                .ToList()
                .ForEach(e =>
                {
                    List<StageItemModel> stageItemModels = new List<StageItemModel>();

                    List<UserHallTopIndexResponse.AvatarSet.Body> bodyList = response.AvatarSetResponse.First().BodyList
                        .Where(l => e.AvatarItemID == l.AvatarItemID)
                        .ToList();

                    // Creates one model per owned copy and pairs the i-th copy with the i-th
                    // matching body, so Count 3 with one body gives bodies body, null, null; Count
                    // 0 yields an empty list.
                    for (int i = 0; i < e.Count; i++)
                    {
                        UserHallTopIndexResponse.AvatarSet.Body body = i >= bodyList.Count ? null : bodyList[i];
                        int allowDirection = Cache.mst.AvatarItem[e.AvatarItemID].AllowDirection;
                        StageItemModel stageItemModel = new StageItemModel(e.AvatarItemID, i, body, allowDirection);
                        stageItemModels.Add(stageItemModel);
                    }
                    // Dictionary.Add throws if the same AvatarItemID appears twice in the filtered
                    // response.
                    stageItemModelLists.Add(e.AvatarItemID, stageItemModels);
                });
            return stageItemModelLists;
        }

        /// <summary>
        /// Each of these factory methods takes no input and returns a new default-constructed model
        /// on every call.
        /// </summary>
        public NormalAvatarModel CreateNormalAvatar() {
            return new NormalAvatarModel();
        }

        public StageWallModel CreateStageWall() {
            return new StageWallModel();
        }

        public StageRoofModel CreateStageRoof() {
            return new StageRoofModel();
        }

        public EffectModel CreateEffect()
        {
            return new EffectModel();
        }
    }
}
