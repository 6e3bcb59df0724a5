/*
 * Sends the single candidate taken from one e-mail message. CreateCandidate may be called once; it
 * stores the candidate and only then binds the view. Send first creates the candidate or matches
 * an existing one, noting in _candidateAlreadyExist whether it existed. It then takes one of three
 * paths. The first sends only attachments, for an existing candidate with no resumes and no
 * recruitment. The second sends an application followed by attachments and resumes, when a
 * recruitment is chosen. The third sends resumes and attachments otherwise. The User controller
 * asks whether resumes should go as attachments.
 */
using System;
using System.Collections.Generic;
using EvlaLio.Client;
using EvlaLio.Exceptions;
using EvlaLio.Model;
using EvlaLio.ViewModel;
using System.Threading;
using System.Windows.Forms;

namespace EvlaLio.Sender
{
    // <summary>
    /// Обеспечивает передачу в norreTec атрибутов Outlook e-mail-сообщения
    /// с выбранной заявкой
    /// </summary>
    internal class ConcreteApplicationSender : NorreTecApplicationSender<SingleMailViewModel>
    {
        #region Closure

        private readonly SingleMailViewModel _viewModel;
        /// <summary>
        /// Set only when creation reports an existing record that carries an id.
        /// ContainsOnlyNewAttachmentsForExistingCandidate reads it.
        /// </summary>
        private Boolean _candidateAlreadyExist;

        private Candidate Candidate
        {
            get
            {
                return _viewModel.Candidate;
            }
        }

        private Int32 SelectedCompanyId
        {
            get
            {
                return _viewModel.RecruitmentViewModel.SelectedCompany.Id;
            }
        }

        private Recruitment SelectedRecruitment
        {
            get
            {
                return _viewModel.RecruitmentViewModel.SelectedRecruitment;
            }
        }

        #endregion Closure

        #region Lifecycle

        /// <summary>
        /// Создает экземпляр, осуществляющий передачу в norreTec атрибутов Outlook e-mail-сообщения
        /// </summary>
        /// <param name="client">Упрощенный интерфейс norreTec API</param>
        /// <param name="view">Представление диалогового окна</param>
        public ConcreteApplicationSender(InorreTecAPI client, IView<SingleMailViewModel> view)
            : base(client, view)
        {
            // The view is not bound here. CreateCandidate binds it once a candidate exists.
            _viewModel = new SingleMailViewModel(client);
        }

        /// <summary>
        /// An unauthorized error removes its company and reselects the first remaining one. Other
        /// exceptions are not shown by this override.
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
        /// Создает кандидата
        /// </summary>
        /// <param name="email">Электронный адрес кандидата</param>
        /// <param name="name">Имя для представления кандидата в norreTec</param>
        /// <param name="attachments">Нативные вложенные файлы, упакованные в Outlook-сообщение</param>
        public override void CreateCandidate(string email, string name, IDictionary<string, byte[]> attachments)
        {
            // A second call throws, so the view is bound at most once per sender.
            if (Candidate == null)
            {
                _viewModel.Candidate = new Candidate(email, name, attachments);
                View.Bind(_viewModel);
            }
            else
            {
                throw new Exception("Candidate already created");
            }
        }

        protected override SingleMailViewModel GetViewModel()
        {
            return _viewModel;
        }

        #endregion

        #region Private members

        protected override void Send()
        {
            // A creation error other than "already exists" propagates out of Send, and the base
            // TrySend shows it.
            EnsureCandidateExists();

            // Example: an existing candidate with 0 resumes, 2 attachments and no recruitment.
            // Only the attachments can be sent, and only if the user agrees; otherwise Send ends
            // with nothing more sent.
            if (ContainsOnlyNewAttachmentsForExistingCandidate())
            {
                if (User.WantsToSendResumesAsAttachmentsWhileInSystem())
                {
                    TrySendAttachments();
                }

                return;
            }

            if (UserSelectedRecruitment())
            {
                // The application comes before the files. If it fails, the failure is recorded and
                // the files are still sent.
                TrySendApplication();

                // Either answer moves every resume into attachments. TrySendResumes still runs
                // afterwards.
                if (User.WantsToSendResumesAsAttachmentsWhileInRecruitment()
                    || User.WantsToSendResumesAsAttachmentsWhileInSystemButNotInRecruitment())
                {
                    Candidate.MoveResumesToAttachments();
                }

                // Attachments go before resumes, so resumes moved above travel with the
                // attachments.
                TrySendAttachments();
                TrySendResumes();
                return;
            }

            // Without a recruitment, this path either moves the resumes into attachments or sends
            // them as resumes, never both.
            if (User.WantsToSendResumesAsAttachmentsWhileInSystem())
            {
                Candidate.MoveResumesToAttachments();
            }
            else
            {
                TrySendResumes();
            }

            TrySendAttachments();
        }

        /// <summary>
        /// Признак того, что для уже существующего кандидата без выбранной заявки
        /// передаются только вложенные файлы без резюме
        /// </summary>
        private Boolean ContainsOnlyNewAttachmentsForExistingCandidate()
        {
            // Example: existing is true, Resumes.Count is 0, Attachments.Count is 3, and
            // NoRecruitment is selected, so the result is true. A single resume or a chosen
            // recruitment makes it false.
            return _candidateAlreadyExist
                && Candidate.Resumes.Count == 0
                && Candidate.Attachments.Count > 0
                && !UserSelectedRecruitment();
        }

        private Boolean UserSelectedRecruitment()
        {
            return _viewModel.RecruitmentViewModel.UserSelectedRecruitment;
        }

        /// <summary>
        /// Unlike the batch sender, this loads no recruitments. An existing candidate reported
        /// without an id leaves _candidateAlreadyExist false.
        /// </summary>
        private void EnsureCandidateExists()
        {
            try
            {
                Client.AddCandidate(SelectedCompanyId, Candidate);
                User.CandidateSent(Candidate);
            }
            catch (NorreTecCandidateAlreadyExists ex)
            {
                if (ex.CandidateId != null)
                {
                    Candidate.Id = (Int32)ex.CandidateId;
                    User.CandidateAlreadyExists(Candidate);
                    _candidateAlreadyExist = true;
                }
            }
        }

        /// <summary>
        /// Передает в norreTec вложенные в сообщение файлы
        /// </summary>
        private void TrySendAttachments()
        {
            try
            {
                // Failures are reported through User and do not stop the rest of Send.
                Client.AddCandidateFiles(SelectedCompanyId, Candidate);
                User.AttachmentsSent(Candidate);
            }
            catch (Exception ex)
            {
                User.AttachmentsDiscarded(Candidate, ex.Message);
            }
        }

        /// <summary>
        /// Передает в norreTec резюме кандидата
        /// </summary>
        private void TrySendResumes()
        {
            try
            {
                Client.AddResumes(SelectedCompanyId, Candidate);
                User.ResumesSent(Candidate);
            }
            catch (Exception ex)
            {
                User.ResumesDiscarded(Candidate, ex.Message);
            }
        }

        /// <summary>
        /// Передает в norreTec заявку из выбранного кандидата
        /// </summary>
        private void TrySendApplication()
        {
            try
            {
                // Uses the recruitment selected at the moment of sending.
                Client.AddApplication(SelectedCompanyId, Candidate, SelectedRecruitment.Id);
                User.ApplicationSent(Candidate, SelectedRecruitment);
            }
            catch (Exception ex)
            {
                User.ApplicationDiscarded(Candidate, SelectedRecruitment, ex.Message);
            }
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
    }
}
