/*
 * Pairs an item id with a hex colour, white by default. The colour stays settable so that
 * PuddingModel can recolour a layer in place.
 */
namespace Rabbit.PuddingFactory.Make
{
	public class PuddingParts
	{
		public PuddingParts(int itemId, string color = "#FFFFFF")
		{
			this.ItemId = itemId;
			this.HexColor = color;
		}

		public PuddingParts(MstPuddingFactoryDefaultItem item)
		{
			this.ItemId = item.ItemId;
			this.HexColor = item.HexColor;
		}

		public int ItemId { get; private set; }

		public string HexColor { get; set; }
	}
}
