/*
 * Writes the name given to Init into a serialized label for display.
 */
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class AttributePresenter : MonoBehaviour
    {
        [SerializeField]
        private UILabel _name;

        public void Init(string name)
        {
            _name.text = name;
        }
    }
}
