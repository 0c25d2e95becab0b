using UnityEngine;
using UnityEngine.Windows;

public class SoundManage : MonoBehaviour
{
    public static AudioClip Spawn, Die, Bonus, Respawn ,ChillMusic, Whoosh;

    static AudioSource audSrc;

    // Start is called before the first frame update
    void Start()
    {
        Spawn = Resources.Load<AudioClip>("Spawn");
        Die = Resources.Load<AudioClip>("Die");
        Bonus = Resources.Load<AudioClip>("Bonus");
        Respawn = Resources.Load<AudioClip>("Respawn");
        ChillMusic = Resources.Load<AudioClip>("ChillMusic");
        // These fields are static, so the SoundManage that started last supplies the source every
        // caller uses.
        audSrc = GetComponent<AudioSource>();
        Whoosh = Resources.Load<AudioClip>("Whoosh");

        // Played as a one-shot, so the music plays once and does not loop.
        audSrc.PlayOneShot(ChillMusic);


    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only the six names matched below play a clip; any other string plays nothing.
    /// </summary>
    public static void playSound(string clip)
    {
        if (clip == "Spawn")
        {
            audSrc.PlayOneShot(Spawn);
        }
        if (clip == "Die")
        {
            audSrc.PlayOneShot(Die);
        }
        if (clip == "Bonus")
        {
            audSrc.PlayOneShot(Bonus);
        }
        if (clip == "Respawn")
        {
            audSrc.PlayOneShot(Respawn);
        }
        if (clip == "Whoosh")
        {
            audSrc.PlayOneShot(Whoosh);
        }
        if (clip == "ChillMusic")
        {
            audSrc.PlayOneShot(ChillMusic);
        }

    }
}
