/*
 * Tells SendIfReady whether a Sending event should start sending. A false value is ignored.
 */
using System;

namespace EvlaLio.Sender
{
    internal class SendingEventArgs : EventArgs
    {
        public bool BeginSending { get; set; }
    }
}
