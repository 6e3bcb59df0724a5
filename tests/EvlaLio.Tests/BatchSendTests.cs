/*
 * Tests sending several mails against the recruitment service held by the shared "service"
 * collection fixture. The asserts read the service's stored candidates and applications directly.
 * Candidates added by one test stay in the service, so new mails carry a GUID to keep tests apart.
 * The first test drives the real MultiMailForm through a UI session. The theories use Batch, which
 * queues mails through a BatchApplicationSender on a FakeView and waits for recruitments to load,
 * then sets option flags and calls SendAndWait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EvlaLio.Client;
using EvlaLio.Model;
using EvlaLio.Sender;
using EvlaLio.View;
using EvlaLio.ViewModel;
using Xunit;

namespace EvlaLio.Tests
{
    /// <summary>
    /// Sending several mails: through the form as the add-in opens it, then Send's option branches.
    /// </summary>
    [Collection("service")]
    public class BatchSendTests
    {
        /// <summary>
        /// The service holds this candidate before any test runs. His files are read first so the
        /// result can be compared against them.
        /// </summary>
        private const string Marek = "marek.kowalski@example.com";
        private readonly ServiceFixture _fixture;

        public BatchSendTests(ServiceFixture fixture)
        {
            _fixture = fixture;
        }

        private static string NewMail(string name)
        {
            // A fresh address per call means the candidate is new unless the test adds it. The
            // service refuses a second candidate with the same mail in one company.
            return name + "." + Guid.NewGuid().ToString("N") + "@example.com";
        }

        private static NorreTecApi Api(ITokenStore store)
        {
            return new NorreTecApi("YOUR_API_LOGIN", "YOUR_API_PASSWORD", store);
        }

        private static Dictionary<string, byte[]> Files(params string[] names)
        {
            // File names are the dictionary keys, so a repeated name would make ToDictionary
            // throw.
            return names.ToDictionary(x => x, x => Encoding.UTF8.GetBytes("treść " + x));
        }

        private NorreTecService.Candidate Stored(string mail)
        {
            // Single throws unless exactly one stored candidate has this mail.
            return _fixture.Service.Candidates.Single(x => x.Mail == mail);
        }

        private string[] FilesOf(string mail)
        {
            // Entries have the form "Kind:Name", for example "Resume:CV.txt", sorted so upload
            // order does not matter.
            return Stored(mail).Files.Select(x => x.Kind + ":" + x.Name).OrderBy(x => x).ToArray();
        }

        private int[] ApplicationsOf(string mail)
        {
            var id = Stored(mail).Id;
            return _fixture.Service.Applications.Where(x => x.CandidateId == id).Select(x => x.RecruitmentId).OrderBy(x => x).ToArray();
        }

        /// <summary>
        /// Each mail with a resume and an attachment; returns once recruitments are loaded.
        /// </summary>
        private static FakeView<MultiMailViewModel> Batch(ITokenStore store, params string[] mails)
        {
            // A plain SynchronizationContext posts to the thread pool, so anything posted to the
            // current context runs without a message loop on this thread.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var view = new FakeView<MultiMailViewModel>();
            var sender = new BatchApplicationSender(Api(store), view);
            foreach (var mail in mails)
            {
                sender.CreateCandidate(mail, "Jan Nowy", Files("CV.txt", "zalacznik.txt"));
            }
            sender.Run();
            var recruitments = view.ViewModel.RecruitmentViewModel;
            // SpinUntil returns false after 20 seconds, which fails the test if recruitments never
            // load.
            Assert.True(SpinWait.SpinUntil(() => recruitments.SelectedRecruitment != null, TimeSpan.FromSeconds(20)));
            // The theories also call the API with company 1, so the batch must target that same
            // company.
            Assert.Equal(1, recruitments.SelectedCompany.Id);
            return view;
        }

        [Fact]
        public void FormSendsThreeMailsToRecruitmentAndExistingCandidateAsOptionSays()
        {
            var store = FakeView<MultiMailViewModel>.SignedInStore();
            var anna = NewMail("anna");
            var jan = NewMail("jan");
            var resume = "CV_" + Guid.NewGuid().ToString("N") + ".txt";
            var marekFiles = FilesOf(Marek);

            using (var ui = new UiSession())
            {
                ui.Invoke(() =>
                {
                    // For three mails the factory's sender opens a MultiMailForm, found next as
                    // the only open one.
                    var sender = new SenderFactory(store).GetSender(3);
                    sender.CreateCandidate(anna, "Anna Nowak", Files(resume, "portfolio.txt"));
                    // No files for jan: the asserts show he is still applied to 101 but stores
                    // nothing.
                    sender.CreateCandidate(jan, "Jan Nowy", Files());
                    sender.CreateCandidate(Marek, "Marek Kowalski", Files("marek_" + resume));
                    sender.Run();
                });
                var form = ui.Invoke(() => UiSession.OpenForms<MultiMailForm>().Single());
                // The send button becomes enabled once loading ends. Waiting for it keeps the
                // field checks from reading a half-built form.
                Assert.True(ui.WaitFor(() => UiSession.Find<Button>(form, "buttonSend").Enabled));
                Assert.Equal(new[] { anna, jan, Marek }, ui.Invoke(() => form.Controls.Find("textBoxMail", true).Select(x => x.Text).ToArray()));
                // Example: "Anna Nowak" gives the first last-name box "Nowak".
                Assert.Equal("Nowak", ui.Invoke(() => form.Controls.Find("textBoxLastName", true).First().Text));

                ui.Invoke(() =>
                {
                    UiSession.Find<CheckBox>(form, "checkBoxInRecruitment").Checked = true;
                    var combo = UiSession.Find<ComboBox>(form, "comboBoxRecruitment");
                    UiSession.Choose(combo, combo.Items.OfType<Recruitment>().Single(x => x.Id == 101));
                    UiSession.Find<Button>(form, "buttonSend").PerformClick();
                });

                // Both must hold: the summary message has been shown and the form has closed.
                Assert.True(ui.WaitFor(() => ui.Messages.Count > 0 && form.IsDisposed));
                var summary = Assert.Single(ui.Messages);
                Assert.Contains(string.Format(UserDialogResources.SuccessfullyAddedToRecruitment, "Programista .NET"), summary);
                // Two new candidates, anna and jan. Marek is counted separately, as one candidate
                // who received additional attachments.
                Assert.Contains(string.Format(UserDialogResources.AmountOfCandidates, 2), summary);
                Assert.Contains(string.Format(UserDialogResources.AdditionalAttachmentsForExistingCandidates, 1), summary);
            }

            // Anna's first file is stored as her resume and the other as a custom file.
            Assert.Equal(new[] { "CustomFile:portfolio.txt", "Resume:" + resume }, FilesOf(anna));
            Assert.Empty(FilesOf(jan));
            Assert.Equal(new[] { 101 }, ApplicationsOf(anna));
            Assert.Equal(new[] { 101 }, ApplicationsOf(jan));
            // Already in 101, option ticked: the resume goes as an attachment, no second application.
            Assert.Equal(marekFiles.Concat(new[] { "CustomFile:marek_" + resume }).OrderBy(x => x), FilesOf(Marek));
            // Exactly one application remains, and it is for 101.
            Assert.Single(ApplicationsOf(Marek), 101);
        }

        /// <summary>
        /// The option of the existing candidate's case decides alone: the others are set the other
        /// way. A fresh candidate goes along.
        /// </summary>
        [Theory]
        [InlineData(false, false, true)]
        [InlineData(false, false, false)]
        [InlineData(true, false, true)]
        [InlineData(true, false, false)]
        [InlineData(true, true, true)]
        [InlineData(true, true, false)]
        public void ExistingCandidateIsSentAsAttachmentsOrDiscardedAsItsOptionSays(bool toRecruitment, bool inRecruitment, bool option)
        {
            var store = FakeView<MultiMailViewModel>.SignedInStore();
            var fresh = NewMail("nowy");
            var existing = NewMail("stary");
            var api = Api(store);
            var known = new Candidate(existing, "Ewa Stara", Files("plik.txt"));
            // The known candidate exists with plik.txt, and is optionally in 101, before the batch
            // starts.
            api.AddCandidate(1, known);
            api.AddCandidateFiles(1, known);
            if (inRecruitment)
            {
                api.AddApplication(1, known, 101);
            }
            var view = Batch(store, existing, fresh);
            var recruitments = view.ViewModel.RecruitmentViewModel;
            if (toRecruitment)
            {
                recruitments.SelectedRecruitment = recruitments.AvailibleRecruitments.First(x => x.Id == 101);
            }
            var options = view.ViewModel.Options;
            // Only the flag matching the existing candidate's case gets option, and all others get
            // its opposite. Example: toRecruitment true, inRecruitment false, option true gives
            // InSystem false, ButNotInRecruitment true, InRecruitment false and HaveResume false.
            options.SendAllAsAttachmentsWhileInSystem = toRecruitment ? !option : option;
            options.SendAllAsAttachmentsWhileInSystemButNotInRecruitment = toRecruitment && !inRecruitment ? option : !option;
            options.SendAllAsAttachmentsWhileInRecruitment = inRecruitment ? option : !option;
            options.SendAllAsAttachmentsWhileHaveResume = !option;

            view.SendAndWait();

            Assert.Empty(view.Errors);
            // With the option on, both CV.txt and zalacznik.txt go to the existing candidate as
            // attachments, giving 2; otherwise 0.
            Assert.Contains(string.Format(UserDialogResources.AdditionalAttachmentsForExistingCandidates, option ? 2 : 0), Assert.Single(view.Confirmations));
            Assert.Equal(new[] { "CustomFile:zalacznik.txt", "Resume:CV.txt" }, FilesOf(fresh));
            Assert.Equal(toRecruitment ? new[] { 101 } : new int[0], ApplicationsOf(fresh));
            Assert.Equal(option ? new[] { "CustomFile:CV.txt", "CustomFile:plik.txt", "CustomFile:zalacznik.txt" } : new[] { "CustomFile:plik.txt" }, FilesOf(existing));
            // Since && binds before ||, the candidate is in 101 if it was there already, or if the
            // batch went to 101 with the option on.
            Assert.Equal(inRecruitment || toRecruitment && option ? new[] { 101 } : new int[0], ApplicationsOf(existing));
        }

        /// <summary>
        /// Six mails of one new person: the sixth resume meets the five-file limit (a candidate
        /// known before the send has its resumes moved, or is dropped, before). The option moves
        /// the resumes of all six, as refusals are kept by id; the limit refuses them too.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RefusedResumeIsMovedToAttachmentsOnlyWhenOptionIsOn(bool option)
        {
            var fresh = NewMail("nowy");
            var repeated = NewMail("wielokrotny");
            // The fresh mail comes first, followed by the repeated mail six times.
            var view = Batch(FakeView<MultiMailViewModel>.SignedInStore(), new[] { fresh }.Concat(Enumerable.Repeat(repeated, 6)).ToArray());
            view.ViewModel.Options.SendAllAsAttachmentsWhileHaveResume = option;

            view.SendAndWait();

            Assert.Empty(view.Errors);
            Assert.Single(view.Confirmations);
            // The five resumes fill the five-file limit, so the repeated candidate keeps no
            // zalacznik.txt.
            Assert.Equal(Enumerable.Repeat("Resume:CV.txt", 5), FilesOf(repeated));
            Assert.Equal(new[] { "CustomFile:zalacznik.txt", "Resume:CV.txt" }, FilesOf(fresh));
            // The first view-model candidate is the fresh one, and its resume is kept.
            Assert.Single(view.ViewModel.Candidates.First().Resumes);
            Assert.All(view.ViewModel.Candidates.Skip(1), x =>
            {
                // With the option on, each remaining resume is moved to attachments, after
                // zalacznik.txt.
                Assert.Equal(option ? 0 : 1, x.Resumes.Count);
                Assert.Equal(option ? new[] { "zalacznik.txt", "CV.txt" } : new[] { "zalacznik.txt" }, x.Attachments.Select(y => y.FileName));
            });
        }
    }
}
