using GooglePlayGames.BasicApi;

namespace GooglePlayGames.Native {
  /// <summary>
  /// Internal, so only this assembly can implement or call it.
  /// </summary>
  internal interface AppStateClient{

       // Load the cloud state for the given slot from the server.
      void LoadState(int slot, OnStateLoadedListener listener);

      void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
  }
