/*
 * Holds the dialog's company and recruitment choices and loads them asynchronously from
 * IRecruitmentDataProvider. Run loads the companies. Selecting a company resets the recruitment
 * list to a NoRecruitment placeholder and loads a first page of up to 100 recruitments. Choosing
 * the pager entry loads the next page instead of selecting it. Each selection change raises
 * StateChanged, reporting whether both a company and a recruitment are chosen and whether the
 * recruitment is a real one. When the provider requires a login, loads go through RequiresLogin,
 * whose handler runs them only after a successful login.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using EvlaLio.Model;
using EvlaLio.Client;
using System.Linq;

namespace EvlaLio.ViewModel
{
    internal class RecruitmentControlViewModel
    {
        public class RequiresLoginEventArgs : EventArgs
        {
            /// <summary>
            /// The deferred load to run once the login succeeds.
            /// </summary>
            public Action CallbackOnSuccess { get; private set; }

            public RequiresLoginEventArgs(Action callbackOnSuccess)
            {
                CallbackOnSuccess = callbackOnSuccess;
            }
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        /// <summary>
        /// Page size, and also the step by which the offset advances.
        /// </summary>
        private const int RecruitmentLimit = 100;

        /// <summary>
        /// Offset of the next page to request. It goes back to 0 whenever the company changes.
        /// </summary>
        private int _recruitmentOffset;
        private int _totalRecruitments;
        private IRecruitmentDataProvider _client;
        private Recruitment _selectedRecruitment;
        private Company _selectedCompany;
        private BindingList<Company> _availibleCompanies;
        private BindingList<Recruitment> _availibleRecruitments;

        public RecruitmentControlViewModel(IRecruitmentDataProvider client)
        {
            _availibleCompanies = new BindingList<Company>();
            _availibleRecruitments = new BindingList<Recruitment>();

            _client = client;
        }

        public BindingList<Company> AvailibleCompanies
        {
            get { return _availibleCompanies; }
            set
            {
                _availibleCompanies = value;
                // Replacing the list selects its first company. An empty list gives null, which
                // clears the recruitments and loads none.
                SelectedCompany = _availibleCompanies.FirstOrDefault();
            }
        }

        public BindingList<Recruitment> AvailibleRecruitments
        {
            get { return _availibleRecruitments; }
            set
            {
                _availibleRecruitments = value;
            }
        }

        public Company SelectedCompany
        {
            get
            {
                return _selectedCompany;
            }
            set
            {
                // Re-selecting the same company triggers no reset or reload.
                if (value == _selectedCompany)
                {
                    return;
                }

                _selectedCompany = value;
                // The reset puts a NoRecruitment placeholder first, so "no recruitment" is always
                // an option. The previous company's recruitment is no longer chosen: nothing is
                // until the new company's recruitments load.
                ResetRecruitments();
                _selectedRecruitment = null;
                RaiseStateChanged();

                if (value != null)
                {
                    LoadRecruitments();
                }
            }
        }

        public Recruitment SelectedRecruitment
        {
            get
            {
                return _selectedRecruitment;
            }
            set
            {
                // Example: with the offset at 0, picking the pager raises it to 100, removes the
                // pager and appends the next 100 recruitments. The selection itself is not changed
                // by this step.
                if (value is RecruitmentPager)
                {
                    _recruitmentOffset += RecruitmentLimit;
                    AvailibleRecruitments.Remove(value);
                    LoadRecruitments();
                    return;
                }

                _selectedRecruitment = value;
                RaiseStateChanged();
            }
        }

        public void RaiseStateChanged()
        {
            if (StateChanged != null)
            {
                // A selected NoRecruitment placeholder still counts as valid, since it is not
                // null.
                StateChanged(this, new StateChangedEventArgs
                {
                    IsValid = _selectedRecruitment != null && _selectedCompany != null,
                    IsSelectedRecruitment = UserSelectedRecruitment
                });
            }
        }
        
        void LoadCompaniesCallback(IList<Company> obj)
        {
            foreach (Company company in obj)
            {
                AvailibleCompanies.Add(company);
            }

            // Selecting the first company starts its recruitment load. With no companies, the
            // selection becomes null.
            SelectedCompany = AvailibleCompanies.FirstOrDefault();
        }

        private void LoadRecruitments()
        {
            LoadRecruitments(string.Empty);
        }

        private void LoadRecruitmentsCallback(RecruitmentCollection obj)
        {
            // The server's total, compared below against the number of entries listed.
            _totalRecruitments = obj.TotalRowsCount;

            foreach (Recruitment recruitment in obj.Recruitments)
            {
                AvailibleRecruitments.Add(recruitment);
            }

            // After a reset the first entry is the NoRecruitment placeholder, so each page load
            // selects it again.
            SelectedRecruitment = AvailibleRecruitments.FirstOrDefault();

            // A pager entry is appended only while fewer recruitments are listed than the server
            // total; the placeholder is not one of them.
            if (AvailibleRecruitments.Count - 1 < _totalRecruitments)
            {
                // Example: with a total of 250, the first page leaves 101 entries, and 100 < 250
                // adds a pager. After the third page there are 251 entries, 250 < 250 is false,
                // and no pager is added.
                AvailibleRecruitments.Add(new RecruitmentPager());
            }
        }

        public void ResetRecruitments()
        {
            _recruitmentOffset = 0;
            AvailibleRecruitments.Clear();
            AvailibleRecruitments.Add(new NoRecruitment());
        }

        public void RemoveCompanyById(int companyId)
        {
            // SingleOrDefault throws if two companies share the id. With no match, null is removed
            // and the list stays the same.
            var company = AvailibleCompanies.SingleOrDefault(x => x.Id == companyId);
            AvailibleCompanies.Remove(company);

            SelectedCompany = AvailibleCompanies.FirstOrDefault();
        }

        public void LoadRecruitments(string prefix)
        {
            // With a login required, the request is sent only through a RequiresLogin handler's
            // callback. If there is no handler, nothing loads.
            if (_client.RequiresLogin())
            {
                TryAuthenticate
                (
                    () => _client.GetRecruitmentsAsync
                    (
                        SelectedCompany.Id, _recruitmentOffset, RecruitmentLimit, prefix, LoadRecruitmentsCallback
                    )
                );
            }
            else
            {
                _client.GetRecruitmentsAsync
                (
                    SelectedCompany.Id, _recruitmentOffset, RecruitmentLimit, prefix, LoadRecruitmentsCallback
                );
            }
        }

        public event EventHandler<RequiresLoginEventArgs> RequiresLogin;

        private void TryAuthenticate(Action action)
        {
            if (RequiresLogin != null)
            {
                RequiresLogin(this, new RecruitmentControlViewModel.RequiresLoginEventArgs(action));
            }
        }

        public bool UserSelectedRecruitment
        {
            // A null selection also counts as a selected recruitment, because null is not
            // NoRecruitment.
            get { return (SelectedRecruitment is NoRecruitment) == false; }
        }

        public void Run()
        {
            if (_client.RequiresLogin())
            {
                // Like LoadRecruitments, with no RequiresLogin handler the companies are never
                // requested.
                TryAuthenticate(() => _client.GetCompaniesAsync(LoadCompaniesCallback));
            }
            else
            {
                _client.GetCompaniesAsync(LoadCompaniesCallback);
            }
        }
    }
}
