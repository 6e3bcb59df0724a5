using RestSharp;

namespace EvlaLio.Client
{
    /// <summary>
    /// Sends the current token on every request.
    /// </summary>
    internal class NorreTecOAuth2Authenticator : OAuth2Authenticator
    {
        private readonly ITokenStore store;

        public NorreTecOAuth2Authenticator(ITokenStore store)
            : base(store.AccessToken)
        {
            this.store = store;
        }

        public override void Authenticate(IRestClient client, IRestRequest request)
        {
            // Reads the store at each call, so a renewed token is used without building a new
            // authenticator.
            request.AddParameter("Authorization", "Bearer " + store.AccessToken, ParameterType.HttpHeader);
        }
    }
}
