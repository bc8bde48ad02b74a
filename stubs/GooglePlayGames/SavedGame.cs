// Stand-in for Google Play Games' saved games (cloud saves): each saved game is a file in
// Application.persistentDataPath; the select UI picks the stored game when there is one.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }

    public enum SavedGameRequestStatus
    {
        Success
    }

    public enum SelectUIStatus
    {
        SavedGameSelected,
        UserClosedUI
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
    }

    public class SavedGameMetadataUpdate
    {
        public TimeSpan playedTime;
        public string description;

        public class Builder
        {
            private SavedGameMetadataUpdate update = new SavedGameMetadataUpdate();

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                update.playedTime = newPlayedTime;
                return this;
            }

            public Builder WithUpdatedDescription(string newDescription)
            {
                update.description = newDescription;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return update;
            }
        }
    }

    public class SavedGameClient : ISavedGameClient
    {
        private const string Extension = ".cloudsave";

        private class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }

            public string FilePath
            {
                get { return Path.Combine(Application.persistentDataPath, Filename + Extension); }
            }
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            // Source and strategy are ignored and nothing is opened or resolved; the metadata only
            // carries the name.
            callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            // Only the bytes and a log line with the description are kept; the played time is
            // dropped.
            File.WriteAllBytes(((Metadata)metadata).FilePath, updatedBinaryData);
            Debug.Log("Cloud save " + metadata.Filename + ": " + updateForMetadata.description);
            callback(SavedGameRequestStatus.Success, metadata);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            string path = ((Metadata)metadata).FilePath;
            completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
        }

        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            // No UI appears, and the title, count and create and delete flags are ignored. With
            // several files, whichever one GetFiles returns first is picked, in no set order.
            string[] files = Directory.GetFiles(Application.persistentDataPath, "*" + Extension);
            if (files.Length == 0)
            {
                callback(SelectUIStatus.UserClosedUI, null);
                return;
            }
            callback(SelectUIStatus.SavedGameSelected, new Metadata { Filename = Path.GetFileNameWithoutExtension(files[0]) });
        }
    }
}
