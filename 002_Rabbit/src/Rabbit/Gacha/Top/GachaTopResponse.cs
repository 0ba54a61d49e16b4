/*
 * Parses the server's top response into two maps from gacha id to per-user gacha state, one for
 * normal gachas and one for event gachas. The repository reads these maps for its lookups.
 */
namespace Rabbit.Gacha.Top {
	using System.Collections.Generic;

	public class GachaTopResponse {
		public IDictionary<int, OpenGachaData> OpenGachaData { get; private set; }

		public IDictionary<int, OpenEventGachaData> OpenEventGachaData { get; private set; }

		public GachaTopResponse (AppData response) {
			this.OpenGachaData = new Dictionary<int, OpenGachaData>();
			// Keys arrive as objects and are turned into ints through their text; two keys that
			// parse to the same id would make Add throw.
			foreach (KeyValuePair<object, object> gachaData in response["open_gacha_data"]) {
				var gachaId = int.Parse(gachaData.Key.ToString());
				var gachaData1 = gachaData.Value as AppData;
				var openGachaData = new OpenGachaData(gachaData1);
				this.OpenGachaData.Add(gachaId, openGachaData);
			}

			this.OpenEventGachaData = new Dictionary<int, OpenEventGachaData>();
			foreach (KeyValuePair<object, object> gachaData in response["open_event_gacha_data"]) {
				var gachaId = int.Parse(gachaData.Key.ToString());
				var gachaData1 = gachaData.Value as AppData;
				var openGachaData = new OpenEventGachaData(gachaData1);
				this.OpenEventGachaData.Add(gachaId, openGachaData);
			}
		}
	}
}
