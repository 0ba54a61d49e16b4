/*
 * Creates a character status-up view by instantiating a prefab, taking its CharaUpStatusPresenter
 * and binding it to a new CharaUpStatusModel. The two Generate overloads differ only in how the
 * model is built: from a character profile id or from a BoardUpStatusData. Both hand the presenter
 * and model back through out parameters so the caller can keep driving the model.
 */
using System;
using UnityEngine;
using Rabbit.Model.Chara;
using Rabbit.Presenter.Chara;

namespace Rabbit.Generator.Chara
{
    public class CharaUpStatusGenerator : MonoBehaviour
    {
        /// <summary>
        /// Must have a CharaUpStatusPresenter on its root object, because GetComponent below looks
        /// only at the root; a prefab without it makes presenter null and Initialize throws.
        /// </summary>
        [SerializeField]
        private GameObject prefab;

        public void Generate(out CharaUpStatusPresenter presenter, out CharaUpStatusModel model, int charaProfileId)
        {
            // No parent is given, so the clone starts at the scene root and the caller must place
            // it.
            GameObject characonGameObject = UnityEngine.Object.Instantiate(prefab);
            presenter = characonGameObject.GetComponent<CharaUpStatusPresenter>();
            model = new CharaUpStatusModel(charaProfileId);
            // Initialize subscribes the labels before it calls model.Initialize, so the model's
            // first values already reach the UI by the time Generate returns.
            presenter.Initialize(model);
        }

        public void Generate(out CharaUpStatusPresenter presenter, out CharaUpStatusModel model, BoardUpStatusData data)
        {
            GameObject characonGameObject = UnityEngine.Object.Instantiate(prefab);
            presenter = characonGameObject.GetComponent<CharaUpStatusPresenter>();
            model = new CharaUpStatusModel(data);
            presenter.Initialize(model);
        }
    }
}
