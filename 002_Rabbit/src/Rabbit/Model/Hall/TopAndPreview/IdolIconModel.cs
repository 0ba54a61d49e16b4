/*
 * Icon model for an idol avatar item that ties its IdolModel to the stage and to the shared detail
 * panel. Init must be called to subscribe: reset events from the idol add it to or remove it from
 * the StageModel, and each user item record the idol publishes replaces the cached one. Dragging
 * runs StartMoveAvatar, MoveAvatar, EndMoveAvatar, each gated by the idol's Located and Locating
 * flags. OpenDetail reads the master cache to build skill, attribute and motion level data for the
 * panel. Unsubscribe disposes what Init subscribed.
 */
using System.Linq;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class IdolIconModel : BaseAvatarIconModel
    {
        /// <summary>
        /// Not readonly because UpdateAvatarItemInfo replaces this record whenever the idol model
        /// publishes a new one.
        /// </summary>
        private UserHallTopIndexResponse.UserAvatarItemInfo _userAvatarItemInfo;
        private MstAvatarItem _mstAvatarItem;
        private readonly AvatarDetailModel _avatarDetailModel;
        private readonly IdolModel _idolModel;
        private readonly StageModel _stageModel;

        private readonly BoolReactiveProperty _selected = new BoolReactiveProperty();
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public IdolIconModel(
            UserHallTopIndexResponse.UserAvatarItemInfo userAvatarItemInfoResponse,
            MstAvatarItem mstAvatarItem,
            AvatarDetailModel avatarDetailModel,
            StageModel stageModel,
            IdolModel idolModel) :
            base(userAvatarItemInfoResponse, mstAvatarItem)
        {
            _userAvatarItemInfo = userAvatarItemInfoResponse;
            _mstAvatarItem = mstAvatarItem;
            _avatarDetailModel = avatarDetailModel;
            _stageModel = stageModel;
            _idolModel = idolModel;
        }

        public IReadOnlyReactiveProperty<bool> Selected { get { return _selected; } }

        public IReadOnlyReactiveProperty<bool> Located { get { return _idolModel.Located; } }

        public IReadOnlyReactiveProperty<bool> Focus { get { return _idolModel.Focus; } }

        public bool WearFlg { get { return _userAvatarItemInfo.WearFlg; } }

        public void Init()
        {
            _idolModel.OnReset
                .Subscribe(e =>
                    {
                        if (e)
                        {
                            _stageModel.AddIdol(_idolModel);
                        }
                        else
                        {
                            _stageModel.RemoveIdol(_idolModel);
                        }
                    })
                .AddTo(_disposables);

            _idolModel.UserAvatarItemInfo
                .Subscribe(e => { UpdateAvatarItemInfo(e); })
                .AddTo(_disposables);
        }

        public void Locate()
        {
            // Acts only when the idol is already located, putting it back on the stage.
            if (_idolModel.Located.Value)
            {
                _stageModel.AddIdol(_idolModel);
                _idolModel.Located.Value = true;
            }
        }

        public void StartMoveAvatar()
        {
            // A drag starts only for an idol that is neither placed nor already moving, so a
            // second start during a drag is ignored. The idol is added to the stage before
            // StartMove.
            if (!_idolModel.Located.Value && !_idolModel.Locating.Value)
            {
                _stageModel.AddIdol(_idolModel);
                _idolModel.StartMove();
            }
        }

        public void MoveAvatar(Vector2 delta)
        {
            // Deltas are forwarded only during a drag of an unplaced idol; moves arriving before
            // StartMoveAvatar or after placement are dropped.
            if (!_idolModel.Located.Value && _idolModel.Locating.Value)
            {
                _idolModel.Move(delta);
            }
        }

        public void EndMoveAvatar()
        {
            // Same gate as MoveAvatar, so an end without a matching start does nothing.
            if (!_idolModel.Located.Value && _idolModel.Locating.Value)
            {
                _idolModel.EndMove();
            }
        }

        public override void OpenDetail(float positionX)
        {
            //スキルのcurrentレベルとmaxレベル
            var skillCurrentLv = 1;
            // The maximum skill level is the number of master skill rows for this item; for
            // example, rows at avatar levels 1, 10 and 20 give 3.
            var skillMaxLv = Cache.mst.AvatarSkill.Count(e => e.Value.AvatarItemID == _userAvatarItemInfo.AvatarItemID);

            // When the user's SkillID is a master key, the current level counts this item's rows
            // whose avatar level is at most that skill's level: with rows at 1, 10 and 20 and the
            // skill at 10, it is 2. Otherwise it stays 1.
            if (Cache.mst.AvatarSkill.Any(e => e.Key == _userAvatarItemInfo.SkillID))
            {
                skillCurrentLv = Cache.mst.AvatarSkill.Where(e => e.Value.AvatarItemID == _userAvatarItemInfo.AvatarItemID)
                    .Count(e => e.Value.AvatarLv <= Cache.mst.AvatarSkill[_userAvatarItemInfo.SkillID].AvatarLv);
            }

            // With no skill row for this SkillID, the name and description are left empty.
            var mstAvatarSkill = Cache.mst.AvatarSkill.SingleOrDefault(e => e.Value.SkillID == _userAvatarItemInfo.SkillID).Value;

            var skillData = new SkillData(mstAvatarSkill != null ? mstAvatarSkill.Name : string.Empty, mstAvatarSkill != null ? mstAvatarSkill.Description : string.Empty
                , skillCurrentLv, skillMaxLv);

            // Keeps the master attribute rows whose ID is in the item's attribute list, in the
            // order the master table enumerates them. IDs with no master row are skipped.
            var attributeDataList = Cache.mst.AvatarAttribute
                .Where(e => _mstAvatarItem.AttributeList.Contains(e.Value.AttributeID))
                .Select(e => new AttributeData(e.Value)).ToList();

            // Current motion level is the number of motions the user owns, and the maximum is this
            // item's unlock row count; for example, 2 owned of 5 rows gives 2/5.
            var motionCurrentLv = _userAvatarItemInfo.MotionList.Count;
            var motionMaxLv = Cache.mst.AvatarUnlock.Count(e => e.Value.AvatarItemId == _userAvatarItemInfo.AvatarItemID);

            var motionLv = new MotionLv(motionCurrentLv, motionMaxLv);

            // The name comes from the base class's reactive Name, and the experience percentage is
            // read from the idol model at the moment of opening.
            _avatarDetailModel.OpenIdolDetail(positionX, Name.Value, _idolModel.ExpPercent, skillData,
                attributeDataList, motionLv);
        }

        public void Reset()
        {
            // An idol that is not located is left as it is.
            if (_idolModel.Located.Value)
            {
                _idolModel.Reset();
                _stageModel.RemoveIdol(_idolModel);
            }
        }

        public void UpdateData(UserHallTopIndexResponse.AvatarSet.Body body)
        {
            _idolModel.UpdateData(body);

            // Located is read after UpdateData, so the check uses whatever state the update
            // leaves.
            if (_idolModel.Located.Value)
            {
                _stageModel.AddIdol(_idolModel);
            }
        }

        public void OverwriteData()
        {
            _idolModel.OverwriteData();

            // The new flag is cleared only if the idol is located after the overwrite.
            if (_idolModel.Located.Value)
            {
                NewFlg.Value = false;
            }
        }

        public void Unsubscribe()
        {
            // Clear disposes the subscriptions made in Init and leaves the CompositeDisposable
            // usable, so Init can subscribe again afterwards.
            _disposables.Clear();
        }

        public void UpdateAvatarItemInfo(UserHallTopIndexResponse.UserAvatarItemInfo userAvatarItemInfoResponse)
        {
            _userAvatarItemInfo = userAvatarItemInfoResponse;
        }

        public void UpdateAvatarItemExp(UserHallTopIndexResponse.UserAvatarItemInfo userAvatarItemInfo)
        {
            _idolModel.UpdateExp(userAvatarItemInfo);
        }

        public void SetWeared(bool wearFlg)
        {
            // WearFlg returns this value until UpdateAvatarItemInfo swaps in another record.
            _userAvatarItemInfo.WearFlg = wearFlg;
        }
    }
}
