/*
 * Do-nothing IView shared as one lazily created instance: it shows nothing, never raises its
 * events, reports itself disposed and answers every question with no.
 */
using EvlaLio.Sender;
using EvlaLio.ViewModel;
using System;

namespace EvlaLio.View
{
    class NullView : IView
    {
        void IView.Show()
        {
            
        }

        private static NullView _instance;
        public static NullView Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NullView();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Always true, so the view reads as already closed.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return true;
            }
        }

        public void Close()
        {
        }

        public event EventHandler<SendingEventArgs> Sending;

        public event EventHandler Disposed;


        public bool ShowQuestion(string questionText)
        {
            return false;
        }

        public void Login(AuthenticationViewModel vm)
        {
        }

        public void ShowError(string message)
        {
        }

        public void ShowConfirmation(string message)
        {
        }

        public void ShowProgress(string message)
        {
        }
    }
}
