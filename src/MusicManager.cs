/*
 * Stores a static music on/off flag and plays the ChillMusic clip through SoundManage on each
 * toggle.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static bool audioState;

    public void toggleMusic(bool musicState)
    {
        SoundManage.playSound("ChillMusic");
        if (musicState == true)
        {
            audioState = true;
        }
        else { 
            audioState = false;
        }
    }
}
