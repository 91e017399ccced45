using System;

namespace GooglePlayGames.BasicApi.SavedGame
{


    /// <summary>
    /// class which represents meta data about a saved game.  This class is immutable.
    /// Note that most values are immutable - in particular: <see cref="TotalTimePlayed"/>
    /// and <see cref="LastModifiedTimestamp"/>.
    /// </summary>
    /// <remarks>This object is immutable and represents the state of the saved game data at the
    /// time of the call.  Subsequent calls to {@link SavedGameClient#readSavedGame) will
    /// have to be made to retrieve a new object.</remarks> 
    public interface ISavedGameMetadata
    {
        /// <summary>
        /// Gets a value indicating whether <see cref="GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata"/> is open.
        /// Saved games are "opened" for write in the call to 
        /// <see cref="GooglePlayGames.BasicApi.SavedGame.ISavedGameClient"/> and closed
        /// </summary>
        /// <value><c>true</c> if is open; otherwise, <c>false</c>.</value>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the filename that represents this saved game.  The filename uniquely identifies an
        /// application's saved game by filename.  This is the key the application uses
        /// to look up individual saves.  This cannot be changed after creation.
        /// </summary>
        /// <value>The filename.</value>
        string Filename { get; }

        /// <summary>
        /// Gets a user givable description of the saved data.
        /// </summary>
        /// <value>A user friendly description of the data</value>
        string Description { get; }

        /// <summary>
        /// Gets URL to a cover image associated with the data.  The application can scale
        /// this but it should be optionally shown to the end user to help disambiguate
        /// between save game slots.
        /// </summary>
        /// <value>The cover image.</value>
        string CoverImageURL { get; }

        /// <summary>
        /// Gets the total time play for the data.  This is cumulative and represents how
        /// long the user has played on any device that has been saved on to the cloud.
        /// </summary>
        /// <value>The total time played.</value>
        TimeSpan TotalTimePlayed { get; }

        /// <summary>
        /// Gets the last modified timestamp (updated for every successful write)
        /// </summary>
        /// <value>The last modified timestamp.</value>
        DateTime LastModifiedTimestamp { get; }
    }
}
