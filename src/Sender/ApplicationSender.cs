/*
 * Collects candidates from an email address, name and attachments, then sends them on Run.
 */
using System.Collections.Generic;

namespace EvlaLio.Sender
{
    internal interface ApplicationSender
    {
        void CreateCandidate(string email, string name, IDictionary<string, byte[]> attachments);
        void Run();
    }
}
