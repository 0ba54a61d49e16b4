/*
 * Drives one detail panel that shows either an idol or a normal avatar. Each Open method marks the
 * panel active, sets which kind is shown, records the horizontal position, then pushes the content
 * into the matching sub-model, whose reactive properties the view observes. Close only clears the
 * active flag, so the last detail type, position and sub-model values stay until the next open
 * overwrites them.
 */
using System.Collections.Generic;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class AvatarDetailModel
    {
        private readonly ReactiveProperty<float> _positionX = new ReactiveProperty<float>();
        private readonly ReactiveProperty<bool> _active = new ReactiveProperty<bool>();
        private readonly ReactiveProperty<DETAIL_TYPE> _detailType = new ReactiveProperty<DETAIL_TYPE>();

        private readonly IdolDetailModel _idolDetailModel;
        private readonly NormalAvatarDetailMdoel _normalAvatarDetailModel;

        public AvatarDetailModel(IdolDetailModel idolDetailModel, NormalAvatarDetailMdoel normalAvatarDetailModel)
        {
            _idolDetailModel = idolDetailModel;
            _normalAvatarDetailModel = normalAvatarDetailModel;
        }

        public IReadOnlyReactiveProperty<float> PositionX { get { return _positionX; } }

        public IReadOnlyReactiveProperty<bool> Active { get { return _active; } }

        public IReadOnlyReactiveProperty<DETAIL_TYPE> DetailType { get { return _detailType; } }

        public void OpenIdolDetail(float positionX, string name, float expPercent, SkillData skillData, List<AttributeData> attributeDataList,
                       MotionLv motionLv)
        {
            // Subscribers are notified synchronously in this order: active, detail type, position,
            // then each sub-model field. A ReactiveProperty skips equal values, so reopening the
            // same kind emits nothing for DetailType.
            _active.Value = true;
            _detailType.Value = DETAIL_TYPE.IDOL;

            _positionX.Value = positionX;

            _idolDetailModel.Name.Value = name;
            _idolDetailModel.ExpPercent.Value = expPercent;
            _idolDetailModel.SkillData.Value = skillData;
            // The list is stored by reference and compared by reference, so assigning the same
            // list instance again raises no notification.
            _idolDetailModel.AttributeList.Value = attributeDataList;
            _idolDetailModel.MotionLv.Value = motionLv;
        }

        public void OpenNormalAvatarDetail(float positionX, string name, string description, int rare, List<AttributeData> attributeDataList)
        {
            _active.Value = true;
            _detailType.Value = DETAIL_TYPE.OTHER;

            _positionX.Value = positionX;

            _normalAvatarDetailModel.Name.Value = name;
            _normalAvatarDetailModel.Description.Value = description;
            _normalAvatarDetailModel.AttributeDataList.Value = attributeDataList;
            _normalAvatarDetailModel.Rare.Value = rare;
        }

        public void Close()
        {
            _active.Value = false;
        }
    }
}
