/// <summary>
/// Copies a user-step row into read-only values at construction: three as readonly fields and the
/// rest as properties with private setters. Every column is required, so a missing key or a wrong
/// type throws in the constructor.
/// </summary>
public class MstUserStepData
{
	public readonly int incrementNumber;
	public readonly int storyFunctions;
	public readonly int partId;


    public MstUserStepData(AppData appData)
    {
        stepId = (int)appData["step_id"];
        comment = (string)appData["comment"];
        openFunctions = (int)appData["open_functions"];
		modalType = (int)appData["modal_type"];
		selfUnlockId = (int)appData["self_unlock_id"];
		// other_unlock_id is kept as an unparsed string, unlike the integer selfUnlockId.
		otherUnlockId = (string)appData["other_unlock_id"];
		incrementNumber = (int)appData["increment_number"];
		storyFunctions = (int)appData["story_functions"];
		partId = (int)appData["part_id"];
	}

	public int stepId{ get; private set; }
	public string comment{ get; private set; }
	public int openFunctions{ get; private set; }
	public int modalType{ get; private set; }
	public int selfUnlockId{ get; private set; }
	public string otherUnlockId{ get; private set; }
}
