/*
 * Keeps the access token, refresh token and expiry as three user properties on one Outlook storage
 * item, reading unset values as an empty string or DateTime.MinValue. Values reach Outlook only
 * when Save is called. Only setting AccessToken or calling Reset raises Changed.
 */
using System;
using EvlaLio.Client;
using NetOffice.OutlookApi;
using NetOffice.OutlookApi.Enums;

namespace EvlaLio
{
    class StorageItemTokenStore : ITokenStore
    {
        /// <summary>
        /// Property names on the storage item; InitStorage looks the properties up by these keys.
        /// </summary>
        private const string ACCESS_TOKEN = "AT";
        private const string EXPIRES_IN = "EI";
        private const string REFRESH_TOKEN = "RT";
        private readonly _StorageItem _storage;
        private UserProperty _accessToken;
        private UserProperty _expiresIn;
        private UserProperty _refreshToken;

        public event EventHandler Changed;

        public StorageItemTokenStore(_StorageItem storage)
        {
            _storage = storage;
            InitStorage();
        }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        public string AccessToken
        {
            get
            {
                // Setting the access token raises Changed, while the refresh token and expiry
                // setters do not, so handlers see whatever those hold at that moment.
                return _accessToken.Value == null ? string.Empty : _accessToken.Value.ToString();
            }
            set
            {
                _accessToken.Value = value;
                OnChanged();
            }
        }

        public string RefreshToken
        {
            get { return _refreshToken.Value == null ? string.Empty : _refreshToken.Value.ToString(); }
            set { _refreshToken.Value = value; }
        }

        public DateTime ExpiresIn
        {
            get { return _expiresIn.Value == null ? DateTime.MinValue : (DateTime) _expiresIn.Value; }
            set { _expiresIn.Value = value; }
        }

        public void Save()
        {
            _storage.Save();
        }

        /// <summary>
        /// Deletes all three properties and saves, then recreates them empty through InitStorage,
        /// since the fields would otherwise point at deleted properties; listeners are told last.
        /// </summary>
        public void Reset()
        {
            _accessToken.Delete();
            _refreshToken.Delete();
            _expiresIn.Delete();
            Save();
            InitStorage();
            OnChanged();
        }

        /// <summary>
        /// Example: an empty access token counts as expired whatever the expiry, and an unset
        /// expiry reads as DateTime.MinValue, which is also expired.
        /// </summary>
        public bool TokenExpired()
        {
            return string.IsNullOrEmpty(AccessToken) || ExpiresIn < DateTime.Now;
        }

        /// <summary>
        /// Reuses the properties only when exactly three exist; any other count, such as zero on a
        /// new item, adds all three anew.
        /// </summary>
        private void InitStorage()
        {
            if (_storage.UserProperties.Count == 3)
            {
                _accessToken = _storage.UserProperties[ACCESS_TOKEN];
                _refreshToken = _storage.UserProperties[REFRESH_TOKEN];
                _expiresIn = _storage.UserProperties[EXPIRES_IN];
            }
            else
            {
                _accessToken = _storage.UserProperties.Add(ACCESS_TOKEN, OlUserPropertyType.olText);
                _refreshToken = _storage.UserProperties.Add(REFRESH_TOKEN, OlUserPropertyType.olText);
                _expiresIn = _storage.UserProperties.Add(EXPIRES_IN, OlUserPropertyType.olDateTime);
            }
        }
    }
}
