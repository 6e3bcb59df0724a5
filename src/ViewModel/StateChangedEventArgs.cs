/*
 * The flags carried by the view models' StateChanged events.
 */
using System;

namespace EvlaLio.ViewModel
{
    class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// True when the dialog has everything it needs to send.
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// True when the choice is a real recruitment and not the NoRecruitment placeholder.
        /// </summary>
        public bool IsSelectedRecruitment { get; set; }
    }
}
