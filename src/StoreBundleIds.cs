using UnityEngine;

/// <summary>
/// Static class of constants; the id must match the store's product id exactly.
/// </summary>
public static class StoreBundleIds {
    /// <summary>
    /// The remove ads.
    /// </summary>
    public const string RemoveAds = "es.evrovio.games.beatdefense.removeads";
}
