/*
 * Instantiates the serialized prefab with no parent, initializes its MusicItemPresenter with the
 * given model, and returns the transform so the caller can parent and position the new list item.
 */
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview {
    public class MusicItemGenerator : MonoBehaviour {

        [SerializeField]
        private GameObject _prefab;

        [SerializeField]
        private Transform _root;

        public Transform Generate(MusicItemModel musicItemModel)
        {
            var ins = Instantiate(_prefab);
            var presenter = ins.GetComponent<MusicItemPresenter>();
            presenter.Init(musicItemModel);
            return ins.transform;
        }
    }
}
