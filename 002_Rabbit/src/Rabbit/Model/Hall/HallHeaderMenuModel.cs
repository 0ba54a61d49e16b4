/*
 * Holds the hall header's panel title as a reactive value set in the constructor; with no setter
 * here, subscribers only ever get that initial title.
 */
using UniRx;
namespace Rabbit.Model.Hall
{
	public class HallHeaderMenuModel : IHallHeaderMenuModel
	{
		#region Fields

		readonly ReactiveProperty<string> _panelTitle;

		#endregion

		#region Constructor

		public HallHeaderMenuModel(string panelTitle)
		{
			_panelTitle = new ReactiveProperty<string>(panelTitle);
		}

		#endregion

		#region Properties

		public IReadOnlyReactiveProperty<string> PanelTitle { get { return _panelTitle; } }

		#endregion
	}
}
