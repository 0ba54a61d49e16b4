/*
 * Clones the serialized prefab and takes its IdolPresenter. It builds an IdolModel from the list
 * model, profile data and two display flags, initializes the presenter with it, and hands both
 * back through out parameters.
 */
using UnityEngine;
using Rabbit.Presenter.RabbitNote.Top;
using Rabbit.Model.RabbitNote.Top;

namespace Rabbit.Generator.RabbitNote.Top
{
    public class IdolIconGenerator : MonoBehaviour
    {
        [SerializeField]
        private GameObject prefab;

        public void Generate(out IdolPresenter presenter, out IdolModel model, IIdolListModel listModel, MstCharaProfileData mstCharaProfile, bool isDisplay, bool isRight)
        {
            var go = GameObject.Instantiate(prefab);
            presenter = go.GetComponent<IdolPresenter>();
            model = new IdolModel(listModel, mstCharaProfile, isDisplay, isRight);
            presenter.Initialize(model);
        }
    }
}
