/*
 * Wraps one normal avatar item as an icon and keeps its Located flag in step with
 * NormalAvatarModel. The flag starts from whether a server body was supplied. After Init, adding
 * or removing this item's key in the model's Avatars sets the flag true or false. Locate,
 * ToggleLocated, UpdateData and Reset push changes through NormalAvatarModel.Change. OverwriteData
 * rebuilds the stored body from what the model now holds.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class NormalAvatarIconModel : BaseAvatarIconModel
    {
        public NormalAvatarIconModel(UserHallTopIndexResponse.UserAvatarItemInfo userAvatarItemInfoResponse,
            UserHallTopIndexResponse.AvatarSet.Body bodyResponse, MstAvatarItem mstAvatarItem,
            List<AttributeData> attributeDataList, NormalAvatarModel normalAvatarModel, AvatarDetailModel avatarDetailModel) : base(userAvatarItemInfoResponse, mstAvatarItem)
        {
            _attributeDataList = attributeDataList;
            _normalAvatarModel = normalAvatarModel;
            _avatarDetailModel = avatarDetailModel;
            _bodyResponse = bodyResponse;
            // A null body means the item is not placed, so the icon starts unlocated.
            _located = new BoolReactiveProperty(bodyResponse != null);
        }
        
        private UserHallTopIndexResponse.AvatarSet.Body _bodyResponse;
        private readonly List<AttributeData> _attributeDataList;
        private readonly NormalAvatarModel _normalAvatarModel;
        private readonly AvatarDetailModel _avatarDetailModel;
        private readonly BoolReactiveProperty _located;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();


        //装備中（TOP置いてる）
        public List<AttributeData> AttributeDataList => _attributeDataList;
        public ReadOnlyReactiveProperty<bool> Located => _located.ToReadOnlyReactiveProperty();

        public void Init()
        {
            // Only events whose key equals this icon's AvatarItemID change the flag, which lets
            // many icons watch one collection; Unsbscribe ends these subscriptions.
            _normalAvatarModel.Avatars.ObserveAdd()
                .Where(e => e.Key == AvatarItemID).Subscribe(e => { _located.Value = true; })
                .AddTo(_disposables);
            _normalAvatarModel.Avatars.ObserveRemove()
                .Where(e => e.Key == AvatarItemID).Subscribe(e => { _located.Value = false; })
                .AddTo(_disposables);
        }

        public void Locate()
        {
            if (_located.Value)
            {
                // Runs only when already located, and passes false as the third argument, the slot
                // UpdateData fills with playEffect.
                _normalAvatarModel.Change(AvatarItemID, CategoryData.Value, false);
            }
        }

        public void ToggleLocated()
        {
            // Calls Change with true whatever the current Located value is.
            _normalAvatarModel.Change(AvatarItemID, CategoryData.Value, true);
        }


        public override void OpenDetail(float positionX)
        {
            _avatarDetailModel.OpenNormalAvatarDetail(positionX, Name.Value, Description, Rare.Value, _attributeDataList);
        }

        public void Unsbscribe()
        {
            _disposables.Clear();
        }

        /// <summary>
        /// ローカルデータとサーバーのデータを切り替え
        /// </summary>
        public void UpdateData(UserHallTopIndexResponse.AvatarSet.Body body, bool playEffect)
        {
            // Reset runs first, taking the item down if it is placed and clearing the body, so
            // every update starts from the unlocated state and a null body leaves it down.
            Reset();
            _bodyResponse = body;
            _located.Value = _bodyResponse != null;
            if (_located.Value)
            {
                _normalAvatarModel.Change(AvatarItemID, CategoryData.Value, playEffect);
            }
        }

        /// <summary>
        /// サーバー反映結果に合わせてデータを更新
        /// </summary>
        public void OverwriteData()
        {
            // The stored body becomes a new one built from only the item ID when the model's
            // Avatars holds this key, and null otherwise, so it mirrors the model after the server
            // result.
            if (_normalAvatarModel.Avatars.Any(e => e.Key == AvatarItemID))
            {
                _bodyResponse = new UserHallTopIndexResponse.AvatarSet.Body(AvatarItemID);
            }
            else
            {
                _bodyResponse = null;
            }

            // NewFlg is cleared only while the item is located, so a placed item loses its new
            // mark.
            if (_located.Value)
            {
                NewFlg.Value = false;
            }
        }

        /// <summary>
        /// 装備しているなら下げる
        /// </summary>
        public void Reset()
        {
            if (_located.Value)
            {
                _normalAvatarModel.Change(AvatarItemID, CategoryData.Value, false);
            }

            // Whatever the prior state, Reset leaves the icon unlocated with a null body.
            _located.Value = false;
            _bodyResponse = null;
        }
    }
}
