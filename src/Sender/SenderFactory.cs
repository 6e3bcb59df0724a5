/*
 * Picks an application sender by e-mail count: zero gets the shared null sender, one gets a
 * single-mail form sender, and more get a batch sender with a multi-mail form, each with a new API
 * client built from the fixed credentials and the shared store.
 */
using EvlaLio.Client;
using EvlaLio.View;

namespace EvlaLio.Sender
{
    internal class SenderFactory : ISenderFactory
    {
        private readonly ITokenStore _store;
        private const string _login = "YOUR_API_LOGIN";
        private const string _password = "YOUR_API_PASSWORD";

        public SenderFactory(ITokenStore store)
        {
            _store = store;
        }

        public ApplicationSender GetSender(int emailCount)
        {
            // Negative counts also fall to the default case and get the batch sender.
            switch (emailCount)
            {
                case 0:
                    return NullApplicationSender.Instance;
                case 1:
                    return new ConcreteApplicationSender(new NorreTecApi(_login, _password, _store), new SingleMailForm());
                default:
                    return new BatchApplicationSender(new NorreTecApi(_login, _password, _store), new MultiMailForm());
            }
        }
    }
}
