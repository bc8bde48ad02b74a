/*
 * Keeps one persistent instance that loads saved progress, writes it back to PlayerPrefs and
 * tracks wall-clock time between sessions. Each value is written both under its own key and inside
 * one '%'-separated string. LoadData reads the individual keys and falls back to the string when
 * the keys are missing or fail to parse. Pause and exit hooks store the current time, and store
 * full data only while no run is in progress. It also holds a counter that lets several callers
 * freeze Time.timeScale without unfreezing each other.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SaveAndLoad : MonoBehaviour
{
    /// <summary>
    /// Language index: 1 Korean, 2 Romanian, 3 Simplified Chinese, 0 for every other system
    /// language.
    /// </summary>
    public static int languageNum;

    /// <summary>
    /// Static, so loading and language setup happen once per process even when later scenes create
    /// and destroy duplicates.
    /// </summary>
    private static bool isNotFirst;

    private static SaveAndLoad instance;

    public static SaveAndLoad Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        if (instance == null)
        {
            // The first instance survives scene loads; any later one destroys its own GameObject.
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }

        if (!isNotFirst)
        {
            LoadData();
            SetLanguage();
            isNotFirst = true;
            GameObject.Find("IAPManager").GetComponent<IAPManager>().InitReduceTimerForSupply();
        }
    }

    /// <summary>
    /// Set when the string save is empty or cannot be parsed, so other code can detect a failed
    /// load.
    /// </summary>
    public static bool errorOccur = false;

    DateTime currentDate;
    TimeSpan difference;

    private void SetLanguage()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            languageNum = 1;
        }
        else if (Application.systemLanguage == SystemLanguage.Romanian)
        {
            languageNum = 2;
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            languageNum = 3;
        }
        else
        {
            languageNum = 0;
        }
    }


    public void ExitGame()
    {
        SaveTimeData();
        // Progress is saved only outside a run; the time stamp is saved either way.
        if (!GameManager.gameStart)
        {
            SaveData();
        }
        Application.Quit();
    }

    /// <summary>
    /// Lets the first resume callback pass without action, so reinitialisation happens only on
    /// later returns from the background.
    /// </summary>
    private bool isFirst = true;

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Pauses within the first 10 s of play time save nothing.
            if (Time.time > 10)
            {
                SaveTimeData();
                if (!GameManager.gameStart)
                {
                    SaveData();
                }
                
            }
            



        }
        else
        {
            if (!isFirst)
            {
                if(Time.time > 10)
                {
                    GameObject.Find("IAPManager").GetComponent<IAPManager>().InitReduceTimerForSupply();                    
                    SaveTimeData();
                }                
            }
            isFirst = false;
            
        }
    }

    /// <summary>
    /// Returns the seconds since the last SaveTimeData, measured with UnbiasedTime. A clock that
    /// moved backwards gives 0 instead of a negative span, and no stored stamp also gives 0.
    /// </summary>
    public float CalculateDifferenceTime()
    {
        if (PlayerPrefs.HasKey("sysString"))
        {
            currentDate = UnbiasedTime.Instance.Now();
            DateTime beforeDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysString")));
            difference = currentDate.Subtract(beforeDate);
            return Mathf.Max((float)difference.TotalSeconds, 0);
        }
        else
        {
            return 0;
        }
    }

    public void SaveTimeData()
    {
        // The DateTime is stored as its ToBinary long written as text, which
        // CalculateDifferenceTime parses back.
        PlayerPrefs.SetString("sysString", UnbiasedTime.Instance.Now().ToBinary().ToString());
    }

    public void SaveDataByString()
    {
        PlayerPrefs.SetString("SaveString", GetSaveString());
    }

    public void LoadDataByString()
    {
        LoadFromString(PlayerPrefs.GetString("SaveString"));
    }

    public void SaveData()
    {
        // The gold total goes through SetDouble so that it is stored as text at double precision.
        SetDouble("0", DataManager.Instance.currentGold);
        PlayerPrefs.SetInt("1", DataManager.Instance.wearHatNumber);
        PlayerPrefs.SetFloat("2", DataManager.Instance.farthestDistance);
        PlayerPrefs.SetInt("3", DataManager.Instance.gateLevel);

        SetBool("4", DataManager.Instance.bgmOff);
        SetBool("5", DataManager.Instance.sfxOff);

        PlayerPrefs.SetFloat("6", DataManager.Instance.supplyAdsLeftTime);
        SetBool("7", DataManager.Instance.facebookReward);
        PlayerPrefs.SetFloat("8", DataManager.Instance.sumOfPlayTime);

        PlayerPrefs.SetInt("9", DataManager.Instance.playNumber);

        SetBool("10", DataManager.Instance.adbreakerON);

        SetBool("11", DataManager.Instance.reviewPanelOpen);

        for (int i = 0; i < DataManager.Instance.upgradeLevel.Length; i++)
        {
            PlayerPrefs.SetInt("upgradeLevel" + i, DataManager.Instance.upgradeLevel[i]);
        }

        for (int i = 0; i < DataManager.Instance.getNormalHat.Length; i++)
        {
            SetBool("getNormalHat" + i, DataManager.Instance.getNormalHat[i]);
        }

        for (int i = 0; i < DataManager.Instance.consumableItem.Length; i++)
        {
            PlayerPrefs.SetInt("consumableItem" + i, DataManager.Instance.consumableItem[i]);
        }

        for (int i = 0; i < DataManager.Instance.inhouseInstalled.Length; i++)
        {
            SetBool("inhouseInstalled" + i, DataManager.Instance.inhouseInstalled[i]);
        }

        for (int i = 0; i < DataManager.Instance.tutorial.Length; i++)
        {
            SetBool("tutorial" + i, DataManager.Instance.tutorial[i]);
        }

        // The combined string is refreshed on every full save, so both copies describe the same
        // state.
        SaveDataByString();

        PlayerPrefs.Save();
    }

    public void LoadData()
    {
        try
        {
            // An empty key "0" means the per-key save is absent, so the string copy is used alone.
            if (PlayerPrefs.GetString("0") == string.Empty)
            {
                LoadDataByString();
                return;
            }

            DataManager.Instance.currentGold = GetDouble("0");
            DataManager.Instance.wearHatNumber = PlayerPrefs.GetInt("1");
            DataManager.Instance.farthestDistance = PlayerPrefs.GetFloat("2");
            DataManager.Instance.gateLevel = PlayerPrefs.GetInt("3");

            DataManager.Instance.bgmOff = GetBool("4");
            DataManager.Instance.sfxOff = GetBool("5");

            DataManager.Instance.supplyAdsLeftTime = PlayerPrefs.GetFloat("6");
            DataManager.Instance.facebookReward = GetBool("7");
            DataManager.Instance.sumOfPlayTime = PlayerPrefs.GetFloat("8");

            DataManager.Instance.playNumber = PlayerPrefs.GetInt("9");

            DataManager.Instance.adbreakerON = GetBool("10");

            DataManager.Instance.reviewPanelOpen = GetBool("11");

            for (int i = 0; i < DataManager.Instance.upgradeLevel.Length; i++)
            {
                DataManager.Instance.upgradeLevel[i] = PlayerPrefs.GetInt("upgradeLevel" + i);
            }

            for (int i = 0; i < DataManager.Instance.getNormalHat.Length; i++)
            {
                DataManager.Instance.getNormalHat[i] = GetBool("getNormalHat" + i);
            }

            for (int i = 0; i < DataManager.Instance.consumableItem.Length; i++)
            {
                DataManager.Instance.consumableItem[i] = PlayerPrefs.GetInt("consumableItem" + i);
            }

            for (int i = 0; i < DataManager.Instance.inhouseInstalled.Length; i++)
            {
                DataManager.Instance.inhouseInstalled[i] = GetBool("inhouseInstalled" + i);
            }

            for (int i = 0; i < DataManager.Instance.tutorial.Length; i++)
            {
                // Logs each tutorial flag as it was before this load overwrites it.
                MyAdsManager.Instance.LogError("@@@@@@ 11  tutorial" + i + "==>" + DataManager.Instance.tutorial[i].ToString());
                DataManager.Instance.tutorial[i] = GetBool("tutorial" + i);
            }
        }
        catch (Exception e)
        {

            Debug.Log(e.Message);
            // Any parse failure in the per-key path falls back to the string copy.
            LoadDataByString();
        }
    }


    public void LoadFromString(string savedData)
    {
        if (savedData == string.Empty)
        {
            errorOccur = true;
            Debug.Log("load error");
            return;
        }

        try
        {
            // The trailing '%' written by GetSaveString leaves one extra empty element at the end,
            // which is never read.
            string[] splitStrings = savedData.Split('%');

            // The first 12 fields follow the order written in GetSaveString; the arrays start at
            // index 12.
            DataManager.Instance.currentGold = double.Parse(splitStrings[0]);
            DataManager.Instance.wearHatNumber = int.Parse(splitStrings[1]);
            DataManager.Instance.farthestDistance = float.Parse(splitStrings[2]);
            DataManager.Instance.gateLevel = int.Parse(splitStrings[3]);
            DataManager.Instance.bgmOff = bool.Parse(splitStrings[4]);
            DataManager.Instance.sfxOff = bool.Parse(splitStrings[5]);
            DataManager.Instance.supplyAdsLeftTime = float.Parse(splitStrings[6]);
            DataManager.Instance.facebookReward = bool.Parse(splitStrings[7]);
            DataManager.Instance.sumOfPlayTime = float.Parse(splitStrings[8]);
            DataManager.Instance.playNumber = int.Parse(splitStrings[9]);
            DataManager.Instance.adbreakerON = bool.Parse(splitStrings[10]);
            DataManager.Instance.reviewPanelOpen = bool.Parse(splitStrings[11]);

            for (int i = 0; i < DataManager.Instance.upgradeLevel.Length; i++)
            {
                DataManager.Instance.upgradeLevel[i] = int.Parse(splitStrings[12 + i]);
            }

            for (int i = 0; i < DataManager.Instance.getNormalHat.Length; i++)
            {
                // Array offsets are fixed numbers. upgradeLevel is taken as 15 entries,
                // getNormalHat as 75, consumableItem as 5 and inhouseInstalled as 4, so tutorial
                // starts at 111. Changing any array length shifts every later field.
                DataManager.Instance.getNormalHat[i] = bool.Parse(splitStrings[15 + 12 + i]);
            }

            for (int i = 0; i < DataManager.Instance.consumableItem.Length; i++)
            {
                DataManager.Instance.consumableItem[i] = int.Parse(splitStrings[75 + 15 + 12 + i]);
            }

            for (int i = 0; i < DataManager.Instance.inhouseInstalled.Length; i++)
            {
                DataManager.Instance.inhouseInstalled[i] = bool.Parse(splitStrings[5 + 75 + 15 + 12 + i]);
            }

            for (int i = 0; i < DataManager.Instance.tutorial.Length; i++)
            {
                DataManager.Instance.tutorial[i] = bool.Parse(splitStrings[4 + 5 + 75 + 15 + 12 + i]);
            }

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            Debug.Log("load error111");
            errorOccur = true;
        }


    }

    public String GetSaveString()
    {
        String returnValue = string.Empty;
        // Field order here must match the indexes read in LoadFromString.
        returnValue +=
            DataManager.Instance.currentGold.ToString() + '%' +
            DataManager.Instance.wearHatNumber + '%' +
            DataManager.Instance.farthestDistance + '%' +
            DataManager.Instance.gateLevel + '%' +
            DataManager.Instance.bgmOff + '%' +
            DataManager.Instance.sfxOff + '%' +
            DataManager.Instance.supplyAdsLeftTime + '%' +
            DataManager.Instance.facebookReward + '%' +
            DataManager.Instance.sumOfPlayTime + '%' +
            DataManager.Instance.playNumber + '%' +
            DataManager.Instance.adbreakerON + '%' +
            DataManager.Instance.reviewPanelOpen + '%';

        for (int i = 0; i < DataManager.Instance.upgradeLevel.Length; i++)
        {
            returnValue += DataManager.Instance.upgradeLevel[i] + "%";
        }

        for (int i = 0; i < DataManager.Instance.getNormalHat.Length; i++)
        {
            returnValue += DataManager.Instance.getNormalHat[i] + "%";
        }

        for (int i = 0; i < DataManager.Instance.consumableItem.Length; i++)
        {
            returnValue += DataManager.Instance.consumableItem[i] + "%";
        }

        for (int i = 0; i < DataManager.Instance.inhouseInstalled.Length; i++)
        {
            returnValue += DataManager.Instance.inhouseInstalled[i] + "%";
        }

        for (int i = 0; i < DataManager.Instance.tutorial.Length; i++)
        {
            returnValue += DataManager.Instance.tutorial[i] + "%";
        }


        return returnValue;
    }

    public int timeScaleZeroNumber = 0;
    /// <summary>
    /// Counts stop requests so time runs again only when every stop has a matching restore. For
    /// example, two stops and one restore leave timeScaleZeroNumber at 1 and time still frozen.
    /// </summary>
    public void TimeScaleStopController()
    {
        timeScaleZeroNumber++;
        Time.timeScale = 0;
    }

    public void TimeScaleRestoreController()
    {
        timeScaleZeroNumber--;
        if (timeScaleZeroNumber > 0)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    public void SaveData1()
    {

    }

    public void SetBool(string s, bool b)
    {
        if (b)
        {
            PlayerPrefs.SetString(s, "True");
        }
        else
        {
            PlayerPrefs.SetString(s, "False");
        }
    }

    public bool GetBool(string s)
    {
        string returnString = PlayerPrefs.GetString(s);
        // The match ignores case. A missing key or any other text reads as false.
        if (returnString.Equals("True", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        else if (returnString.Equals("False", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        else
        {
            return false;
        }
    }

    public void SetDouble(string s, double d)
    {
        PlayerPrefs.SetString(s, d.ToString());
    }

    public double GetDouble(string s)
    {
        // Throws on an empty or malformed string; in LoadData the exception is caught and the
        // string copy is used instead.
        return double.Parse(PlayerPrefs.GetString(s));
    }

}
