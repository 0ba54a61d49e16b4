/*
 * Builds a tutorial deck from a plain list of characters instead of server data: deck number 1, a
 * fixed id, and a name from the tutorial message.
 */
using System.Collections.Generic;

public class TutorialUserDeckData : UserDeckData
{
	public override string id => "1";

	public override int deckNo => 1;

	public override string name => MST_MESSAGE.TUTORIAL.USER_DECK_NAME;

	public override string centerCharaUniqueId => centerCharaData.charaUniqueId;

	public TutorialUserDeckData(List<UserCharaData> userCharaDataList)
		: base((AppData)null, (IDictionary<string, UserCharaData>)null)
	{
		_totalAttributeRedValue = 0;
		_totalAttributeBlueValue = 0;
		_totalAttributeGreenValue = 0;
		int slotIdNumber = 1;
		int slotNo = 1;
		slotDataDic = new Dictionary<string, UserDeckSlotData>();
		slotList = new Dictionary<string, UserCharaData>();
		slotNoList = new Dictionary<string, int>();
		slotCharaUniqueList = new Dictionary<string, string>();
		centerCharaData = null;
		// The first character becomes the center, the colour totals add every character's values,
		// and slot ids and numbers both start at 1 and rise together, e.g. three characters fill
		// slots "1", "2" and "3". With an empty list the center stays null, so centerCharaUniqueId
		// needs at least one character.
		foreach (UserCharaData userCharaData in userCharaDataList)
		{
			if (centerCharaData == null)
			{
				centerCharaData = userCharaData;
			}
			_totalAttributeRedValue += userCharaData.redValue;
			_totalAttributeBlueValue += userCharaData.blueValue;
			_totalAttributeGreenValue += userCharaData.greenValue;
			SetSlot(slotIdNumber.ToString(), slotNo, userCharaData.charaUniqueId, userCharaData);
			slotIdNumber++;
			slotNo++;
		}
	}

	public TutorialUserDeckData(AppData deckParam, IDictionary<string, UserCharaData> charaList)
		: base(deckParam, charaList)
	{
	}

	public override void SetSlot(string slotId, int slotNo, string charaUniqueId, UserCharaData userChara)
	{
		// Adding an existing slot id throws, while the unique-id map is keyed by character, so a
		// character listed twice keeps only its later slot.
		slotDataDic.Add(slotId, new UserDeckSlotData(slotId, slotNo, charaUniqueId));
		slotList.Add(slotId, userChara);
		slotNoList.Add(slotId, slotNo);
		slotCharaUniqueList[userChara.charaUniqueId] = slotId;
	}
}
