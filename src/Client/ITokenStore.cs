/*
 * Holds access and refresh tokens with their expiry, persists or clears them, and signals changes.
 */
using System;

namespace EvlaLio.Client
{
    interface ITokenStore
    {
        event EventHandler Changed;
        string AccessToken { get; set; }
        string RefreshToken { get; set; }
        DateTime ExpiresIn { get; set; }
        void Save();
        void Reset();
        bool TokenExpired();
    }
}
