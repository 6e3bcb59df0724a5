/*
 * Gathers the outcome of sending each candidate, then asks the view yes/no questions about
 * re-sending files and builds a summary text. Each candidate must first be reported through
 * CandidateSent or CandidateAlreadyExists, because ResumesSent and AttachmentsSent look its Id up
 * in the existence map and throw KeyNotFoundException otherwise. Two maps keyed by candidate Id
 * drive the counts: one records whether the candidate already existed, the other whether its
 * application was sent (false) or discarded (true). The answer to the last question asked is kept,
 * and it also picks the single-candidate summary wording.
 */
using EvlaLio.Exceptions;
using EvlaLio.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvlaLio.Sender
{
    internal class UserDialogController
    {
        private readonly IView _view;

        public UserDialogController(IView view)
        {
            _view = view;
        }

        private string RecruitmentName { get; set; }
        private bool WantedToSendResumesAsAttachments { get; set; }
        /// <summary>
        /// Sum of resumes and attachments reported as sent for candidates that already existed,
        /// printed in the additional-attachments summary line.
        /// </summary>
        private int ExistingCandidatesSentAttachmentAndResumesCount { get; set; }

        /// <summary>
        /// Never cleared, so each GetResultMessage call appends to the text built by earlier calls.
        /// </summary>
        private readonly StringBuilder _sb = new StringBuilder();
        /// <summary>
        /// Maps a candidate Id to true when it already existed and false when it was newly created;
        /// the first report for an Id wins and later ones are ignored.
        /// </summary>
        private readonly Dictionary<int, bool> _candidatesExistanceMap = new Dictionary<int, bool>();
        /// <summary>
        /// Maps a candidate Id to false when the application was sent and true when it was
        /// discarded; only the first report for an Id is kept.
        /// </summary>
        private readonly Dictionary<int, bool> _candidatesAlreadyInApplicationMap = new Dictionary<int, bool>();
        /// <summary>
        /// Keyed by Candidate reference, since Candidate does not override Equals; reporting the
        /// same candidate twice makes Dictionary.Add throw.
        /// </summary>
        private readonly Dictionary<Candidate, string> _discardedCandidateResumes = new Dictionary<Candidate, string>();
        private readonly List<string> _discardedCandidateAttachments = new List<string>();
        private readonly List<string> _applicationErrors = new List<string>();
        /// <summary>
        /// Running totals over every reported candidate, new or existing, used only to choose
        /// between the resume and attachment wording of questions.
        /// </summary>
        private int AttachmentsCount { get; set; }
        private int ResumesCount { get; set; }

        /// <summary>
        /// True once any application result, sent or discarded, has been reported.
        /// </summary>
        private bool TriedToAddToRecruitment
        {
            get { return _candidatesAlreadyInApplicationMap.Count > 0; }
        }

        private bool SuccesfullyAddedAnyCandidateToRecruitment
        {
            get { return NewApplicationsCount > 0; }
        }

        private bool ContainsExistingCandidates
        {
            get { return ExistingCandidatesCount > 0; }
        }

        /// <summary>
        /// True when at least one application was discarded.
        /// </summary>
        private bool ContainsCandidatesAlreadyWithApplications
        {
            get { return _candidatesAlreadyInApplicationMap.Any(x => x.Value); }
        }

        private int ExistingCandidatesCount
        {
            get { return _candidatesExistanceMap.Count(x => x.Value); }
        }

        private int CandidatesCount
        {
            get { return _candidatesExistanceMap.Count; }
        }

        private int NewCandidatesCount
        {
            get { return _candidatesExistanceMap.Count(x => !x.Value); }
        }

        private int NewApplicationsCount
        {
            get { return _candidatesAlreadyInApplicationMap.Count(x => !x.Value); }
        }

        private int AlreadyInApplicationCount
        {
            get { return _candidatesAlreadyInApplicationMap.Count(x => x.Value); }
        }

        public IEnumerable<int> CandidatesAlreadyInSystem
        {
            get { return _candidatesExistanceMap.Where(x => x.Value).Select(x => x.Key); }
        }

        /// <summary>
        /// Ids of candidates whose resumes failed, read from the reference-keyed map.
        /// </summary>
        public IEnumerable<int> CandidatesWithDiscardedResumes
        {
            get { return _discardedCandidateResumes.Select(x => x.Key.Id); }
        }

        /// <summary>
        /// More than one distinct candidate Id selects the multiple-candidate summary; zero or one
        /// selects the single one, so with nothing reported the text is the plain added-to-system
        /// line.
        /// </summary>
        internal string GetResultMessage()
        {
            if (CandidatesCount > 1)
            {
                MultipleCandidatesMessage();
            }
            else
            {
                SingleCandidateMessage();
            }

            return _sb.ToString();
        }

        /// <summary>
        /// Checks in order: any application result, then an existing candidate, then plain success.
        /// Example: one candidate whose application was discarded, after the user agreed to send
        /// files, gets the successfully-added-to-recruitment line plus the extra-files count.
        /// </summary>
        private void SingleCandidateMessage()
        {
            if (TriedToAddToRecruitment)
            {
                if (ContainsCandidatesAlreadyWithApplications)
                {
                    if (WantedToSendResumesAsAttachments)
                    {
                        AppendLine(UserDialogResources.SuccessfullyAddedToRecruitment, RecruitmentName);
                    }
                    else
                    {
                        AppendLine(UserDialogResources.AddedToRecruitment, RecruitmentName);
                    }

                    AppendLine(UserDialogResources.AdditionalAttachmentsForExistingCandidates, ExistingCandidatesSentAttachmentAndResumesCount);
                    return;
                }

                
                AppendLine(UserDialogResources.CandidateSuccessfullyAddedToRecruitment, RecruitmentName);
                return;
            }

            if (ContainsExistingCandidates)
            {
                if (WantedToSendResumesAsAttachments)
                {
                    AppendLine(UserDialogResources.SuccessfullyAddedToSystem);
                }
                else
                {
                    AppendLine(UserDialogResources.AddedToSystem);
                }

                AppendLine(UserDialogResources.AdditionalAttachmentsForExistingCandidates, ExistingCandidatesSentAttachmentAndResumesCount);
                return;
            }

            AppendLine(UserDialogResources.CandidateSuccessfullyAddedToSystem);
        }

        /// <summary>
        /// Example: three candidates with two applications sent give the recruitment line with
        /// count 2; with none sent but one existing candidate, the system line counts new
        /// candidates instead. The extra-files line is always appended.
        /// </summary>
        private void MultipleCandidatesMessage()
        {
            if (SuccesfullyAddedAnyCandidateToRecruitment)
            {
                AppendLine(UserDialogResources.SuccessfullyAddedToRecruitment, RecruitmentName);
                AppendLine(UserDialogResources.AmountOfCandidates, NewApplicationsCount);
            }
            else if (ContainsExistingCandidates)
            {
                AppendLine(UserDialogResources.SuccessfullyAddedToSystem);
                AppendLine(UserDialogResources.AmountOfCandidates, NewCandidatesCount);
            }

            AppendLine(UserDialogResources.AdditionalAttachmentsForExistingCandidates, ExistingCandidatesSentAttachmentAndResumesCount);
        }

        private void AppendLine(string format, params object[] data)
        {
            _sb.AppendLine(string.Format(format, data));
        }

        /// <summary>
        /// The totals grow on every call, even for an Id already in the map, while the map keeps
        /// the first status.
        /// </summary>
        internal void CandidateSent(Candidate candidate)
        {
            AttachmentsCount += candidate.Attachments.Count;
            ResumesCount += candidate.Resumes.Count;

            if (!_candidatesExistanceMap.ContainsKey(candidate.Id))
            {
                _candidatesExistanceMap.Add(candidate.Id, false);
            }
        }

        internal void CandidateAlreadyExists(Candidate candidate)
        {
            AttachmentsCount += candidate.Attachments.Count;
            ResumesCount += candidate.Resumes.Count;

            if (!_candidatesExistanceMap.ContainsKey(candidate.Id))
            {
                _candidatesExistanceMap.Add(candidate.Id, true);
            }
        }

        internal void ResumesSent(Candidate candidate)
        {
            if (Exists(candidate))
            {
                ExistingCandidatesSentAttachmentAndResumesCount += candidate.Resumes.Count;
            }
        }

        internal void ResumesDiscarded(Candidate candidate, string errorMessage)
        {
            _discardedCandidateResumes.Add(candidate, errorMessage);
        }

        internal void AttachmentsSent(Candidate candidate)
        {
            if (Exists(candidate))
            {
                ExistingCandidatesSentAttachmentAndResumesCount += candidate.Attachments.Count;
            }
        }

        /// <summary>
        /// Indexes the map directly, so a candidate never reported through CandidateSent or
        /// CandidateAlreadyExists throws KeyNotFoundException.
        /// </summary>
        private bool Exists(Candidate candidate)
        {
            return _candidatesExistanceMap[candidate.Id];
        }

        internal void AttachmentsDiscarded(Candidate candidate, string errorMessage)
        {
            _discardedCandidateAttachments.Add(string.Format(UserDialogResources.FailedToAddCandidatesAdditionalAttachments, candidate, errorMessage));
        }

        /// <summary>
        /// Each report overwrites RecruitmentName, so the summary names the last recruitment
        /// reported.
        /// </summary>
        internal void ApplicationSent(Candidate candidate, Recruitment recruitment)
        {
            RecruitmentName = recruitment.Name;

            if (!_candidatesAlreadyInApplicationMap.ContainsKey(candidate.Id))
            {
                _candidatesAlreadyInApplicationMap.Add(candidate.Id, false);
            }
        }

        internal void ApplicationDiscarded(Candidate candidate, Recruitment recruitment, string errorMessage)
        {
            RecruitmentName = recruitment.Name;

            if (!_candidatesAlreadyInApplicationMap.ContainsKey(candidate.Id))
            {
                // Only the first report for an Id records an error, so a candidate already marked
                // as sent keeps false and its later failure is not listed.
                _applicationErrors.Add(string.Format(UserDialogResources.FailedToAddCandidateToRecruitment, candidate, recruitment, errorMessage));
                _candidatesAlreadyInApplicationMap.Add(candidate.Id, true);
            }
        }

        /// <summary>
        /// Asks only when some candidate already existed. Several candidates get the resume wording
        /// if any resume was reported, and the attachment wording otherwise. A single candidate
        /// gets the resume wording, or the attachment wording if only attachments exist, or no
        /// question and a false answer. With no existing candidate nothing is asked and the
        /// previous answer, initially false, is returned.
        /// </summary>
        internal bool WantsToSendResumesAsAttachmentsWhileInSystem()
        {
            string question = string.Empty;
            if (ContainsExistingCandidates)
            {
                if (CandidatesCount > 1)
                {
                    if (ResumesCount > 0)
                    {
                        question = string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForMultipleCandidates, ExistingCandidatesCount, CandidatesCount, UserDialogResources.System);
                    }
                    else
                    {
                        question = string.Format(UserDialogResources.WantsToSendAttachmentsQuestionForMultipleCandidates, ExistingCandidatesCount, CandidatesCount, UserDialogResources.System);
                    }
                }
                else
                {
                    if (ResumesCount > 0)
                    {
                        question = string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForSingleCandidate, UserDialogResources.System);
                    }
                    else if (AttachmentsCount > 0)
                    {
                        question = string.Format(UserDialogResources.WantsToSendAttachmentsQuestionForSingleCandidate, UserDialogResources.System);
                    }
                }

                // The && skips the dialog when no question was built, storing false.
                WantedToSendResumesAsAttachments = !string.IsNullOrEmpty(question) && _view.ShowQuestion(question);
            }

            return WantedToSendResumesAsAttachments;
        }

        /// <summary>
        /// Same scheme keyed on discarded applications, counting them in place of existing
        /// candidates; the attachment questions name the recruitment by appending RecruitmentName
        /// to a literal prefix.
        /// </summary>
        internal bool WantsToSendResumesAsAttachmentsWhileInRecruitment()
        {
            string question = string.Empty;
            if (ContainsCandidatesAlreadyWithApplications)
            {
                if (CandidatesCount > 1)
                {
                    if (ResumesCount > 0)
                    {
                        question = string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForMultipleCandidates, AlreadyInApplicationCount, CandidatesCount, UserDialogResources.Recruitment);
                    }
                    else
                    {
                        question = string.Format(UserDialogResources.WantsToSendAttachmentsQuestionForMultipleCandidates, AlreadyInApplicationCount, CandidatesCount, @"w rekrutacji " + RecruitmentName);
                    }
                }
                else
                {
                    if (ResumesCount > 0)
                    {
                        question = string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForSingleCandidate, UserDialogResources.Recruitment);
                    }
                    else if (AttachmentsCount > 0)
                    {
                        question = string.Format(UserDialogResources.WantsToSendAttachmentsQuestionForSingleCandidate, @"w rekrutacji " + RecruitmentName);
                    }
                }

                WantedToSendResumesAsAttachments = !string.IsNullOrEmpty(question) && _view.ShowQuestion(question);
            }

            return WantedToSendResumesAsAttachments;
        }

        /// <summary>
        /// Runs only for existing candidates when no application was discarded; unlike the other
        /// two methods, a single candidate with attachments but no resume is not asked, and the
        /// answer becomes false.
        /// </summary>
        internal bool WantsToSendResumesAsAttachmentsWhileInSystemButNotInRecruitment()
        {
            string question = string.Empty;
            if (ContainsExistingCandidates && !ContainsCandidatesAlreadyWithApplications)
            {
                if (CandidatesCount > 1)
                {
                    if (ResumesCount > 0)
                    {
                        question = string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForMultipleCandidates, ExistingCandidatesCount, CandidatesCount, UserDialogResources.System);
                    }
                    else
                    {
                        question = string.Format(UserDialogResources.WantsToSendAttachmentsQuestionForMultipleCandidates, ExistingCandidatesCount, CandidatesCount, UserDialogResources.System);
                    }
                }
                else
                {
                    if (ResumesCount > 0)
                    {
                        question = string.Format(UserDialogResources.WantsToSendResumesAsAttachmentsQuestionForSingleCandidate, UserDialogResources.System);
                    }
                }

                WantedToSendResumesAsAttachments = !string.IsNullOrEmpty(question) && _view.ShowQuestion(question);
            }

            return WantedToSendResumesAsAttachments;
        }
    }
}
