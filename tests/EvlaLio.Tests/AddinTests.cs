/*
 * Tests the add-in's ribbon and its token store by simulating host starts. Each test gets its own
 * temporary data directory, which Dispose deletes. Each Start builds a new Outlook application
 * over that directory, connects it through Host and wraps it in a Ribbon. A token therefore
 * reaches a later start only through the storage item, and only once it has been saved. Store
 * rereads that item each time it is called, so the asserts check what was persisted rather than
 * in-memory state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NetOffice.OutlookApi.Enums;
using OutlookHost;
using Xunit;
using Outlook = NetOffice.OutlookApi;

namespace EvlaLio.Tests
{
    /// <summary>
    /// The add-in as the host joins it: each Start is a host start on the same data directory.
    /// </summary>
    public class AddinTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the directory unique, so tests never share stored tokens. xUnit creates a
        /// new instance for each test, so every test starts with an empty directory.
        /// </summary>
        private readonly string _data = Path.Combine(Path.GetTempPath(), "evlalio-" + Guid.NewGuid());

        public void Dispose()
        {
            // A test may never have created the directory, and Directory.Delete throws on a
            // missing path.
            if (Directory.Exists(_data))
            {
                Directory.Delete(_data, true);
            }
        }

        private Ribbon Start()
        {
            // A new Application over the same directory is what turns each call into a restart.
            return new Ribbon(Host.Connect(new Outlook.Application(_data)), new Panel());
        }

        /// <summary>
        /// The storage item the add-in keeps its tokens on, read afresh as after a restart.
        /// </summary>
        private StorageItemTokenStore Store()
        {
            // The item is looked up by subject in the Notes folder, so every Store call in one
            // test reaches the same stored item.
            var notes = new Outlook.Application(_data).Session.GetDefaultFolder(OlDefaultFolders.olFolderNotes);
            return new StorageItemTokenStore(notes.GetStorage("NorreTecAuth", OlStorageIdentifierType.olIdentifyBySubject));
        }

        private StorageItemTokenStore SaveToken(string token)
        {
            var store = Store();
            // An expiry one hour ahead keeps TokenExpired false. Without Save, a later Store or
            // Start would not see the token.
            store.ExpiresIn = DateTime.Now.AddHours(1);
            store.AccessToken = token;
            store.Save();
            return store;
        }

        [Fact]
        public void AddinStartsWithSendAndDisabledLogoutButtons()
        {
            var app = new Outlook.Application(_data);
            var addin = Host.Connect(app);
            var ribbon = new Ribbon(addin, new Panel());

            Assert.IsType<Addin>(addin);
            Assert.Same(app, addin.Application);
            // The keys are checked in order and in full: exactly these two buttons, send first.
            Assert.Equal(new[] { "send", "logout" }, ribbon.Buttons.Keys);
            // A fresh directory holds no token, so logout starts disabled.
            Assert.False(ribbon.Buttons["logout"].Enabled);
            Assert.Equal(new Size(64, 64), ribbon.Buttons["send"].Image.Size);
        }

        [Fact]
        public void LogoutIsEnabledWithValidTokenAndClearsIt()
        {
            SaveToken("token");
            var logout = Start().Buttons["logout"];
            Assert.True(logout.Enabled);

            logout.PerformClick();

            Assert.False(logout.Enabled);
            // Both checks read a fresh Store, so they prove the clearing was saved, not just
            // changed in memory.
            Assert.Equal(string.Empty, Store().AccessToken);
            Assert.True(Store().TokenExpired());
        }

        [Fact]
        public void SavedTokenSurvivesRestartUnsavedDoesNot()
        {
            var store = Store();
            store.ExpiresIn = DateTime.Now.AddHours(1);
            store.AccessToken = "token";
            // The token is set but not saved, so a new start still finds none.
            Assert.False(Start().Buttons["logout"].Enabled);

            store.Save();
            // The same object, once saved, is enough for the next start.
            Assert.True(Start().Buttons["logout"].Enabled);
        }

        [Fact]
        public void SendWithNothingSelectedShowsSelectMailsAndSendsNothing()
        {
            var forms = new List<string>();
            using (var ui = new UiSession())
            {
                // Sending would open a form (sign-in first, as no token is stored): note and close it.
                ui.OnForm = form =>
                {
                    forms.Add(form.GetType().Name);
                    form.Close();
                };
                var send = ui.Invoke(() => Start().Buttons["send"]);

                ui.Invoke(() => send.PerformClick());

                // No token is stored, yet no sign-in form opened. The empty selection is therefore
                // reported before any authentication.
                Assert.Equal(new[] { Strings.SelectMails }, ui.Messages);
                Assert.Empty(forms);
            }
        }

        [Fact]
        public void EmptyOrExpiredTokenCountsAsExpired()
        {
            var store = Store();
            store.ExpiresIn = DateTime.Now.AddHours(1);
            // A future expiry alone does not count as valid while no token is set.
            Assert.True(store.TokenExpired());

            store.AccessToken = "token";
            Assert.False(store.TokenExpired());

            // One second in the past counts as expired even with a token present.
            store.ExpiresIn = DateTime.Now.AddSeconds(-1);
            Assert.True(store.TokenExpired());
        }

        [Fact]
        public void ResetClearsAndTokenSavedAfterResetSurvivesRestart()
        {
            var store = SaveToken("old");
            store.Reset();
            Assert.True(store.TokenExpired());
            // The reread store is expired too, so Reset also cleared the saved copy.
            Assert.True(Store().TokenExpired());

            // The same store object stays usable after Reset, and saving it persists again.
            store.ExpiresIn = DateTime.Now.AddHours(1);
            store.AccessToken = "new";
            store.Save();

            var restarted = Store();
            Assert.Equal("new", restarted.AccessToken);
            Assert.False(restarted.TokenExpired());
        }
    }
}
