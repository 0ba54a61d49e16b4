/*
 * Holds an audio clip and three JSON strings set in the inspector, with no behaviour of its own.
 */
using UnityEngine;

public class TestPlayData : MonoBehaviour
{
    public AudioClip bgmClip;
    public string jsonText;
    public string jsonText3;
    public string jsonText4;
}
