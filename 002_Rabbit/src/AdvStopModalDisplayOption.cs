/// <summary>
/// Display option for the stop modal, built with an empty string.
/// </summary>
public class AdvStopModalDisplayOption : ModalDisplayOption
{
	public AdvStopModalDisplayOption() : base(string.Empty)
	{

	}
}
