using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvlaLio.Client;
using EvlaLio.Model;

namespace EvlaLio.ViewModel
{
    /// <summary>
    /// The candidates of a batch send, the recruitment they go to and the options for those the
    /// service already knows.
    /// </summary>
    internal class MultiMailViewModel : IRecruitmentAwareViewModel
    {
        public event EventHandler<StateChangedEventArgs> StateChanged;

        private readonly List<Candidate> _candidates = new List<Candidate>();
        private readonly HashSet<Candidate> _discardedCandidates = new HashSet<Candidate>();
        private readonly List<CandidateRecruitment> _candidatesRecruitments = new List<CandidateRecruitment>();
        private bool _recruitmentIsValid;

        public MultiMailViewModel(IRecruitmentDataProvider client)
        {
            Options = new MultiMailOptionsViewModel();
            RecruitmentViewModel = new RecruitmentControlViewModel(client);
            RecruitmentViewModel.StateChanged += Recruitment_StateChanged;
        }

        public RecruitmentControlViewModel RecruitmentViewModel { get; private set; }

        public MultiMailOptionsViewModel Options { get; private set; }

        /// <summary>
        /// The candidates not discarded. Each read gives a new list, so a candidate can be
        /// discarded while an earlier read is enumerated.
        /// </summary>
        public IList<Candidate> Candidates
        {
            get { return _candidates.Where(x => !_discardedCandidates.Contains(x)).ToList(); }
        }

        public void AddCandidate(Candidate candidate)
        {
            _candidates.Add(candidate);
            candidate.PropertyChanged += Candidate_PropertyChanged;
        }

        public void DiscardCandidate(Candidate candidate)
        {
            _discardedCandidates.Add(candidate);
        }

        /// <summary>
        /// Null, given when the request for them failed, adds nothing.
        /// </summary>
        public void AddCandidatesRecruitments(IEnumerable<CandidateRecruitment> recruitments)
        {
            if (recruitments != null)
            {
                _candidatesRecruitments.AddRange(recruitments);
            }
        }

        /// <summary>
        /// Whether the candidate already has an application in the selected recruitment.
        /// </summary>
        public bool IsCandidateAlreadyInRecruitment(Candidate candidate)
        {
            var recruitment = RecruitmentViewModel.SelectedRecruitment;
            return recruitment != null
                && _candidatesRecruitments.Any(x => x.CandidateId == candidate.Id && x.RecruitmentId == recruitment.Id);
        }

        private void Recruitment_StateChanged(object sender, StateChangedEventArgs e)
        {
            _recruitmentIsValid = e.IsValid;
            RaiseStateChanged();
        }

        private void Candidate_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseStateChanged();
        }

        /// <summary>
        /// Valid when every candidate is valid and the recruitment choice is.
        /// </summary>
        private void RaiseStateChanged()
        {
            if (StateChanged != null)
            {
                StateChanged(this, new StateChangedEventArgs
                {
                    IsValid = _recruitmentIsValid && _candidates.All(x => x.IsValid())
                });
            }
        }
    }
}
