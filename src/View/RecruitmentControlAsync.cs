/*
 * A user control that lets the user pick a company and a recruitment through two combo boxes bound
 * to a RecruitmentControlViewModel. Bind must be called before use: it hands the model to the
 * binding sources and subscribes to StateChanged, and the key handler reads _model unguarded.
 * Committed selections are written to the model at once and read back, and each StateChanged marks
 * both combos with either an error or a confirmation icon.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvlaLio.Model;
using EvlaLio.ViewModel;

namespace EvlaLio.View
{
    internal partial class RecruitmentControlAsync : UserControl
    {
        private RecruitmentControlViewModel _model;
        public RecruitmentControlAsync()
        {
            InitializeComponent();
        }

        

        /// <summary>
        /// Keeps the model for the event handlers and points the three binding sources at it: the
        /// view model itself for the selected items, and its company and recruitment collections
        /// for the combo lists.
        /// </summary>
        public void Bind(RecruitmentControlViewModel model)
        {
            _model = model;

            recruitmentControlViewModelBindingSource.DataSource = model;

            companyBindingSource.DataSource = model.AvailibleCompanies;

            recruitmentBindingSource.DataSource = model.AvailibleRecruitments;

            _model.StateChanged += _model_StateChanged;
        }

        private void _model_StateChanged(object sender, StateChangedEventArgs e)
        {
            // The model may change the company by itself (RemoveCompanyById): show its choice.
            comboBoxCompanies.DataBindings["SelectedItem"].ReadValue();

            // Each combo gets one icon: the other provider is cleared first, so a missing choice
            // never shows the confirmation icon next to the error.
            if (_model.SelectedCompany == null)
            {
                confirmationProvider.SetError(comboBoxCompanies, string.Empty);
                errorProvider.SetError(comboBoxCompanies, Strings.SelectCompany);
            }
            else
            {
                errorProvider.SetError(comboBoxCompanies,String.Empty);
                confirmationProvider.SetError(comboBoxCompanies,Strings.DataCorrect);
                
            }

            if (_model.SelectedRecruitment == null)
            {
                confirmationProvider.SetError(comboBoxRecruitment, string.Empty);
                errorProvider.SetError(comboBoxRecruitment, Strings.SelectRecruitment);
            }
            else
            {
                errorProvider.SetError(comboBoxRecruitment, String.Empty);
                confirmationProvider.SetError(comboBoxRecruitment, Strings.DataCorrect);
            }
        }

        private void comboBoxCompanies_SelectionChangeCommitted(object sender, EventArgs e)
        {
            RefreshBindings(comboBoxCompanies);
        }

       

        private void comboBoxRecruitment_SelectionChangeCommitted(object sender, EventArgs e)
        {
            RefreshBindings(comboBoxRecruitment);
        }

        /// <summary>
        /// WriteValue pushes the committed choice into the model straight away; ReadValue then
        /// shows the value the model holds afterward.
        /// </summary>
        private void RefreshBindings(ComboBox cb)
        {
            foreach (Binding binding in cb.DataBindings.Cast<Binding>().Where(x => x.PropertyName == "SelectedItem" && x.DataSourceUpdateMode == DataSourceUpdateMode.OnPropertyChanged))
            {
                binding.WriteValue();
                binding.ReadValue();
            }
        }

        private void comboBoxRecruitment_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter reloads recruitments filtered by the typed text, as long as a company is
            // chosen. The text is read first because ResetRecruitments may clear the list and the
            // combo text with it.
            if (e.KeyChar == (int)Keys.Enter && _model.SelectedCompany != null)
            {
                string text = comboBoxRecruitment.Text;
                _model.ResetRecruitments();
                _model.LoadRecruitments(text);
            }
        }
    }
}
