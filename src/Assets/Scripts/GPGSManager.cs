/*
 * A persistent singleton that signs the player into Google Play Games, counts real play seconds
 * and syncs the whole save string with one cloud slot. SaveCloud and LoadCloud both open the same
 * slot and set isSaving, which SavedGameOpened reads to choose between committing the current save
 * string and reading the slot back. A successful read replaces local data, reloads scene 0 and
 * exits the game two seconds later. A timer coroutine triggers periodic cloud saves, and the
 * leaderboard post submits the farthest distance.
 */
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.GameCenter;

public class GPGSManager : MonoBehaviour
{
    private const string LeaderboardRankId = "YOUR_LEADERBOARD_ID";

    private static GPGSManager instance;
    public bool isLogin;
    bool isSaving;

    public static GPGSManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // The first instance survives scene loads, and later copies destroy their own GameObject.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }

        // Saved-game support is enabled ahead of Activate, because every cloud save, load and
        // picker call here goes through the SavedGame client.
        PlayGamesClientConfiguration conf = new PlayGamesClientConfiguration.Builder()
      .EnableSavedGames()
      .Build();
        PlayGamesPlatform.InitializeInstance(conf);
        PlayGamesPlatform.Activate();
    }

    void Start()
    {
        LoginGPGS();
        StartCoroutine(SaveCloudDataByTimer(20));
        StartCoroutine(CalculateSumOfPlayTime());
    }

    IEnumerator SaveCloudDataByTimer(float interval)
    {
        yield return new WaitForSeconds(5f);

        float time = 0;
        while (true)
        {
            // time counts real seconds, so with an interval of 20 a save attempt comes on the 21st
            // tick, and it also needs more than 1200 seconds of total play. The extra 5-second
            // wait uses scaled time and stalls while Time.timeScale is 0.
            if(time > interval)
            {
                if (isLogin && DataManager.Instance.sumOfPlayTime > 1200f)
                {
                   SaveCloud();
                }
                time = 0;

                yield return new WaitForSeconds(5f);
            }

            time++; 
            yield return new WaitForSecondsRealtime(1f);
        }
    }

    //cloud save/////
    public void SaveCloud()
    {
        if (isLogin)
        {
            if (Social.localUser.authenticated)
            {
                isSaving = true;
                ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("LabEscapeSave"
                    , DataSource.ReadCacheOrNetwork,
                    SavedGame.ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened
                    );
            }
            else
            {
                // When isLogin is set but the user is not authenticated, a new login starts and
                // this save attempt is dropped.
                LoginGPGS();
                Debug.Log("cloud error, save locally");
            }
        }
    }

    public void LoadCloud()
    {

        if (isLogin)
        {
            if (Social.localUser.authenticated)
            {
                isSaving = false;
                ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("LabEscapeSave",
                    DataSource.ReadCacheOrNetwork,
                    SavedGame.ConflictResolutionStrategy.UseLongestPlaytime,
                    SavedGameOpened
                    );
            }
        }
    }

    public void SavedGameOpened(SavedGame.SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        if (status == SavedGame.SavedGameRequestStatus.Success)
        {
            if (isSaving)
            {
                // The save string is sent as ASCII bytes and decoded the same way in
                // SavedGameLoaded.
                byte[] savedData = System.Text.Encoding.ASCII.GetBytes(SaveAndLoad.Instance.GetSaveString());
                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder()
                    .WithUpdatedPlayedTime(System.DateTime.Now.TimeOfDay)
                    .WithUpdatedDescription("Saved Game at " + System.DateTime.Now);

                SavedGameMetadataUpdate updatedMetadata = builder.Build();
                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, savedData, SavedGameWritten);
            }
            else
            {
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
            }
        }
        else
        {
            Debug.Log("Error");
        }
    }

    public void SavedGameLoaded(SavedGame.SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGame.SavedGameRequestStatus.Success)
        {
            SaveAndLoad.Instance.LoadFromString(System.Text.Encoding.ASCII.GetString(data));

            // Invoke runs on scaled time, so a paused game must be resumed or ExitGameByCloudLoad
            // would never fire. This object outlives LoadScene through DontDestroyOnLoad.
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1;
            }
            SceneManager.LoadScene(0);
            Invoke("ExitGameByCloudLoad", 2f);
        }
        else
        {
            Debug.Log("Error reading game");
        }
    }
    void ExitGameByCloudLoad()
    {
        SaveAndLoad.Instance.ExitGame();
    }


    public void SavedGameWritten(SavedGame.SavedGameRequestStatus status, GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game)
    {
        if (status == SavedGame.SavedGameRequestStatus.Success)
        {
        }
        else
        {
            Debug.Log("Error Writing game");
        }
    }

    public void ShowSelectUI()
    {
        // Up to five saves are listed, and players may delete but not create them.
        uint maxNumToDisplay = 5;
        bool allowCreateNew = false;
        bool allowDelete = true;

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ShowSelectSavedGameUI("Select saved game",
            maxNumToDisplay,
            allowCreateNew,
            allowDelete,
            OnSavedGameSelected);
    }

    public void OnSavedGameSelected(SavedGame.SelectUIStatus status, ISavedGameMetadata game)
    {

        // Any selection leads to LoadCloud, which opens the fixed "LabEscapeSave" slot; other
        // statuses do nothing.
        if (status == SavedGame.SelectUIStatus.SavedGameSelected)
        {
            LoadCloud();
        }
    }

    public void LoginGPGS()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                isLogin = true;

                // The picker opens after a local load error or when total play is under 100
                // seconds. The error flag is then cleared so the same error does not bring it up
                // again.
                if (SaveAndLoad.errorOccur || DataManager.Instance.sumOfPlayTime < 100)
                {
                    ShowSelectUI();
                    SaveAndLoad.errorOccur = false;
                }

            }
            else
            {
                isLogin = false;
                Debug.Log("Login Fail");
            }
        });
    }

    public void PostRankScoreToLeaderBoard()
    {
        if (isLogin)
        {
            // Posting is skipped when total play is under 10800 seconds yet farthestDistance
            // exceeds 5000. For example, 2 hours with 6000 is skipped, while 2 hours with 4000 is
            // posted.
            if(DataManager.Instance.sumOfPlayTime < 60 * 60 * 3
               && DataManager.Instance.farthestDistance > 5000)
            {
                return;
            }
            Social.ReportScore((long)DataManager.Instance.farthestDistance, LeaderboardRankId, (bool success) =>
            {
                if (success)
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardRankId);
                }
            });
        }
        else
        {
            LoginGPGS();
        }
    }
     IEnumerator CalculateSumOfPlayTime()
    {
        while (true)
        {
            // Uses real-time waits, so the count keeps rising while the game is paused.
            DataManager.Instance.sumOfPlayTime += 1;

            yield return new WaitForSecondsRealtime(1f);
        }
    }
}
