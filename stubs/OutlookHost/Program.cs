// Stand-in for Outlook: the host that loads the add-in. It reads the .eml files named on its
// command line, lists them for selection, connects the add-in registered as EvlaLio.Addin and
// shows its ribbon buttons. It shows no OLE picture: a button's image is a blank one of the
// picture's size.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using MimeKit;
using NetOffice.OfficeApi;
using NetOffice.OutlookApi.Tools;
using NetOffice.Tools;
using Outlook = NetOffice.OutlookApi;

namespace OutlookHost
{
    public static class Host
    {
        /// <summary>
        /// Creates the add-in registered under ProgId EvlaLio.Addin and connects it as Outlook does
        /// at its start.
        /// </summary>
        public static COMAddin Connect(Outlook.Application app)
        {
            var type = Assembly.Load("EvlaLio").GetTypes()
                .First(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == "EvlaLio.Addin");
            var addin = (COMAddin)Activator.CreateInstance(type);
            var extensibility = (IDTExtensibility2)addin;
            Array custom = new object[0];
            // Outlook passes a COMAddIn object describing the add-in as the third argument of
            // OnConnection, but this host passes the add-in instance itself.
            extensibility.OnConnection(app, ext_ConnectMode.ext_cm_Startup, addin, ref custom);
            extensibility.OnStartupComplete(ref custom);
            return addin;
        }

        public static Outlook.MailItem LoadMail(string file)
        {
            var message = MimeMessage.Load(file);
            var from = message.From.Mailboxes.First();
            var mail = new Outlook.MailItem
            {
                Subject = message.Subject,
                SenderName = string.IsNullOrEmpty(from.Name) ? from.Address : from.Name,
                SenderEmailAddress = from.Address
            };
            foreach (var reply in message.ReplyTo.Mailboxes)
            {
                mail.ReplyRecipients.Add(new Outlook.Recipient(reply.Name, reply.Address));
            }
            foreach (var part in message.Attachments.OfType<MimePart>())
            {
                using (var data = new MemoryStream())
                {
                    part.Content.DecodeTo(data);
                    mail.Attachments.Add(new Outlook.Attachment(part.FileName, data.ToArray()));
                }
            }
            return mail;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            var data = Environment.GetEnvironmentVariable("EVLALIO_OUTLOOK_DATA")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EvlaLioOutlook");
            var app = new Outlook.Application(data);
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            var form = new Form { Text = "Outlook", Size = new Size(800, 500) };
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            list.Columns.Add("Nadawca", 300);
            list.Columns.Add("Temat", 350);
            list.Columns.Add("Załączniki", 100);
            foreach (var mail in args.Select(LoadMail))
            {
                var row = new[] { mail.SenderName + " <" + mail.SenderEmailAddress + ">", mail.Subject, mail.Attachments.Count.ToString() };
                list.Items.Add(new ListViewItem(row) { Tag = mail });
            }
            var selection = app.ActiveExplorer().Selection;
            list.SelectedIndexChanged += (s, e) =>
            {
                selection.Clear();
                selection.AddRange(list.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag));
            };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            form.Controls.Add(list);
            form.Controls.Add(panel);
            new Ribbon(Connect(app), panel);
            // When the form closes and the loop ends, this host calls neither OnBeginShutdown nor
            // OnDisconnection, unlike Outlook, which calls both on its connected add-ins when it
            // exits.
            Application.Run(form);
        }
    }

    /// <summary>
    /// The UI thread's context, as .NET's WinForms gives it: a callback posted to it runs on the
    /// message loop, and an exception it throws goes to Application.ThreadException. Mono's own
    /// context keeps such an exception from the loop.
    /// </summary>
    public class UiContext : SynchronizationContext
    {
        private readonly Control _loop = new Control();

        public UiContext()
        {
            _loop.Handle.ToString();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _loop.BeginInvoke(new Action(() =>
            {
                try
                {
                    d(state);
                }
                catch (Exception exception)
                {
                    Application.OnThreadException(exception);
                }
            }));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            _loop.Invoke(d, state);
        }
    }

    /// <summary>
    /// The add-in's ribbon: a button for each button element of its customUI XML, the callbacks
    /// called by name on the add-in.
    /// </summary>
    public class Ribbon : IRibbonUI
    {
        private readonly object _addin;
        private readonly Dictionary<string, Button> _buttons = new Dictionary<string, Button>();
        private readonly Dictionary<string, string> _getEnabled = new Dictionary<string, string>();

        public Ribbon(object addin, Control panel)
        {
            _addin = addin;
            var name = addin.GetType().GetCustomAttribute<CustomUIAttribute>().Value;
            XDocument xml;
            using (var stream = addin.GetType().Assembly.GetManifestResourceStream(name))
            {
                xml = XDocument.Load(stream);
            }
            foreach (var element in xml.Descendants(xml.Root.Name.Namespace + "button"))
            {
                var control = new RibbonControl((string)element.Attribute("id"));
                var button = new Button { Name = control.Id, Text = (string)element.Attribute("label"), AutoSize = true };
                var onAction = (string)element.Attribute("onAction");
                button.Click += (s, e) => Call(onAction, control);
                var getImage = (string)element.Attribute("getImage");
                if (getImage != null)
                {
                    var picture = Call(getImage, control);
                    button.Image = new Bitmap(Pixels(picture, "Width"), Pixels(picture, "Height"));
                    button.TextImageRelation = TextImageRelation.ImageAboveText;
                }
                _buttons[control.Id] = button;
                _getEnabled[control.Id] = (string)element.Attribute("getEnabled");
                InvalidateControl(control.Id);
                panel.Controls.Add(button);
            }
            var onLoad = (string)xml.Root.Attribute("onLoad");
            if (onLoad != null)
            {
                Call(onLoad, this);
            }
        }

        public IDictionary<string, Button> Buttons
        {
            get { return _buttons; }
        }

        /// <summary>
        /// Office re-queries every callback of the invalidated control, such as its label and
        /// image. Here only getEnabled is called again, so an image that getImage gave at
        /// construction stays as it was.
        /// </summary>
        public void InvalidateControl(string controlID)
        {
            Button button;
            if (_buttons.TryGetValue(controlID, out button) && _getEnabled[controlID] != null)
            {
                button.Enabled = (bool)Call(_getEnabled[controlID], new RibbonControl(controlID));
            }
        }

        /// <summary>
        /// The picture's width or height, read by name: stdole.IPictureDisp is an embedded
        /// interop type, which the compiler does not import from another assembly.
        /// </summary>
        private static int Pixels(object picture, string dimension)
        {
            var himetric = (int)picture.GetType().GetInterface("IPictureDisp").GetProperty(dimension).GetValue(picture);
            return (int)Math.Round(himetric * 96 / 2540.0);
        }

        private object Call(string method, object argument)
        {
            try
            {
                return _addin.GetType().GetMethod(method).Invoke(_addin, new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private class RibbonControl : IRibbonControl
        {
            public RibbonControl(string id)
            {
                Id = id;
            }

            public string Id { get; private set; }
        }
    }
}
