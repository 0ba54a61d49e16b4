/*
 * Shows or hides one level icon's active indicator, as the caller's flag says.
 */
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
	public class LvIconPresenter : MonoBehaviour
	{
		#region Field
		[SerializeField]
		private GameObject _activeLvIcon = null;
		#endregion

		#region Method
		public void Init(bool active)
		{
			_activeLvIcon.SetActive(active);
			return;
		}
		#endregion
	}
}
