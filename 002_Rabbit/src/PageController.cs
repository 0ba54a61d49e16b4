/*
 * Base for page prefabs that exposes the panel parent and the display option cast to
 * PageDisplayOption.
 */
using UnityEngine;

/// <summary>
/// PageControllerの基底クラス。
/// </summary>
public abstract class PageController : PrefabBehaviour
{
		[SerializeField] Transform	panelParent;
		/// <summary>
		/// Null when the stored option is not a PageDisplayOption.
		/// </summary>
		public PageDisplayOption PageDisplayOption { get { return prefabDispOpt as PageDisplayOption; } }

		public Transform	PanelParent							{ get { return panelParent; } }

		public	override	void		Initialize						()
		{
			// Set before base.Initialize so the base setup already runs with it false.
			isAutoInActive = false;
			base.Initialize();
		}
}
