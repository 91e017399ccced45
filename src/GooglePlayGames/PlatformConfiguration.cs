/*
 * Internal callback type reporting a double progress for an id, with a bool result callback.
 */
using GooglePlayGames.BasicApi.Multiplayer;
using System;

namespace GooglePlayGames
{
    delegate void ReportProgress(string id, double progress,
        System.Action<bool> callback);
}
