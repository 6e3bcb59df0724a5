/*
 * Token response shape, mapping the access_token and expires_in JSON fields for RestSharp
 * deserialization.
 */
using RestSharp.Deserializers;

namespace EvlaLio.Model
{
    internal class Authentication
    {
        [DeserializeAs(Name = "access_token")]
        public string AccessToken { get; set; }

        [DeserializeAs(Name = "expires_in")]
        public int ExpiresIn { get; set; }
    }
}
