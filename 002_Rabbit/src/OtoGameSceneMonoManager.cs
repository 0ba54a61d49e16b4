/*
 * Scene manager for the game scene with only an unassigned access field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OtoGameSceneMonoManager : SceneMonoManager
{
    ResourceAccess access;

    public OtoGameSceneMonoManager()
    {
    }
}
