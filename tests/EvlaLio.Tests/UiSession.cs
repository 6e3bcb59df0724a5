using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// A session answers the dialogs of every open form, so no two tests run at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EvlaLio.Tests
{
    /// <summary>
    /// Runs a WinForms message loop on its own STA thread with the host's context, as the host
    /// does, and plays the user:
    /// every message box is recorded in Messages and answered Yes or OK; OnForm is shown every
    /// other open form on each tick. Message boxes are recognised the way Mono builds them.
    /// </summary>
    internal sealed class UiSession : IDisposable
    {
        private static readonly Lazy<Form> Loop = new Lazy<Form>(StartLoop);
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        private readonly List<string> _messages = new List<string>();
        private readonly Form _anchor;
        private System.Windows.Forms.Timer _timer;

        public Action<Form> OnForm = form => { };

        public UiSession()
        {
            _anchor = Loop.Value;
            Invoke(() =>
            {
                _timer = new System.Windows.Forms.Timer { Interval = 50 };
                _timer.Tick += (s, e) => Tick();
                _timer.Start();
            });
        }

        /// <summary>
        /// One loop serves every session: Mono ends a message loop only on the first thread
        /// that ran one.
        /// </summary>
        private static Form StartLoop()
        {
            Form anchor = null;
            Exception failure = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                try
                {
                    anchor = new Form();
                    anchor.Handle.ToString();
                    WindowsFormsSynchronizationContext.AutoInstall = false;
                    SynchronizationContext.SetSynchronizationContext(new OutlookHost.UiContext());
                }
                catch (Exception exception)
                {
                    failure = exception;
                    return;
                }
                finally
                {
                    ready.Set();
                }
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            if (failure != null)
            {
                throw new InvalidOperationException("The UI loop did not start.", failure);
            }
            return anchor;
        }

        public List<string> Messages
        {
            get { lock (_messages) { return _messages.ToList(); } }
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it, modal dialogs included.
        /// </summary>
        public void Invoke(Action action)
        {
            _anchor.Invoke(action);
        }

        public T Invoke<T>(Func<T> func)
        {
            return (T)_anchor.Invoke(func);
        }

        /// <summary>
        /// Polls the condition on the UI thread until it holds or the time is up.
        /// </summary>
        public bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (Invoke(condition))
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Selects the item as a user's pick does, SelectionChangeCommitted included.
        /// </summary>
        public static void Choose(ComboBox combo, object item)
        {
            combo.SelectedItem = item;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(combo, new object[] { EventArgs.Empty });
        }

        public static IEnumerable<T> OpenForms<T>()
        {
            return Application.OpenForms.OfType<T>().ToList();
        }

        private void Tick()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form == _anchor || !form.Visible || _answered.Contains(form))
                {
                    continue;
                }
                var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text == null)
                {
                    OnForm(form);
                    continue;
                }
                var message = (string)text.GetValue(form);
                lock (_messages)
                {
                    _messages.Add(message);
                }
                _answered.Add(form);
                var button = form.Controls.OfType<Button>().First();
                // A box raised by the sending thread belongs to that thread's loop.
                form.BeginInvoke(new Action(button.PerformClick));
            }
        }

        public void Dispose()
        {
            Invoke(() =>
            {
                _timer.Dispose();
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f != _anchor).ToList())
                {
                    form.Dispose();
                }
            });
        }
    }
}
