/*
 * Fills the costume detail panel from IAvatarCostumeDetailModel and IAvatarMotionGenerator. Scalar
 * streams write straight to labels and the slider, while reactive collections and create/reset
 * events add or clear entries in the attribute, skill-level, rare and motion lists. When the
 * motion generator finishes, the motion list is repositioned and only then is the model's
 * IsChanging cleared, ending a costume change. Every subscription is tied to this component's
 * lifetime.
 */
using Rabbit.Helper.Hall.Common;
using Rabbit.Helper.Hall.Costume;
using Rabbit.Model.Hall.Costume;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Costume
{
    public class AvatarCostumeDetailPresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel _costumeName = null;

        [SerializeField]
        private UILabel _costumeDescription = null;

        [SerializeField]
        private AvatarAttributeList _avatarAttributeList = null;

        [SerializeField]
        private UILabel _level = null;

        [SerializeField]
        private UISlider _exp = null;

        [SerializeField]
        private UILabel _expToNextLevel = null;

        [SerializeField]
        private string _levelFormat = null;

        [SerializeField]
        private UILabel _skillTitle = null;

        [SerializeField]
        private UILabel _skillName = null;

        [SerializeField]
        private UILabel _skillDescription = null;

        [SerializeField]
        private UILabel _motionTitle = null;

        [SerializeField]
        private AvatarSkillLvIconList _avatarSkillLvIconList = null;

        [SerializeField]
        private AvatarMotionList _avatarMotionList = null;

        [SerializeField]
        private AvatarRareList _avatarRareList = null;

        public void Init(IAvatarCostumeDetailModel avatarCostumeDetailModel, IAvatarMotionGenerator avatarMotionGenerator)
        {
            // Section titles are fixed message texts set once, not streams.
            _skillTitle.text = MST_MESSAGE.HALL.HALL_AVATAR_SKILL;
            _motionTitle.text = MST_MESSAGE.HALL.MOTION_LABEL_IDOL;

            avatarCostumeDetailModel.CostumeName
                .Subscribe(e =>
                {
                    _costumeName.text = e;
                })
                .AddTo(this);

            avatarCostumeDetailModel.CostumeDescription
                .Subscribe(e =>
                {
                    _costumeDescription.text = e;
                })
                .AddTo(this);


            // Attribute icons follow the model's reactive collection: each add appends one icon
            // and a reset clears them all.
            avatarCostumeDetailModel.AttributeList.ObserveAdd()
                .Subscribe(e =>
                {
                    _avatarAttributeList.AddAttribute(e.Value);
                })
                .AddTo(this);

            avatarCostumeDetailModel.AttributeList.ObserveReset()
                .Subscribe(e =>
                {
                    _avatarAttributeList.Clear();
                })
                .AddTo(this);

            avatarCostumeDetailModel.OnCompleteCreateAttribute
                .Subscribe(e =>
                {
                    // Layout runs once all attributes exist rather than after each add; the
                    // coroutine is started and not waited on.
                    StartCoroutine(_avatarAttributeList.RepositionCoroutine());
                })
                .AddTo(this);

            avatarCostumeDetailModel.Level
                .Subscribe(e =>
                {
                    // Level carries two values, passed in order as the first and second format
                    // arguments of _levelFormat.
                    _level.text = string.Format(_levelFormat, e.Item1, e.Item2);
                })
                .AddTo(this);

            avatarCostumeDetailModel.Exp
                .Subscribe(e =>
                {
                    // NGUI slider value, a fraction from 0 to 1, so the model must supply a
                    // normalized value.
                    _exp.value = e;
                })
                .AddTo(this);

            avatarCostumeDetailModel.ExpToNextLevel
                .Subscribe(e =>
                {
                    _expToNextLevel.text = e;
                })
                .AddTo(this);

            avatarCostumeDetailModel.SkillName
                .Subscribe(e =>
                {
                    _skillName.text = e;
                }).AddTo(this);

            avatarCostumeDetailModel.SkillDescription
                .Subscribe(e =>
                {
                    _skillDescription.text = e;
                })
                .AddTo(this);

            avatarCostumeDetailModel.AvatarSkillLvData.ObserveAdd()
                .Subscribe(e =>
                {
                    // Passes the entry's index in the collection along with its unlock flag and
                    // unlock level, so each icon is placed by position.
                    _avatarSkillLvIconList.AddAvatarSkillLvData(e.Index, e.Value.Unlock, e.Value.UnlockLv);
                })
                .AddTo(this);

            avatarCostumeDetailModel.AvatarSkillLvData.ObserveReset()
                .Subscribe(e =>
                {
                    _avatarSkillLvIconList.Reset();
                })
                .AddTo(this);

            avatarCostumeDetailModel.Rare
                .Subscribe(_avatarRareList.AddRareIcon)
                .AddTo(this);

            avatarCostumeDetailModel.OnCompleteCreateRare
                .Subscribe(_ =>
                {
                    StartCoroutine(_avatarRareList.RepositionCoroutine());
                })
                .AddTo(this);

            avatarCostumeDetailModel.OnResetRare
                .Subscribe(_ =>
                {
                    _avatarRareList.Clear();
                })
                .AddTo(this);


            avatarMotionGenerator.OnCreate
                .Subscribe(_avatarMotionList.AddMotion)
                .AddTo(this);

            avatarMotionGenerator.OnReset
                .Subscribe(_avatarMotionList.Clear)
                .AddTo(this);

            avatarMotionGenerator.OnCompleteCreate
                .SelectMany(Observable.FromCoroutine<Unit>(_avatarMotionList.RepositionCoroutine))
                .Subscribe(_ =>
                {
                    // Cleared only after the motion list has been laid out, so the model treats
                    // the change as finished only once the UI is settled.
                    avatarCostumeDetailModel.IsChanging = false;
                })
                .AddTo(this);
        }
    }
}
