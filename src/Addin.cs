/*
 * Outlook COM add-in whose ribbon send button collects the selected mail items. It reads each
 * mail's attachments as raw bytes, takes the applicant's name and address, and passes each one as
 * a candidate to a sender obtained from a lazily built factory. The sender's tokens live in a
 * storage item in the Notes folder, wrapped by a token store whose Changed event re-evaluates the
 * logout button. The ribbon must have been loaded, setting RibbonUi, before the button state can
 * be refreshed. Registration phases, startup and errors are written to the Windows Application
 * event log.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using EvlaLio.Client;
using EvlaLio.Sender;
using NetOffice;
using NetOffice.OfficeApi;
using NetOffice.OutlookApi;
using NetOffice.OutlookApi.Tools;
using stdole;
using NetOffice.OutlookApi.Enums;
using NetOffice.Tools;
using EvlaLio.Properties;
using Attachment = NetOffice.OutlookApi.Attachment;

namespace EvlaLio
{
    [COMAddin("EvlaLio", "NorreTec Outlook Automation", 3)]
    [ProgId("EvlaLio.Addin")]
    [Guid("BA7BB859-7AB3-4518-8A1C-75586419B681")]
    [RegistryLocation(RegistrySaveLocation.CurrentUser)]
    [CustomUI("EvlaLio.RibbonUI.xml")]
    [Tweak(true)]
    public class Addin : COMAddin
    {
        /// <summary>
        /// Event-log source name, registered under the log named by SLog on the first write that
        /// finds it missing.
        /// </summary>
        private const string SSource = "evlaLio";
        private const string SLog = "Application";

        /// <summary>
        /// Writes to the Windows Application event log under the "evlaLio" source, creating the
        /// source on first use. Any failure, such as lacking the rights to create a source, is
        /// swallowed so logging can never break the add-in.
        /// </summary>
        private static void Log(string msg, EventLogEntryType entryType)
        {
            try
            {
                if (!EventLog.SourceExists(SSource))
                {
                    EventLog.CreateEventSource(SSource, SLog);
                }

                EventLog.WriteEntry(SSource, msg, entryType);
            }
            catch { }
        }

        /// <summary>
        /// Hooks the connection and startup events and turns on NetOffice's shared console output
        /// before its first pipe message is sent.
        /// </summary>
        public Addin()
        {
            OnConnection += Addin_OnConnection;
            OnStartupComplete += Addin_OnStartupComplete;
            Factory.Console.EnableSharedOutput = true;

            Factory.Console.SendPipeConsoleMessage(null, "Addin has been loaded.");
        }

        private void Addin_OnStartupComplete(ref Array custom)
        {
            Console.WriteLine("Host Application Version is:{0}", Application.Version);
            Log("OnStartupComplete", EventLogEntryType.Information);
        }

        private void Addin_OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            Log("OnConnection", EventLogEntryType.Information);
        }

        internal IRibbonUI RibbonUi { get; private set; }

        /// <summary>
        /// MAPI property tag read through PropertyAccessor to get an attachment's contents as a
        /// byte array without saving it to disk.
        /// </summary>
        private const string PrAttachDataBin = "http://schemas.microsoft.com/mapi/proptag/0x37010102";
        /// <summary>
        /// Cached state for the logout button; the ribbon reads it through GetLogoutEnabled after
        /// InvalidateControl makes it query the control again.
        /// </summary>
        private bool _isLogoutButtonEnabled;
        private ITokenStore _store;
        private ISenderFactory _factory;

        /// <summary>
        /// Opens the token store on first use from a storage item in the default Notes folder,
        /// found or created by its subject string. Throws while the add-in has no Application.
        /// Changed is subscribed only here, once, so every later token change re-evaluates the
        /// logout button.
        /// </summary>
        private ITokenStore Store
        {
            get
            {
                if (Application == null)
                {
                    throw new Exception("Addin not initialized");
                }
                if (_store == null)
                {
                    var storage = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderNotes).GetStorage("NorreTecAuth", OlStorageIdentifierType.olIdentifyBySubject);
                    _store = new StorageItemTokenStore(storage);
                    _store.Changed += StoreChanged;
                }
                return _store;
            }
        }

        private void StoreChanged(object sender, EventArgs e)
        {
            RefreshLogoutButton();
        }

        /// <summary>
        /// Enables logout only while the stored access token is present and not past its expiry,
        /// then makes the ribbon re-query the "logout" control; RibbonUi must already be set by
        /// OnLoadRibonUi.
        /// </summary>
        private void RefreshLogoutButton()
        {
            _isLogoutButtonEnabled = !Store.TokenExpired();
            RibbonUi.InvalidateControl("logout");
        }

        /// <summary>
        /// Built once over Store, so first use also opens the token storage.
        /// </summary>
        private ISenderFactory SenderFactory
        {
            get
            {
                if (_factory == null)
                {
                    _factory = new SenderFactory(Store);
                }
                return _factory;
            }
        }

        /// <summary>
        /// Ribbon load callback: keeps the ribbon reference and sets the initial logout state from
        /// the stored token.
        /// </summary>
        public void OnLoadRibonUi(IRibbonUI ribbonUi)
        {
            RibbonUi = ribbonUi;
            RefreshLogoutButton();
        }

        /// <summary>
        /// Called by NetOffice before and after COM registration; each phase only writes a log
        /// entry, and any other phase logs its enum name.
        /// </summary>
        [RegisterFunction(RegisterMode.CallBeforeAndAfter)]
        public static void Register(Type type, RegisterCall registerCall)
        {
            switch (registerCall)
            {
                case RegisterCall.CallAfter:
                    Log("RegisterCall.CallAfter", EventLogEntryType.Information);
                    break;
                case RegisterCall.CallBefore:
                    Log("RegisterCall.CallBefore", EventLogEntryType.Information);

                    break;
                case RegisterCall.Replace:
                    Log("RegisterCall.Replace", EventLogEntryType.Information);
                    break;
                default:
                    Log(registerCall.ToString(), EventLogEntryType.Information);
                    break;
            }

        }

        /// <summary>
        /// Mirrors Register for unregistration.
        /// </summary>
        [UnRegisterFunction(RegisterMode.CallBeforeAndAfter)]
        public static void UnRegister(Type type, RegisterCall registerCall)
        {
            switch (registerCall)
            {
                case RegisterCall.CallAfter:
                    Log("UnRegister.CallAfter", EventLogEntryType.Information);
                    break;
                case RegisterCall.CallBefore:
                    Log("UnRegister.CallBefore", EventLogEntryType.Information);

                    break;
                case RegisterCall.Replace:
                    Log("UnRegister.Replace", EventLogEntryType.Information);
                    break;
                default:
                    Log(registerCall.ToString(), EventLogEntryType.Information);
                    break;
            }

        }

        /// <summary>
        /// Errors NetOffice reports from the add-in's methods are both logged and shown to the user
        /// with the full exception text.
        /// </summary>
        protected override void OnError(ErrorMethodKind methodKind, Exception exception)
        {
            Log("evlaLio error:" + exception, EventLogEntryType.Error);
            MessageBox.Show("evlaLio error:" + exception, "EvlaLio.Addin");
        }

        [RegisterErrorHandler]
        public static void RegisterErrorHandler(RegisterErrorMethodKind methodKind, Exception exception)
        {
            Log("evlaLio error (registration):" + exception, EventLogEntryType.Error);
            MessageBox.Show("evlaLio error:" + exception, "EvlaLio.Addin");
        }

        public IPictureDisp LoadNorreTecIcon64(IRibbonControl control)
        {
            return new PictureDispImpl(Resources.ribbon_64);
        }

        public bool GetLogoutEnabled(IRibbonControl control)
        {
            return _isLogoutButtonEnabled;
        }

        /// <summary>
        /// Resetting the store raises Changed, which disables the logout button through
        /// StoreChanged.
        /// </summary>
        public void ResetAuth_Click(IRibbonControl control)
        {
            Store.Reset();
        }

        private const string GummtreeSenderAddress = "post@gumtree.pl";

        /// <summary>
        /// Gets a sender sized by the number of collected mails, queues one candidate per mail,
        /// runs the sender once, and then refreshes the logout button from the token store.
        /// </summary>
        public void RibbonSendButton_Click(IRibbonControl control)
        {
            var mails = new List<MailItem>();
            TryGetMailsFromSelection(mails);
            var sender = SenderFactory.GetSender(mails.Count);
            foreach (var mail in mails)
            {
                IDictionary<string, byte[]> attachments = new Dictionary<string, byte[]>();
                // Attachments are keyed by file name; of two attachments with the same name in one
                // mail, the later one is numbered, as "name (2).ext".
                foreach (Attachment itemAttachment in mail.Attachments)
                {
                    var fileName = itemAttachment.FileName;
                    // Example: three attachments named cv.pdf become cv.pdf, cv (2).pdf and cv
                    // (3).pdf, since the loop tries each number until the name is free.
                    for (int i = 2; attachments.ContainsKey(fileName); i++)
                    {
                        fileName = string.Format("{0} ({1}){2}", Path.GetFileNameWithoutExtension(itemAttachment.FileName), i, Path.GetExtension(itemAttachment.FileName));
                    }
                    attachments.Add(fileName, ExtractDataFromAttachment(itemAttachment));
                }
                var senderName = mail.SenderName;
                var senderAddress = mail.SenderEmailAddress;
                // The match ignores case and surrounding spaces of GummtreeSenderAddress. The swap
                // happens only when the mail has at least one reply recipient, and only the first
                // one is used.
                if (senderAddress.ToLower().Trim() == GummtreeSenderAddress && mail.ReplyRecipients.Count > 0 )
                {
                    // Na Gumtree jako sender jest "Gumtree", nie "osoba aplikująca". Ale po jego stronie jest "reply", i tym należy się zastąpić.
                    var reply = mail.ReplyRecipients.First();
                    senderName = reply.Name;
                    senderAddress = reply.Address;
                }
                sender.CreateCandidate(senderAddress, senderName, attachments);
            }
            sender.Run();
            RefreshLogoutButton();
        }

        /// <summary>
        /// Adds every MailItem in the active explorer's selection and skips other item types. If
        /// none is a mail, or reading the selection throws, the user sees the SelectMails message;
        /// the caller then goes on with the list as it stands.
        /// </summary>
        private void TryGetMailsFromSelection(IList<MailItem> mails)
        {
            try
            {
                foreach (object o in Application.ActiveExplorer().Selection)
                {
                    var mailItem = o as MailItem;
                    if (mailItem != null)
                    {
                        mails.Add(mailItem);
                    }
                }
                if (mails.Count < 1)
                {
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                HandleAddinError(Strings.SelectMails);
            }
        }

        private void HandleAddinError(string message)
        {
            MessageBox.Show(
                message,
                Strings.norreTec,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1);
        }

        private byte[] ExtractDataFromAttachment(Attachment item)
        {
            return (byte[])item.PropertyAccessor.GetProperty(PrAttachDataBin);
        }
    }
}
