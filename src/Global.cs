/*
 * Holds static game state shared across scenes: fuel prices, the completed-level count, the
 * selected level, cash, menu-visit counter, settings dropdown indexes and a UI press counter.
 * Awake loads the completed levels and cash from PlayerPrefs, and Start sets the fixed prices. Its
 * static helpers flip the stored Volume flag and mute or unmute every audio source present when
 * called.
 */
using UnityEngine;
using IronSourceHelper;
using UnityEngine.Advertisements;

public class Global : MonoBehaviour 
{
    public static float PatrolPrice;
    public static float HiOctanePrice;
    public static float DieselPrice;
    public static bool ConnectedABarrel;

    public static int GP_MM;

    /// <summary>
    /// Loaded from PlayerPrefs key CompletedLevels; the level-selection screen unlocks buttons at
    /// indexes below this count.
    /// </summary>
    public static int compLevels;

    public static int Level;

    public static int cycleIndex;


    public static int Cash;

    public static int GPE;

    public static int UIClicked;

    /// <summary>
    /// Dropdown indexes for quality and resolution; they live only in these statics for the session
    /// and are not saved.
    /// </summary>
    public static int QIndex;
    public static int RIndex;

    void Awake()
    {
        // On first run the key is created with 0 so later reads and comparisons find it.
        if (PlayerPrefs.HasKey("CompletedLevels"))
        {
            compLevels = PlayerPrefs.GetInt("CompletedLevels");
        }
        else
        {
            compLevels = 0;
            PlayerPrefs.SetInt("CompletedLevels", compLevels);     
        }

        Cash = PlayerPrefs.GetInt("Cash");
        GPE = 0;
        // Level 0 means unset; level numbers start at 1.
        if (Level == 0)
        {
            Level = 1;
        }
    }

	void Start () 
    {
        PatrolPrice = 1.21f;
        HiOctanePrice = 1.76f;
        DieselPrice = 2.24f;

        if(Level == 0)
        {
            Level = 1;
        }

	}

    /// <summary>
    /// Only flips the stored flag; callers set sprites and mute state from the value read before
    /// calling this.
    /// </summary>
    public static void VolumeONOFF()
    {
        if (PlayerPrefs.GetInt("Volume") == 0)
        {
            PlayerPrefs.SetInt("Volume", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Volume", 0);
        }
    }

    public static void SoundOn()
    {
        // Affects only sources that exist at call time; sources created later keep their own mute
        // setting.
        AudioSource[] audiosources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        for (int i = 0; i < audiosources.Length; i++)
        {
            audiosources[i].mute = false;
        }
    }
    public static void SoundOff()
    {
        AudioSource[] audiosources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        for (int i = 0; i < audiosources.Length; i++)
        {
            audiosources[i].mute = true;
        }
    }

    /// <summary>
    /// Press and release balance a counter of active UI touches; a release with no press is clamped
    /// back to zero.
    /// </summary>
    public void UIClick()
    {
        UIClicked++;
    }

    public void UIRelease()
    {
        UIClicked--;
        if(UIClicked<0)
        {
            UIClicked = 0;
        }
    }
}
