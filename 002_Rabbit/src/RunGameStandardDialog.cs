/*
 * Dialog with no logic of its own; it only names its prefab path.
 */
using UnityEngine;

public class RunGameStandardDialog : BaseDialogController
{
    // ------------------------------------------
    // DialogController

    public override string Path
    {
        get { return "Prefabs/Dialog/RunGame/RunGameStandardDialog"; }
    }

}
