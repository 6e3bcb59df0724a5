namespace EvlaLio.ViewModel
{
    /// <summary>
    /// What the login dialog collects. Cancel is set when the dialog is not confirmed.
    /// </summary>
    internal class AuthenticationViewModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool Remember { get; set; }
        public bool Cancel { get; set; }
    }
}
