/*
 * Checks how the user dialog controller turns a series of sending events into a result summary and
 * into questions about sending resumes as attachments. Each test records events on a controller,
 * such as candidate sent, already existing, attachments sent, or application sent or discarded,
 * then compares the output with text built from the same resource strings. Every controller in one
 * test shares the single fake view, so all of their questions land in one list.
 */
using System;
using System.Collections.Generic;
using EvlaLio.Model;
using EvlaLio.Sender;
using Xunit;

namespace EvlaLio.Tests
{
    public class UserDialogControllerTests
    {
        /// <summary>
        /// Tests read its Questions list and set its Answer; a second controller created inside a
        /// test reports to this same instance.
        /// </summary>
        private readonly FakeView<object> _view = new FakeView<object>();
        private readonly UserDialogController _user;
        private readonly Recruitment _recruitment = new Recruitment { Id = 7, Name = "Księgowa" };

        public UserDialogControllerTests()
        {
            _user = new UserDialogController(_view);
        }

        /// <summary>
        /// Gives each file name a one-byte attachment, so Candidate(1, "zdjecie.txt", "list.txt")
        /// carries two files; a repeated name would make Dictionary.Add throw.
        /// </summary>
        private static Candidate Candidate(int id, params string[] files)
        {
            var attachments = new Dictionary<string, byte[]>();
            foreach (var file in files)
            {
                attachments.Add(file, new byte[1]);
            }
            return new Candidate("a@example.com", "Anna Nowak", attachments) { Id = id };
        }

        /// <summary>
        /// Every expected line, including the last, ends with Environment.NewLine, so Lines("a",
        /// "b") becomes "a", newline, "b", newline.
        /// </summary>
        private static string Lines(params string[] lines)
        {
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        [Fact]
        public void SingleCandidateSummaryNamesWhereItWent()
        {
            _user.CandidateSent(Candidate(1));
            Assert.Equal(Lines(UserDialogResources.CandidateSuccessfullyAddedToSystem), _user.GetResultMessage());

            // A separate controller keeps candidate 1's events out of this second summary.
            var applied = new UserDialogController(_view);
            applied.CandidateSent(Candidate(2));
            applied.ApplicationSent(Candidate(2), _recruitment);
            Assert.Equal(Lines(string.Format(UserDialogResources.CandidateSuccessfullyAddedToRecruitment, "Księgowa")), applied.GetResultMessage());
        }

        [Fact]
        public void BatchSummaryCountsNewApplicationsAndFilesOfExistingCandidates()
        {
            var existing = Candidate(1, "zdjecie.txt", "list.txt");
            _user.CandidateAlreadyExists(existing);
            _user.AttachmentsSent(existing);
            _user.CandidateSent(Candidate(2));
            _user.ApplicationSent(Candidate(2), _recruitment);
            // The two files of the existing candidate are counted as additional attachments, while
            // the new candidate count stays at 1.
            _user.ApplicationDiscarded(existing, _recruitment, "ApplicationExists");
            Assert.Equal(Lines(string.Format(UserDialogResources.SuccessfullyAddedToRecruitment, "Księgowa"),
                               string.Format(UserDialogResources.AmountOfCandidates, 1),
                               string.Format(UserDialogResources.AdditionalAttachmentsForExistingCandidates, 2)), _user.GetResultMessage());
        }

        [Fact]
        public void NoQuestionIsAskedWithoutExistingCandidatesOrFiles()
        {
            _user.CandidateSent(Candidate(1, "cv.txt"));
            Assert.False(_user.WantsToSendResumesAsAttachmentsWhileInSystem());
            var noFiles = new UserDialogController(_view);
            noFiles.CandidateAlreadyExists(Candidate(2));
            Assert.False(noFiles.WantsToSendResumesAsAttachmentsWhileInSystem());
            // Neither case asked a question, neither on _user nor on the controller sharing this
            // view.
            Assert.Empty(_view.Questions);
        }

        [Fact]
        public void BatchQuestionsCountTheCandidatesConcerned()
        {
            _user.CandidateAlreadyExists(Candidate(1, "cv.txt"));
            _user.CandidateSent(Candidate(2));
            // Both questions return true before Answer is set to false.
            Assert.True(_user.WantsToSendResumesAsAttachmentsWhileInSystem());
            Assert.True(_user.WantsToSendResumesAsAttachmentsWhileInSystemButNotInRecruitment());
            _user.ApplicationDiscarded(Candidate(1), _recruitment, "ApplicationExists");
            _view.Answer = false;
            Assert.False(_user.WantsToSendResumesAsAttachmentsWhileInRecruitment());
            // Formatted with 1 and 2 after one existing candidate and one new one were recorded;
            // the system question appears twice because both earlier calls produce it.
            var system = string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForMultipleCandidates, 1, 2, UserDialogResources.System);
            Assert.Equal(new[] { system, system, string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForMultipleCandidates, 1, 2, UserDialogResources.Recruitment) }, _view.Questions);
        }
    }
}
