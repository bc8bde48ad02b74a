/*
 * Keeps one copy of the player's saved progress and settings, such as gold, upgrades, hats, items
 * and flags, alive across scene loads. It also sets the frame rate and screen resolution at
 * startup.
 */
using UnityEngine;

public class DataManager : MonoBehaviour
{
    private static DataManager instance = null;

    public static DataManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        Application.targetFrameRate = 60;

        // The first instance persists across scenes. Any later copy, for example from reloading a
        // scene, destroys itself.
        if (null == instance)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        // Sets the height to 16:9 of the current width using integer division: 1920 gives 1080,
        // and 1366 gives 765.
        Screen.SetResolution(Screen.width, (Screen.width / 16 * 9), true);
    }

    public double currentGold;
    public float farthestDistance;

    public int gateLevel;

    public bool bgmOff;
    public bool sfxOff;

    public bool reviewPanelOpen;

    public float supplyAdsLeftTime;

    public bool facebookReward;

    public float sumOfPlayTime;

    public int playNumber;
	
	public bool adbreakerON;

    public int wearHatNumber = -1;

    public int[] upgradeLevel;

    public bool[] getNormalHat;

    public int[] consumableItem;

    public bool[] inhouseInstalled;

    public bool[] tutorial;
}
