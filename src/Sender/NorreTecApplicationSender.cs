/*
 * Base class for senders. It wires together the view, the API client and the user dialogs, runs
 * the dialog, and sends on a worker thread. The constructor captures the current
 * SynchronizationContext. Every view call then goes through InViewContext, which runs it
 * synchronously on that context, so the worker thread and client events can safely update the
 * view. Run authenticates if needed, starts loading companies with a login hook, and shows the
 * view. When the view raises Sending with BeginSending set, SendIfReady unsubscribes,
 * authenticates and starts a thread. That thread calls the subclass Send, shows the summary and
 * closes the view.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using EvlaLio.Client;
using EvlaLio.Model;
using EvlaLio.ViewModel;

namespace EvlaLio.Sender
{
    /// <summary>
    /// Обеспечивает передачу в norreTec атрибутов Outlook e-mail-сообщения
    /// с выбранной заявкой
    /// </summary>
    abstract internal class NorreTecApplicationSender<TViewModel> : ApplicationSender where TViewModel : IRecruitmentAwareViewModel
    {
        #region Closure

        /// <summary>
        /// Read in the constructor, so the sender must be built on the thread that owns the view.
        /// </summary>
        private readonly SynchronizationContext _initializationContext;
        public abstract void CreateCandidate(string email, string name, System.Collections.Generic.IDictionary<string, byte[]> attachments);
        protected abstract TViewModel GetViewModel();
        protected abstract void Send();
        protected InorreTecAPI Client { get; private set; }
        protected IView<TViewModel> View { get; private set; }
        protected UserDialogController User { get; private set; }

        #endregion Closure

        #region Lifecycle

        /// <summary>
        /// Создает экземпляр, осуществляющий передачу в norreTec атрибутов Outlook e-mail-сообщения
        /// </summary>
        /// <param name="client">Упрощенный интерфейс norreTec API</param>
        /// <param name="view">Представление диалогового окна</param>
        protected NorreTecApplicationSender(InorreTecAPI client, IView<TViewModel> view)
        {
            Client = client;
            View = view;
            // Sending is subscribed here and removed again on the first real send in SendIfReady.
            View.Sending += SendIfReady;
            _initializationContext = SynchronizationContext.Current;
            // The client is given the same context the view uses.
            Client.SyncContext = _initializationContext;
            // This is a static, application-wide event; each sender subscribes and leaves it when
            // its view is disposed.
            Application.ThreadException += HandleThreadException;
            View.Disposed += (s, e) => Application.ThreadException -= HandleThreadException;
            // Every REST call the client announces is shown as a progress message in the view.
            Client.BeforeRestCall += Client_BeforeRestCall;
            User = new UserDialogController(View);
        }

        protected virtual void HandleThreadException(object sender, ThreadExceptionEventArgs e)
        {
            InViewContext(state => View.ShowError(e.Exception.Message));
        }
        
        protected void InViewContext(SendOrPostCallback viewAction)
        {
            // Send blocks the caller until the action has run on the view's context. The View is
            // passed as the callback state.
            _initializationContext.Send(viewAction, View);
        }

        #endregion Lifecycle

        void Client_BeforeRestCall(object sender, RestCallEventArgs e)
        {
            InViewContext(state => View.ShowProgress(e.Message));
        }

        #region IApplicationSender members

        /// <summary>
        /// Запускает диалоговое окно для передачи в norreTec атрибутов Outlook e-mail-сообщения
        /// </summary>
        public void Run()
        {
            // Authentication is asked for only when the client requires it. A cancelled or failed
            // login means the dialog is never shown.
            var authenticated = true;

            if (Client.RequiresLogin())
            {
                authenticated = TryAuthenticate();
            }

            if (authenticated)
            {
                try
                {
                    var vm = GetViewModel();
                    // Later loads that need a login come through this event. The deferred load
                    // runs only after a successful login, so a cancelled login leaves it undone.
                    vm.RecruitmentViewModel.RequiresLogin += (s, e) =>
                    {
                        if (TryAuthenticate())
                        {
                            e.CallbackOnSuccess();
                        }
                    };
                    vm.RecruitmentViewModel.Run();
                    InViewContext(state => View.Show());
                }
                catch (Exception ex)
                {
                    // An error while starting the loads is shown in place of the dialog.
                    InViewContext(state => View.ShowError(ex.Message));
                }
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Обеспечивает передачу заявки в norreTec
        /// </summary>
        private void SendIfReady(object sender, SendingEventArgs e)
        {
            // Events without BeginSending are ignored and leave the subscription in place.
            if (!e.BeginSending)
            {
                return;
            }

            // Unsubscribing before the thread starts stops a repeated Sending event from starting
            // a second send.
            View.Sending -= SendIfReady;

            var authenticated = true;

            if (Client.RequiresLogin())
            {
                authenticated = TryAuthenticate();
            }

            // Sending runs off the UI thread, so Send and its helpers must reach the view only
            // through InViewContext.
            var thread = new Thread(() => TrySend(authenticated));

            thread.Start();
        }

        private void TrySend(bool authenticated)
        {
            try
            {
                // If authentication failed or was cancelled, nothing is sent, but the view is
                // still closed.
                if (authenticated)
                {
                    Send();

                    InViewContext(state => View.ShowConfirmation(GetSummary()));
                }

                // The view is closed on success and after an error alike.
                CloseActiveView();
            }
            catch (Exception ex)
            {
                InViewContext(state => View.ShowError(ex.Message));

                CloseActiveView();
            }
        }

        /// <summary>
        /// The default summary when a subclass does not override it.
        /// </summary>
        public virtual string GetSummary()
        {
            return Strings.OK;
        }

        private bool TryAuthenticate()
        {
            bool authenticated = false;

            var vm = new AuthenticationViewModel();

            // The worker thread waits here until the login dialog returns.
            InViewContext(state => View.Login(vm));

            if (!vm.Cancel)
            {
                try
                {
                    Client.ObtainAccessToken(vm.UserName, vm.Password, vm.Remember);
                    authenticated = true;
                }
                catch (Exception ex)
                {
                    InViewContext(state => View.ShowError(ex.Message));
                }
            }

            return authenticated;
        }

        private void CloseActiveView()
        {
            InViewContext(state =>
                    {
                        // The view may already be closed or disposed by the time this runs.
                        if (View != null && !View.IsDisposed)
                        {
                            View.Close();
                        }
                    }
                );
        }
        #endregion
    }
}
