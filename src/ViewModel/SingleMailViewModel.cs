/*
 * Merges the candidate's own validity with the recruitment selection's validity into one
 * StateChanged event for a single-message dialog. It listens both to the candidate's
 * PropertyChanged and to the recruitment view model's StateChanged. Either one raises IsValid as
 * the two combined.
 */
using System;
using EvlaLio.Client;
using EvlaLio.Model;
using System.ComponentModel;

namespace EvlaLio.ViewModel
{
    internal class SingleMailViewModel : IRecruitmentAwareViewModel
    {
        public event EventHandler<StateChangedEventArgs> StateChanged;

        /// <summary>
        /// The last IsValid from the recruitment view model. It stays false until the first event
        /// arrives.
        /// </summary>
        private bool _recruitmentIsValid;

        private Candidate _candidate;
        public Candidate Candidate
        {
            get
            {
                return _candidate;
            }
            set
            {
                // Unhooks the previous candidate so that a replaced one no longer raises state
                // changes.
                if (_candidate != null)
                {
                    _candidate.PropertyChanged -= Candidate_PropertyChanged;
                }

                _candidate = value;

                if (_candidate != null)
                {
                    Candidate.PropertyChanged += Candidate_PropertyChanged;
                }
            }
        }

        public RecruitmentControlViewModel RecruitmentViewModel { get; private set; }

        public SingleMailViewModel(IRecruitmentDataProvider client)
        {
            RecruitmentViewModel = new RecruitmentControlViewModel(client);
            RecruitmentViewModel.StateChanged += Recruitment_StateChanged;
        }

        private void Recruitment_StateChanged(object sender, StateChangedEventArgs e)
        {
            _recruitmentIsValid = e.IsValid;
            // Reuses the candidate handler. Only IsValid is forwarded; IsSelectedRecruitment is
            // not.
            Candidate_PropertyChanged(this, new PropertyChangedEventArgs("Recruitment"));
        }

        private void Candidate_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (StateChanged != null)
            {
                StateChanged(this, new StateChangedEventArgs()
                {
                    IsValid = _candidate.IsValid() && _recruitmentIsValid
                });
            }
        }
    }
}
