using GooglePlayGames.Native;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// This interface represents an object that can be used to resolve
    /// conflicts in save game data.  When a save game data update occurs, if a version
    /// mismatch was detected on the server, conflict resolution must be done.  This 
    /// can be specified as a parameter for either by choosing which of the data sets to 
    /// use, or supplies its own results which will then be loaded as a new version.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Chooses the metadata instance to used.  This can either be one
        /// of the originals supplied to the <like>ResolveConflict</like>
        /// call, or can be one retrieved from a subsequent query.
        /// Once this function is called, the conflict is considered resolved
        /// and the operation will return.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata to use for conflict
        /// resolution. This can be either one of the original metadata instances
        /// or one retrieved from a subsequent query.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
