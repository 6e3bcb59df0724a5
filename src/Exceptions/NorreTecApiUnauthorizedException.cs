/*
 * Exception for an unauthorized company; the id is parsed from the argument's text, so null or
 * non-numeric input throws here.
 */
using System;

namespace EvlaLio.Exceptions
{
    internal class NorreTecApiUnauthorizedException : Exception
    {
        public int CompanyId { get; private set; }
        public NorreTecApiUnauthorizedException(object companyId)
        {
            CompanyId = int.Parse(companyId.ToString());
        }
    }
}
