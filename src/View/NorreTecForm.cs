/*
 * Base window for the sending views: subclasses fill the shared SendingArgs and call RaiseSending,
 * which locks the input controls before notifying Sending handlers. It also offers modal helpers
 * for questions, login, errors and confirmations.
 */
using System;
using System.Windows.Forms;
using EvlaLio.Sender;
using EvlaLio.ViewModel;

namespace EvlaLio.View
{
    class NorreTecForm : Form
    {
        protected SendingEventArgs SendingArgs;

        public NorreTecForm()
        {
            SendingArgs = new SendingEventArgs();
        }

        public event EventHandler<SendingEventArgs> Sending;

        protected void RaiseSending()
        {
            DisableAllControls(Controls);
            if (Sending != null)
            {
                Sending(this, SendingArgs);
            }
        }

        /// <summary>
        /// Walks the whole control tree depth-first, so buttons inside panels or group boxes are
        /// disabled too; labels and containers stay enabled.
        /// </summary>
        private void DisableAllControls(Control.ControlCollection controls)
        {
            foreach(Control control in controls)
            {
                DisableAllControls(control.Controls);
                if (control is Button || control is CheckBox
                || control is RadioButton || control is TextBox
                || control is ComboBox || control is ListView)
                {
                    control.Enabled = false;
                }                
            }
        }

        public bool ShowQuestion(string questionText)
        {
            if (DialogResult.Yes == MessageBox.Show(
                questionText,
                Strings.norreTec,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the login dialog modally and marks the view model cancelled unless the dialog
        /// closed with OK, which includes the user simply closing the window.
        /// </summary>
        public void Login(AuthenticationViewModel vm)
        {
            using (var form = new LoginForm(vm))
            {
                var dialog = form.ShowDialog();
                vm.Cancel = (dialog != DialogResult.OK);
            }
        }

        /// <summary>
        /// Closes this form once the user dismisses the message, so an error ends the view.
        /// </summary>
        public void ShowError(string message)
        {
            MessageBox.Show(
                message,
                Strings.norreTec,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error, 
                MessageBoxDefaultButton.Button1);
            Close();
        }

        public void ShowConfirmation(string message)
        {
            MessageBox.Show(
                message,
                Strings.norreTec,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button1);
        }
    }
}
