/*
 * Checks the single-mail sending flow end to end against the service fixture. The first test goes
 * through the Outlook add-in and the real forms on a UiSession. It signs in through LoginForm,
 * edits fields and picks a company and recruitment as a user would. The other tests drive
 * ConcreteApplicationSender through Send with a FakeView that answers the sender's question yes or
 * no. They then read the stored candidate, files and applications from the service to see how
 * resumes and other attachments were sent for new and existing candidates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EvlaLio.Client;
using EvlaLio.Model;
using EvlaLio.Sender;
using EvlaLio.View;
using EvlaLio.ViewModel;
using NorreTecService;
using Recruitment = EvlaLio.Model.Recruitment;
using OutlookHost;
using Xunit;
using Outlook = NetOffice.OutlookApi;

namespace EvlaLio.Tests
{
    [Collection("service")]
    public class SingleMailTests
    {
        private readonly ServiceFixture _fixture;

        public SingleMailTests(ServiceFixture fixture)
        {
            _fixture = fixture;
        }

        private static string NewMail()
        {
            // A GUID-based mail is new to the service, so the first send for it creates a
            // candidate.
            return Guid.NewGuid().ToString("N") + "@example.com";
        }

        private NorreTecService.Candidate Stored(string mail)
        {
            // Single also proves that sending never created a second candidate for the mail.
            return _fixture.Service.Candidates.Single(c => c.Mail == mail);
        }

        [Fact]
        public void SelectedMailIsSentAfterSigningInThroughTheForm()
        {
            var mail = NewMail();
            var app = new Outlook.Application(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            var item = new Outlook.MailItem { SenderName = "Jan Testowy", SenderEmailAddress = mail };
            item.Attachments.Add(new Outlook.Attachment("CV_Jan.txt", new byte[10]));
            item.Attachments.Add(new Outlook.Attachment("list.txt", new byte[20]));
            // Two attachments share a name; the stored names checked later show that one of them
            // is kept as "list (2).txt".
            item.Attachments.Add(new Outlook.Attachment("list.txt", new byte[30]));
            app.ActiveExplorer().Selection.Add(item);
            var password = "zle-haslo";
            // Each LoginForm is filled only once; the session shows open forms to OnForm on every
            // tick, so without this set the same form would be clicked again and again.
            var answered = new HashSet<Form>();
            using (var ui = new UiSession())
            {
                ui.OnForm = form =>
                {
                    if (form is LoginForm && answered.Add(form))
                    {
                        UiSession.Find<TextBox>(form, "textBoxUserName").Text = "rekruter";
                        // Reads password when the form appears, so changing it before the second
                        // click changes what the next login form receives.
                        UiSession.Find<TextBox>(form, "textBoxPassword").Text = password;
                        UiSession.Find<Button>(form, "buttonOk").PerformClick();
                    }
                };
                var addin = ui.Invoke(() =>
                {
                    var connected = (Addin)Host.Connect(app);
                    new Ribbon(connected, new Panel());
                    // This first click meets the wrong password: the error shows as a message box
                    // and no sending form opens.
                    connected.RibbonSendButton_Click(null);
                    return connected;
                });
                Assert.Equal(new[] { Strings.BadLoginOrPassword }, ui.Messages);
                Assert.Empty(UiSession.OpenForms<SingleMailForm>());

                password = "haslo123";
                ui.Invoke(() => addin.RibbonSendButton_Click(null));
                SingleMailForm view = null;
                // The form counts as ready only once Send is enabled, which waits for its data to
                // load.
                Assert.True(ui.WaitFor(() => (view = UiSession.OpenForms<SingleMailForm>().SingleOrDefault()) != null
                    && UiSession.Find<Button>(view, "buttonSend").Enabled));
                var firstName = UiSession.Find<TextBox>(view, "textBoxFirstName");
                var send = UiSession.Find<Button>(view, "buttonSend");
                // errorProvider is private, so reflection reads it to check the message shown next
                // to the first-name box.
                var errors = (ErrorProvider)typeof(SingleMailForm).GetField("errorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                Assert.Equal(mail, ui.Invoke(() => UiSession.Find<TextBox>(view, "textBoxMail").Text));
                // CV_Jan.txt is listed first among the resumes.
                Assert.Equal("CV_Jan.txt", ui.Invoke(() => ((Model.Attachment)UiSession.Find<ListBox>(view, "listBoxResumes").Items[0]).FileName));

                ui.Invoke(() => firstName.Text = "");
                // An empty first name disables Send and sets ProvideFirstName on the error
                // provider.
                Assert.False(ui.Invoke(() => send.Enabled));
                Assert.Equal(Strings.ProvideFirstName, ui.Invoke(() => errors.GetError(firstName)));
                ui.Invoke(() => firstName.Text = "Janek");

                var companies = UiSession.Find<ComboBox>(view, "comboBoxCompanies");
                var recruitments = UiSession.Find<ComboBox>(view, "comboBoxRecruitment");
                // Choose also raises SelectionChangeCommitted, which a plain SelectedItem
                // assignment does not.
                ui.Invoke(() => UiSession.Choose(companies, companies.Items.Cast<Model.Company>().Single(c => c.Id == 3)));
                // The forbidden company is dropped: the box shows Acme Polska again, with its 6 recruitments.
                Assert.True(ui.WaitFor(() => companies.Text == "Acme Polska" && recruitments.Items.Count == 7));
                ui.Invoke(() => UiSession.Choose(recruitments, recruitments.Items.Cast<Recruitment>().Single(r => r.Id == 101)));
                ui.Invoke(() => send.PerformClick());
                // The form disposes itself once the candidate is stored and applied.
                Assert.True(ui.WaitFor(() => view.IsDisposed));

                Assert.Contains(string.Format(UserDialogResources.CandidateSuccessfullyAddedToRecruitment, "Programista .NET"), ui.Messages.Last());
                var stored = Stored(mail);
                Assert.Equal("Janek", stored.FirstName);
                // Ordinal ordering fixes the order of the two names that begin with "list".
                Assert.Equal(new[] { "CV_Jan.txt:Resume", "list (2).txt:CustomFile", "list.txt:CustomFile" }, stored.Files.Select(f => f.Name + ":" + f.Kind).OrderBy(x => x, StringComparer.Ordinal));
                Assert.Contains(_fixture.Service.Applications, a => a.CandidateId == stored.Id && a.RecruitmentId == 101);
            }
        }

        /// <summary>
        /// Runs the single-mail sender on a view that answers each question with answer.
        /// </summary>
        private static FakeView<SingleMailViewModel> Send(string mail, IDictionary<string, byte[]> files, int? recruitmentId, bool answer)
        {
            // A plain context makes the sender's posted callbacks run on the thread pool, because
            // this test thread has no message loop.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var view = new FakeView<SingleMailViewModel> { Answer = answer };
            var sender = new ConcreteApplicationSender(new NorreTecApi("YOUR_API_LOGIN", "YOUR_API_PASSWORD", FakeView<SingleMailViewModel>.SignedInStore()), view);
            sender.CreateCandidate(mail, "Ewa Testowa", files);
            sender.Run();
            var recruitments = view.ViewModel.RecruitmentViewModel;
            // Waits up to 20 seconds for the picker to have a selection, which means its list has
            // loaded, before a recruitment is chosen or Send is pressed.
            Assert.True(SpinWait.SpinUntil(() => recruitments.SelectedRecruitment != null, 20000));
            if (recruitmentId != null)
            {
                // With no id, the picker's own default stays selected, so the candidate is sent
                // without a recruitment.
                recruitments.SelectedRecruitment = recruitments.AvailibleRecruitments.Single(r => r.Id == recruitmentId);
            }
            view.SendAndWait();
            return view;
        }

        private static Dictionary<string, byte[]> Files(params string[] names)
        {
            // The contents are five-byte arrays; these tests do not check sizes.
            return names.ToDictionary(n => n, n => new byte[5]);
        }

        private string ExistingCandidate()
        {
            var mail = NewMail();
            // Sending once with no files and no recruitment makes the mail a known candidate
            // before the test sends again.
            Send(mail, Files(), null, true);
            return mail;
        }

        [Fact]
        public void NewCandidateWithoutRecruitmentGetsResumesAsResumesAndNoQuestion()
        {
            var mail = NewMail();
            var view = Send(mail, Files("cv.txt", "zdjecie.txt"), null, true);
            // A new candidate triggers no question, and cv.txt is stored as Resume and the other
            // file as CustomFile.
            Assert.Empty(view.Questions);
            Assert.Equal(UserDialogResources.CandidateSuccessfullyAddedToSystem + Environment.NewLine, view.Confirmations.Single());
            Assert.Equal(new[] { "cv.txt:Resume", "zdjecie.txt:CustomFile" }, Stored(mail).Files.Select(f => f.Name + ":" + f.Kind).OrderBy(x => x));
        }

        [Theory]
        [InlineData(true, "zdjecie.txt")]
        [InlineData(false, "")]
        public void ExistingCandidateWithOnlyAttachmentsGetsThemOnlyWhenTheUserAgrees(bool answer, string sent)
        {
            var mail = ExistingCandidate();
            var view = Send(mail, Files("zdjecie.txt"), null, answer);
            // The question names the system as the target.
            Assert.Equal(string.Format(UserDialogResources.WantsToSendAttachmentsQuestionForSingleCandidate, UserDialogResources.System), view.Questions.Single());
            Assert.Equal(sent, string.Join(",", Stored(mail).Files.Select(f => f.Name)));
            // The second send reuses the existing candidate rather than adding one.
            Assert.Equal(1, _fixture.Service.Candidates.Count(c => c.Mail == mail));
        }

        [Theory]
        [InlineData(true, FileKind.CustomFile, null)]
        [InlineData(false, FileKind.Resume, null)]
        [InlineData(true, FileKind.CustomFile, 101)]
        public void ExistingCandidatesResumeGoesAsAttachmentOnlyWhenTheUserAgrees(bool answer, FileKind kind, int? recruitmentId)
        {
            var mail = ExistingCandidate();
            var view = Send(mail, Files("cv.txt"), recruitmentId, answer);
            Assert.Equal(string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForSingleCandidate, UserDialogResources.System), view.Questions.Single());
            // Yes turns the resume into a CustomFile and no keeps it a Resume; with recruitment
            // 101, which the candidate has not yet applied to, the question still names the
            // system.
            Assert.Equal(kind, Stored(mail).Files.Single().Kind);
        }

        [Fact]
        public void CandidateAlreadyInTheRecruitmentIsNotAppliedTwice()
        {
            var mail = NewMail();
            Send(mail, Files(), 102, true);
            var view = Send(mail, Files("cv.txt"), 102, true);
            // The second send finds the existing application to 102 and adds none.
            Assert.Equal(1, _fixture.Service.Applications.Count(a => a.CandidateId == Stored(mail).Id));
            // When the candidate already has an application to the chosen recruitment, the
            // question names the recruitment instead of the system.
            Assert.Equal(string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForSingleCandidate, UserDialogResources.Recruitment), view.Questions.Single());
            Assert.Equal(FileKind.CustomFile, Stored(mail).Files.Single().Kind);
            // The confirmation formats the recruitment's name into SuccessfullyAddedToRecruitment.
            Assert.StartsWith(string.Format(UserDialogResources.SuccessfullyAddedToRecruitment, "Księgowa"), view.Confirmations.Single());
        }
    }
}
