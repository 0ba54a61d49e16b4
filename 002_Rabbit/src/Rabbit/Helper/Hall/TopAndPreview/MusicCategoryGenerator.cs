/*
 * Instantiates the serialized prefab with no parent, initializes its MusicCategoryPresenter with
 * the given model, and returns the new object's transform for the caller to place.
 */
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview {
    public class MusicCategoryGenerator : MonoBehaviour {

        [SerializeField]
        private GameObject _prefab;

        public Transform Generate(MusicCategoryModel musicCategoryModel)
        {
            var ins = Instantiate(_prefab);
            var presenter = ins.GetComponent<MusicCategoryPresenter>();
            presenter.Init(musicCategoryModel);
            return ins.transform;
        }
    }
}
