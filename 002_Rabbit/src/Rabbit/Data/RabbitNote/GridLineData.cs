/*
 * Holds one line drawn from a grid square back to the previous square: its length as a sprite
 * height, its direction in 45-degree steps, and the square's status at drawing time.
 */
using static Rabbit.Data.RabbitNote.Defines;

namespace Rabbit.Data.RabbitNote
{
	/// <summary>
	/// マスから前のマスへ引く線のデータ.
	/// </summary>
	public class GridLineData
	{
		/// <summary>
		/// 線の長さ(スプライトの高さ).
		/// </summary>
		public float height { get; private set; }

		/// <summary>
		/// 線の向き(45度単位).
		/// </summary>
		public GridLineDirection direction { get; private set; }

		/// <summary>
		/// 線を引いた時のマスの状態.
		/// </summary>
		public GridStatus gridStatus { get; private set; }

		/// <summary>
		/// The setters are private, so all three values are fixed here and cannot change
		/// afterwards.
		/// </summary>
		public GridLineData(float height, GridLineDirection direction, GridStatus gridStatus)
		{
			this.height = height;
			this.direction = direction;
			this.gridStatus = gridStatus;
		}
	}
}
