/*
 * Gives the sender a view with no window: Bind keeps the view model, questions, errors and
 * confirmations are appended to public lists, and every question returns Answer. Tests call
 * SendAndWait to raise Sending and then block until the sender calls Close. Close sets IsDisposed,
 * raises Disposed and only then signals Closed. SignedInStore prepares a token store that already
 * holds a sign-in, so a sender built on it needs no login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using EvlaLio.Client;
using EvlaLio.Sender;
using EvlaLio.ViewModel;
using NetOffice.OutlookApi.Enums;

namespace EvlaLio.Tests
{
    /// <summary>
    /// A view that records what the sender shows and answers each question with Answer.
    /// </summary>
    internal class FakeView<T> : IView<T>
    {
        public event EventHandler<SendingEventArgs> Sending;
        public event EventHandler Disposed;

        public readonly List<string> Questions = new List<string>();
        public readonly List<string> Errors = new List<string>();
        public readonly List<string> Confirmations = new List<string>();
        public readonly ManualResetEventSlim Closed = new ManualResetEventSlim();
        public bool Answer = true;
        public T ViewModel;

        public bool IsDisposed { get; private set; }

        public void Bind(T viewModel)
        {
            ViewModel = viewModel;
        }

        public void Show()
        {
        }

        public void Close()
        {
            IsDisposed = true;
            Disposed(this, EventArgs.Empty);
            // Closed is set last, after the Disposed handlers have run, so SendAndWait returns
            // only once the sender has finished reacting to the close.
            Closed.Set();
        }

        public bool ShowQuestion(string questionText)
        {
            Questions.Add(questionText);
            return Answer;
        }

        public void Login(AuthenticationViewModel vm)
        {
            // Declines every sign-in prompt at once, so a test never blocks waiting for login
            // input.
            vm.Cancel = true;
        }

        public void ShowError(string message)
        {
            Errors.Add(message);
        }

        public void ShowConfirmation(string message)
        {
            Confirmations.Add(message);
        }

        public void ShowProgress(string message)
        {
        }

        /// <summary>
        /// Presses Send and waits until the sender closes the view.
        /// </summary>
        public void SendAndWait()
        {
            Sending(this, new SendingEventArgs { BeginSending = true });
            // The sender may close the view from another thread; the 30-second limit turns a
            // sender that never closes into a TimeoutException instead of a hung test.
            if (!Closed.Wait(TimeSpan.FromSeconds(30)))
            {
                throw new TimeoutException("The sender did not close the view.");
            }
        }

        /// <summary>
        /// The token store the add-in uses, in a new data folder, signed in as the seeded user.
        /// </summary>
        public static ITokenStore SignedInStore()
        {
            // A fresh folder per call gives each store its own data, so a token from one test
            // never carries into another.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var store = new StorageItemTokenStore(new NetOffice.OutlookApi.Application(folder).Session
                .GetDefaultFolder(OlDefaultFolders.olFolderNotes).GetStorage("NorreTecAuth", OlStorageIdentifierType.olIdentifyBySubject));
            // Signing in writes the token into store; the api object is dropped and only the store
            // is returned.
            new NorreTecApi("YOUR_API_LOGIN", "YOUR_API_PASSWORD", store).ObtainAccessToken("rekruter", "haslo123", false);
            return store;
        }
    }
}
