/*
 * Sends several candidates from e-mail messages to the remote service in one batch.
 * CreateCandidate adds them to a shared MultiMailViewModel, and the constructor binds the view to
 * it. Send then runs in phases, and each phase finishes for every candidate before the next
 * begins. First each candidate is created or matched to an existing record, and its recruitments
 * are loaded. Next, candidates already in the system are either discarded or have their resumes
 * moved to attachments, chosen by the options and by whether a recruitment is selected. Last come
 * applications, resumes and attachments, in that order.
 */
using System;
using System.Linq;
using EvlaLio.Model;
using EvlaLio.ViewModel;
using System.Collections.Generic;
using EvlaLio.Client;
using System.Threading;
using EvlaLio.Exceptions;
using System.Windows.Forms;

namespace EvlaLio.Sender
{
    // <summary>
    /// Обеспечивает передачу в norreTec атрибутов Outlook e-mail-сообщения
    /// с выбранной заявкой
    /// </summary>
    internal class BatchApplicationSender : NorreTecApplicationSender<MultiMailViewModel>
    {
        #region Closure

        /// <summary>
        /// Shared with the bound view. It holds the candidate list and the company and recruitment
        /// selection that every phase of Send reads.
        /// </summary>
        private readonly MultiMailViewModel _viewModel;

        /// <summary>
        /// Read by Send to choose between discarding already known candidates and moving their
        /// resumes into attachments.
        /// </summary>
        public MultiMailOptionsViewModel CandidateOptions
        {
            get
            {
                return _viewModel.Options;
            }
        }

        #endregion Closure

        #region Lifecycle

        /// <summary>
        /// Создает экземпляр, осуществляющий передачу в norreTec атрибутов Outlook e-mail-сообщения
        /// </summary>
        /// <param name="client">Упрощенный интерфейс norreTec API</param>
        /// <param name="view">Представление диалогового окна</param>
        public BatchApplicationSender(InorreTecAPI client, IView<MultiMailViewModel> view)
            : base(client, view)
        {
            _viewModel = new MultiMailViewModel(client);
            // The view is bound at once, so it sees the candidate list while CreateCandidate fills
            // it.
            view.Bind(_viewModel);
        }

        /// <summary>
        /// Replaces the base handler. An unauthorized error removes that company from the selector,
        /// which moves the selection to the first remaining company. Any other exception is left
        /// alone here, and the base error display is not called.
        /// </summary>
        protected override void HandleThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if (e.Exception is NorreTecApiUnauthorizedException)
            {
                _viewModel.RecruitmentViewModel.RemoveCompanyById(((NorreTecApiUnauthorizedException)e.Exception).CompanyId);
            }
        }

        #endregion Lifecycle
        #region IApplicationSender members

        /// <summary>
        /// Only queues the candidate. Nothing reaches the service until Send runs.
        /// </summary>
        public override void CreateCandidate(string email, string name, IDictionary<string, byte[]> attachments)
        {
            _viewModel.AddCandidate(new Candidate(email, name, attachments));
        }

        protected override MultiMailViewModel GetViewModel()
        {
            return _viewModel;
        }

        /// <summary>
        /// Возвращает сводку по выполненным операциям
        /// </summary>
        /// <returns>Сводка по выполненным операциям</returns>
        public override string GetSummary()
        {
            return User.GetResultMessage();
        }

        #endregion

        #region Private members

        private int GetCompanyId()
        {
            return _viewModel.RecruitmentViewModel.SelectedCompany.Id;
        }

        private bool UserSelectedRecruitment()
        {
            return _viewModel.RecruitmentViewModel.UserSelectedRecruitment;
        }

        private void ForEachCandidate(Action<Candidate> process)
        {
            foreach (Candidate candidate in _viewModel.Candidates)
            {
                process(candidate);
            }
        }

        /// <summary>
        /// Keeps the candidates whose ids User.CandidatesAlreadyInSystem contains.
        /// </summary>
        private void ForEachCandidateInSystem(Action<Candidate> process)
        {
            foreach (Candidate candidate in
                _viewModel.Candidates.Where(x => User.CandidatesAlreadyInSystem.Contains(x.Id)))
            {
                process(candidate);
            }
        }

        /// <summary>
        /// Already known candidates that are not yet in the selected recruitment.
        /// IsCandidateAlreadyInRecruitment checks the recruitments that EnsureCandidateExists
        /// loaded.
        /// </summary>
        private void ForEachCandidateInSystemButNotInRecruitment(Action<Candidate> process)
        {
            foreach (Candidate candidate in 
                _viewModel.Candidates.Where(x => User.CandidatesAlreadyInSystem.Contains(x.Id))
                                     .Where(x => !_viewModel.IsCandidateAlreadyInRecruitment(x)))
            {
                process(candidate);
            }
        }

        private void ForEachCandidateInRecruitment(Action<Candidate> process)
        {
            foreach (Candidate candidate in
                _viewModel.Candidates.Where(x => _viewModel.IsCandidateAlreadyInRecruitment(x)))
            {
                process(candidate);
            }
        }

