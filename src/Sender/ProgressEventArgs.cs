/*
 * Carries one progress message for ProgressChanged events.
 */
using System;

namespace EvlaLio.Sender
{
    internal class ProgressEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
