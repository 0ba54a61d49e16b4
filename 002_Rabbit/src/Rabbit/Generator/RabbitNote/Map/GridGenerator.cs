using UnityEngine;

using Rabbit.Presenter.RabbitNote.Map;
using Rabbit.Model.RabbitNote.Common;
using Rabbit.Model.RabbitNote.Map;
using static Rabbit.Data.RabbitNote.Defines;

namespace Rabbit.Generator.RabbitNote.Map
{
	/// <summary>
	/// MVPグリッド(マス)生成クラス
	/// </summary>
	public class GridGenerator : MonoBehaviour
	{
		/// <summary>
		/// マスPrefab
		/// </summary>
		[SerializeField]
		private GameObject prefab;

		/// <summary>
		/// マスのPresenter,Modelを生成し、結び付ける
		/// </summary>
		/// <param name="mstGrid">マスのマスターデータ</param>
		/// <param name="status">マスの状態</param>
		/// <param name="prevGridModel">前のマス(最初のマスは null)</param>
		/// <param name="mapModel">マップのModel</param>
		/// <param name="blockerModel">入力ブロッカーのModel</param>
		/// <param name="presenter">マスのPresenter</param>
		/// <param name="model">マスのModel</param>
		public void Generate(
			MstGrowthBoardGridData mstGrid,
			GridStatus status,
			IGridModel prevGridModel,
			IMapModel mapModel,
			IBlockerModel blockerModel,
			out GridPresenter presenter,
			out IGridModel model)
		{
			var go = Instantiate(prefab);
			presenter = go.GetComponent<GridPresenter>();
			model = new GridModel(mstGrid, status, prevGridModel);
			presenter.Initialize(model, mapModel, blockerModel);
		}
	}
}