        /// <summary>
        /// Keeps the candidates whose ids User.CandidatesWithDiscardedResumes contains. Send calls
        /// this only after the resume phase.
        /// </summary>
        private void ForEachCandidateWithResume(Action<Candidate> process)
        {
            foreach (Candidate candidate in
                _viewModel.Candidates.Where(x => User.CandidatesWithDiscardedResumes.Contains(x.Id)))
            {
                process(candidate);
            }
        }

        /// <summary>
        /// The order matters. Existence must be settled first, because the later filters depend on
        /// the Ids and recruitments it sets.
        /// </summary>
        protected override void Send()
        {
            // For a candidate that already exists, this sets its Id from the server and loads its
            // recruitments. It must run before any filter below.
            ForEachCandidate(x => EnsureCandidateExists(x));

            // With a recruitment selected, known candidates are split by whether they are already
            // in that recruitment. Without one, only the in-system split applies and no
            // application is sent.
            if (UserSelectedRecruitment())
            {
                if (CandidateOptions.SendAllAsAttachmentsWhileInSystemButNotInRecruitment)
                {
                    ForEachCandidateInSystemButNotInRecruitment(x => x.MoveResumesToAttachments());
                }
                else
                {
                    ForEachCandidateInSystemButNotInRecruitment(x => _viewModel.DiscardCandidate(x));
                }

                if (CandidateOptions.SendAllAsAttachmentsWhileInRecruitment)
                {
                    ForEachCandidateInRecruitment(x => x.MoveResumesToAttachments());
                }
                else
                {
                    ForEachCandidateInRecruitment(x => _viewModel.DiscardCandidate(x));
                }

                // An application is attempted for each candidate in the list at this point.
                ForEachCandidate(x => TrySendApplication(x));
            }

            else if (CandidateOptions.SendAllAsAttachmentsWhileInSystem)
            {
                ForEachCandidateInSystem(x => x.MoveResumesToAttachments());
            }
            else
            {
                ForEachCandidateInSystem(x => _viewModel.DiscardCandidate(x));
            }

            // Runs after the moves above, so the attachment phase carries any resumes that were
            // moved.
            ForEachCandidate(x => TrySendResumes(x));

            // A second chance for resumes. When this option is on, they are moved to attachments
            // before the final phase.
            if (CandidateOptions.SendAllAsAttachmentsWhileHaveResume)
            {
                ForEachCandidateWithResume(x => x.MoveResumesToAttachments());
            }

            // Last phase. It also uploads resumes moved in any earlier step.
            ForEachCandidate(x => TrySendAttachments(x));
        }

        /// <summary>
        /// Creates the candidate under the selected company. If the service reports that the
        /// candidate exists and gives an id, that id is adopted. The finally block always runs. It
        /// fetches the candidate's recruitments and adds them to the view model for the
        /// in-recruitment filter. Any other exception still propagates after finally and ends Send.
        /// </summary>
        private void EnsureCandidateExists(Candidate candidate)
        {
            try
            {
                Client.AddCandidate(_viewModel.RecruitmentViewModel.SelectedCompany.Id, candidate);
                User.CandidateSent(candidate);
            }
            catch (NorreTecCandidateAlreadyExists ex)
            {
                // If the error carries no CandidateId, it is swallowed and nothing is reported to
                // User.
                if (ex.CandidateId != null)
                {
                    candidate.Id = (Int32)ex.CandidateId;
                    User.CandidateAlreadyExists(candidate);
                }
            }
            finally
            {
                var recruitments = Client.GetCandidateRecruitments(_viewModel.RecruitmentViewModel.SelectedCompany.Id, candidate.Id);
                _viewModel.AddCandidatesRecruitments(recruitments);
            }
        }

        /// <summary>
        /// Передает в norreTec вложенные в сообщение файлы
        /// </summary>
        private void TrySendAttachments(Candidate candidate)
        {
            // A failure is recorded through User with its message instead of stopping the batch.
            // The remaining candidates still get their attachments.
            try
            {
                Client.AddCandidateFiles(GetCompanyId(), candidate);
                User.AttachmentsSent(candidate);
            }
            catch (Exception ex)
            {
                User.AttachmentsDiscarded(candidate, ex.Message);
            }
        }

        /// <summary>
        /// Передает в norreTec резюме кандидата
        /// </summary>
        private void TrySendResumes(Candidate candidate)
        {
            // As with attachments, one candidate's failure is logged and the loop continues.
            try
            {
                Client.AddResumes(GetCompanyId(), candidate);
                User.ResumesSent(candidate);
            }
            catch (Exception ex)
            {
                User.ResumesDiscarded(candidate, ex.Message);
            }
        }

        /// <summary>
        /// Передает в norreTec заявку из выбранного кандидата
        /// </summary>
        private void TrySendApplication(Candidate candidate)
        {
            // The application goes to the currently selected recruitment, and a failure is
            // recorded against it.
            try
            {
                Client.AddApplication(_viewModel.RecruitmentViewModel.SelectedCompany.Id, candidate, _viewModel.RecruitmentViewModel.SelectedRecruitment.Id);

                User.ApplicationSent(candidate, _viewModel.RecruitmentViewModel.SelectedRecruitment);
            }
            catch (Exception ex)
            {
                User.ApplicationDiscarded(candidate, _viewModel.RecruitmentViewModel.SelectedRecruitment, ex.Message);
            }
        }

        #endregion
    }
}
