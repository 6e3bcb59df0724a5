/*
 * Window contracts: raise Sending and Disposed, show login, questions, errors, confirmations and
 * progress; the generic form adds binding a typed view model.
 */
using System;
using EvlaLio.ViewModel;

namespace EvlaLio.Sender
{
	internal interface IView
	{
		event EventHandler<SendingEventArgs> Sending;
		event EventHandler Disposed;
		bool IsDisposed { get; }
		void Show();
		void Close();
		bool ShowQuestion(string questionText);
        void Login(AuthenticationViewModel vm);
        void ShowError(string message);
        void ShowConfirmation(string message);
        void ShowProgress(string message);
	}

	internal interface IView<in TViewModel> : IView
	{
		void Bind(TViewModel viewModel);
	}
}
