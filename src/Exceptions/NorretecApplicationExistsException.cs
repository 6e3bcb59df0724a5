/*
 * Exception for an application that already exists, using a resource string as its message.
 */
using System;

namespace EvlaLio.Exceptions
{
    internal class NorretecApplicationExistsException : Exception
    {
        public NorretecApplicationExistsException() : base(Strings.ApplicationAlreadyExists)
        {

        }
    }
}
