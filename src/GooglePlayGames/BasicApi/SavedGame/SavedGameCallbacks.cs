namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// This callback type is invoked when an open action finds multiple
    /// versions of data on the server and needs the application to decide
    /// which one or both to keep.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);


}
