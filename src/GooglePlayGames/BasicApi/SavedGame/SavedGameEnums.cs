namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Select UI status.  This is returned when the native <see cref="ISavedGameClient.ShowSelectSavedGameUI"/>
    /// function returns, and indicates whether or not the user selected.
    /// </summary>
    public enum SelectUIStatus {

        /// <summary>
        /// The user made a selection.  Use the associated
        /// <see cref="ISavedGameMetadata"/> to retrieve game 
        /// specific save game data.
        /// </summary>
        SavedGameSelected = 1,

        /// <summary>
        /// The user closed the Save Game UI.  This is a distinct state
        /// from user error where the UI was never shown.
        /// </summary>
        UserClosedUI=2,

        /// <summary>
        /// An internal error occured on the GPG service.
        /// </summary>
        InternalError = -1,

        /// <summary>
        /// The client failed to talk to the service during
        /// the request.
        /// </summary>
        TimeoutError = -2,

        /// <summary>
        /// The client was disconnected and couldn't be re-established.
        /// </summary>
        AuthenticationError = -3,
        /// <summary>
        /// There is no zero member, so default(SelectUIStatus) is not a named value. Negative
        /// values are errors and positive ones are outcomes.
        /// </summary>
        BadInputError = -4
    }

    /// <summary>
    /// This enum indicates the data source of the returned value.
    /// This can be retrieved over the network if a cached copy isn't
    /// present or stale.
    /// 
    /// By default, <see cref="ReadCacheOrNetwork"/> is used.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Zero, so this is also the default value of the enum, matching the summary above.
        /// </summary>
        ReadCacheOrNetwork = 0,
        /// <summary>
        /// Reads from the network even when a cached copy is present.
        /// </summary>
        ReadNetworkOnly = 1
    }

    /// <summary>
    /// Return value for most <see cref="ISavedGameClient"/> methods.
    /// These represent whether or not the operation succeeded.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// The request succeeded.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The client failed to talk to the service during
        /// the request.
        /// </summary>
        TimeoutError = -1,

        /// <summary>
        /// An internal error occured on the GPG service.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// The client was disconnected and couldn't be re-established.
        /// </summary>
        AuthenticationError = -3,
        /// <summary>
        /// These codes differ from SelectUIStatus: TimeoutError and InternalError swap values (-1
        /// and -2), so convert between the two by name, not number. There is no zero member here
        /// either.
        /// </summary>
        BadInputError = -4

    }
}
