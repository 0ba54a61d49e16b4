/*
 * Binds the costume list to its sort model and to the costume generator. Generated costumes are
 * added to the list, and once a batch is laid out the sort model is told sorting is allowed. Sort
 * label and order changes flow from the model to the list, and the two buttons forward clicks back
 * to the model.
 */
using Rabbit.Helper.Hall.Costume;
using Rabbit.Model.Hall.Costume;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Costume
{
    public class AvatarCostumeListPresenter : MonoBehaviour
    {
        [SerializeField]
        private AvatarCostumeList _avatarCostumeList = null;

        private IAvatarCostumeSortModel _avatarCostumeSortModel;

        public void Init(IAvatarCostumeSortModel avatarCostumeSortModel, IAvatarCostumeGenerator avatarCostumeGenerator)
        {

            _avatarCostumeSortModel = avatarCostumeSortModel;

            avatarCostumeGenerator.OnCreate
                .Subscribe(_avatarCostumeList.AddCostume)
                .AddTo(this);

            avatarCostumeGenerator.OnCreateCompleted
                .SelectMany(_ =>
                    Observable.FromCoroutine<Unit>(observer => _avatarCostumeList.RepositionCoroutine(observer))
                )
                .Subscribe(_ =>
                {
                    _avatarCostumeSortModel.AllowSorting();
                })
                .AddTo(this);

            avatarCostumeGenerator.OnReset
                .Subscribe(_avatarCostumeList.Clear)
                .AddTo(this);

            _avatarCostumeSortModel.Se
                .Subscribe(e =>
                {
                    AppMgrs.audio.PlaySe(e);
                })
                .AddTo(this);

            _avatarCostumeSortModel.SortName
                .SkipLatestValueOnSubscribe()
                .Subscribe(_avatarCostumeList.SetSortButtonText)
                .AddTo(this);

            _avatarCostumeSortModel.IsSortOrderDescending
                .SkipLatestValueOnSubscribe()
                .Subscribe(_avatarCostumeList.SetDescending)
                .AddTo(this);

            // Called after every subscription is in place so that events raised while it
            // initializes are not lost.
            _avatarCostumeSortModel.Init();
        }

        public void OnClickSortButton()
        {
            _avatarCostumeSortModel.SwitchSort();
        }

        public void OnClickSortOrderButton()
        {
            _avatarCostumeSortModel.SwitchSortOrder();
        }
    }
}
