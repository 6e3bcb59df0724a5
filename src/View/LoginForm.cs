using System.Windows.Forms;
using EvlaLio.ViewModel;

namespace EvlaLio.View
{
    /// <summary>
    /// Asks for the user name, the password and whether to remember the sign-in. The entries go
    /// straight into the view model; the dialog result tells whether they were confirmed.
    /// </summary>
    internal partial class LoginForm : Form
    {
        public LoginForm(AuthenticationViewModel viewModel)
        {
            InitializeComponent();
            authenticationViewModelBindingSource.DataSource = viewModel;
        }
    }
}
