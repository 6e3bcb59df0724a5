/*
 * Supplies RestSharp requests with a bearer Authorization header taken from the shared token
 * store.
 */
using RestSharp;
using RestSharp.Authenticators;

namespace EvlaLio.Client
{
    internal class NorreTecOAuth2Authenticator : OAuth2Authenticator
    {
        private readonly ITokenStore store;

        public NorreTecOAuth2Authenticator(ITokenStore store)
            : base(store.AccessToken)
        {
            this.store = store;
        }

        protected override Parameter GetAuthenticationParameter(string accessToken)
        {
            // Reads the store on every request instead of using the passed token, so a token
            // refreshed after construction is the one sent.
            return new Parameter("Authorization", "Bearer " + store.AccessToken, ParameterType.HttpHeader);
        }
    }
}
