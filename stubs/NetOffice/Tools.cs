// Stand-in for NetOffice's add-in plumbing (NetOffice is not served here): only the types and
// members that src/Addin.cs uses, plus the connection interface that the host calls.
using System;

namespace NetOffice
{
    public class Core
    {
        private readonly DebugConsole _console = new DebugConsole();

        public DebugConsole Console
        {
            get { return _console; }
        }
    }

    /// <summary>
    /// Writes to standard output instead of NetOffice's shared pipe console.
    /// </summary>
    public class DebugConsole
    {
        public bool EnableSharedOutput { get; set; }

        /// <summary>
        /// In this stub, channelName is ignored and the text goes to standard output, whereas
        /// NetOffice sends it to the named shared console channel.
        /// </summary>
        public void SendPipeConsoleMessage(string channelName, string message)
        {
            if (EnableSharedOutput)
            {
                System.Console.WriteLine(message);
            }
        }
    }
}

namespace NetOffice.Tools
{
    public enum ext_ConnectMode { ext_cm_Startup = 1 }
    public enum RegistrySaveLocation { CurrentUser = 1 }
    public enum RegisterMode { CallBeforeAndAfter = 3 }
    public enum RegisterCall { Replace = 0, CallBefore = 1, CallAfter = 2 }
    public enum RegisterErrorMethodKind { Register = 0, UnRegister = 1 }
    public enum ErrorMethodKind { OnConnection = 0, OnStartupComplete = 1 }

    public delegate void OnConnectionEventHandler(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom);
    public delegate void OnStartupCompleteEventHandler(ref Array custom);

    /// <summary>
    /// What the host calls on a COM add-in, as Office does through IDTExtensibility2.
    /// </summary>
    public interface IDTExtensibility2
    {
        void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom);
        void OnStartupComplete(ref Array custom);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class COMAddinAttribute : Attribute
    {
        /// <summary>
        /// In this stub, the name, description and load behaviour are thrown away, unlike
        /// NetOffice, which keeps them as properties for registering the add-in.
        /// </summary>
        public COMAddinAttribute(string name, string description, int loadBehavior)
        {
        }
    }

    /// <summary>
    /// Names the embedded resource that holds the ribbon XML.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomUIAttribute : Attribute
    {
        public CustomUIAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TweakAttribute : Attribute
    {
        /// <summary>
        /// In this stub, the flag is dropped, whereas NetOffice keeps it as the attribute's Enabled
        /// value.
        /// </summary>
        public TweakAttribute(bool enabled)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegistryLocationAttribute : Attribute
    {
        /// <summary>
        /// In this stub, the location is dropped, whereas NetOffice keeps it as the attribute's
        /// Value.
        /// </summary>
        public RegistryLocationAttribute(RegistrySaveLocation value)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RegisterFunctionAttribute : Attribute
    {
        public RegisterFunctionAttribute(RegisterMode value)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class UnRegisterFunctionAttribute : Attribute
    {
        public UnRegisterFunctionAttribute(RegisterMode value)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RegisterErrorHandlerAttribute : Attribute
    {
    }
}

namespace NetOffice.OfficeApi
{
    public interface IRibbonUI
    {
        void InvalidateControl(string controlID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
    }
}

namespace NetOffice.OutlookApi.Tools
{
    using NetOffice.Tools;

    /// <summary>
    /// Base class of an Outlook add-in. Connection keeps the host's Application and raises
    /// OnConnection; an exception from a handler goes to OnError.
    /// </summary>
    public class COMAddin : IDTExtensibility2
    {
        private readonly Core _factory = new Core();

        public event OnConnectionEventHandler OnConnection;
        public event OnStartupCompleteEventHandler OnStartupComplete;

        public Core Factory
        {
            get { return _factory; }
        }

        public Application Application { get; private set; }

        protected virtual void OnError(ErrorMethodKind methodKind, Exception exception)
        {
        }

        void IDTExtensibility2.OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                Application = (Application)application;
                if (OnConnection != null)
                {
                    OnConnection(application, connectMode, addInInst, ref custom);
                }
            }
            catch (Exception exception)
            {
                OnError(ErrorMethodKind.OnConnection, exception);
            }
        }

        void IDTExtensibility2.OnStartupComplete(ref Array custom)
        {
            try
            {
                if (OnStartupComplete != null)
                {
                    OnStartupComplete(ref custom);
                }
            }
            catch (Exception exception)
            {
                OnError(ErrorMethodKind.OnStartupComplete, exception);
            }
        }
    }
}
