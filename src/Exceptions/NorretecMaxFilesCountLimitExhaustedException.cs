/*
 * Exception for exceeding the allowed attachment count, with its message taken from a resource
 * string.
 */
using System;

namespace EvlaLio.Exceptions
{
    internal class NorretecMaxFilesCountLimitExhaustedException : Exception
    {
        public NorretecMaxFilesCountLimitExhaustedException() : base(Strings.MaximumAttachmentsAllowedExceeded)
        {

        }
    }
}
