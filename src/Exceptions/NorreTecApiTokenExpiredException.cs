/*
 * Exception raised for an expired access token, with the fixed message "Token Expired".
 */
using System;

namespace EvlaLio.Exceptions
{
    internal class NorreTecApiTokenExpiredException : Exception
    {
        public NorreTecApiTokenExpiredException()
            : base("Token Expired")
        {

        }
    }
}
