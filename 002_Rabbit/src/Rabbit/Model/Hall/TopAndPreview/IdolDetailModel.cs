/*
 * Holds the idol detail panel's fields as writable reactive properties that
 * AvatarDetailModel.OpenIdolDetail fills and the view observes. Until the first open, name,
 * attribute list, skill and motion level are null and the experience percentage is zero.
 */
using System.Collections.Generic;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class IdolDetailModel
    {
        private readonly ReactiveProperty<string> _name = new ReactiveProperty<string>();
        private readonly ReactiveProperty<List<AttributeData>> _attributeList = new ReactiveProperty<List<AttributeData>>();
        private readonly ReactiveProperty<float> _expPercent = new ReactiveProperty<float>();
        private readonly ReactiveProperty<SkillData> _skillData = new ReactiveProperty<SkillData>();
        private readonly ReactiveProperty<MotionLv> _motionLv = new ReactiveProperty<MotionLv>();

        public IdolDetailModel()
        {
        }

        public IReactiveProperty<string> Name { get { return _name; } }

        public IReactiveProperty<float> ExpPercent { get { return _expPercent; } }

        public IReactiveProperty<List<AttributeData>> AttributeList { get { return _attributeList; } }

        public IReactiveProperty<SkillData> SkillData { get { return _skillData; } }

        public IReactiveProperty<MotionLv> MotionLv { get { return _motionLv; } }
    }
}
