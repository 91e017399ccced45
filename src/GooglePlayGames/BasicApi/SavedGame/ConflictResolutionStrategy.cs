namespace GooglePlayGames.BasicApi.SavedGame
{

    /// <summary>
    /// This enum represents how to handle save data conflicts.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// First member, so it is 0 and the default for an unset strategy; UseOriginal is 1 and
        /// UseUnmerged is 2.
        /// </summary>
        UseLongestPlaytime,

        /// <summary>
        /// Use the input data that was specified
        /// to update the save, replacing what is stored in the cloud.
        /// </summary>
        UseOriginal,

        /// <summary>
        /// Use the data that is stored in the cloud for update replacing 
        /// what was passed in as an argument.
        /// </summary>
        UseUnmerged
    }
}
