/*
 * Shows one mail's sender as an editable candidate and sends it. Bind has to be called before
 * anything else, since every other method reads _viewModel. Bind hands the candidate to data
 * binding and the recruitment control its view model, then subscribes to StateChanged. From then
 * on, each state change enables or disables Send and redraws the field errors. Removing a file
 * changes the candidate's lists and then reloads both list boxes from them. Send sets
 * SendingArgs.BeginSending before calling RaiseSending.
 */
using System;
using System.Windows.Forms;
using EvlaLio.Model;
using EvlaLio.Sender;
using EvlaLio.ViewModel;

namespace EvlaLio.View
{
    /// <summary>
    /// Sends one mail's sender as a candidate: names and mail can be corrected, files removed and
    /// a recruitment chosen. Send stays disabled until the candidate and the choice are valid.
    /// </summary>
    internal partial class SingleMailForm : NorreTecForm, IView<SingleMailViewModel>
    {
        private SingleMailViewModel _viewModel;

        public SingleMailForm()
        {
            InitializeComponent();
        }

        public void Bind(SingleMailViewModel viewModel)
        {
            _viewModel = viewModel;
            candidateBindingSource.DataSource = viewModel.Candidate;
            recruitmentControl.Bind(viewModel.RecruitmentViewModel);
            _viewModel.StateChanged += _viewModel_StateChanged;
            // Both the lists and the error markers are filled here because nothing shows them
            // until the view model's first StateChanged, which may come only after the first edit.
            RefreshFiles();
            ShowCandidateErrors();
        }

        public void ShowProgress(string message)
        {
            labelProgress.Text = message;
        }

        private void _viewModel_StateChanged(object sender, StateChangedEventArgs e)
        {
            // The Send button takes the combined validity exactly as the view model reports it,
            // and the click handler does not check it again.
            buttonSend.Enabled = e.IsValid;
            ShowCandidateErrors();
        }

        private void ShowCandidateErrors()
        {
            // The candidate's indexer gives the error text for a property name, and SetError with
            // an empty or null text clears that field's marker.
            errorProvider.SetError(textBoxFirstName, _viewModel.Candidate["FirstName"]);
            errorProvider.SetError(textBoxLastName, _viewModel.Candidate["LastName"]);
            errorProvider.SetError(textBoxMail, _viewModel.Candidate["Mail"]);
        }

        private void RefreshFiles()
        {
            // The list boxes hold the items themselves rather than a binding, so they are cleared
            // and rebuilt from the candidate after every change to keep them from showing stale or
            // duplicated files.
            listBoxResumes.Items.Clear();
            foreach (var resume in _viewModel.Candidate.Resumes)
            {
                listBoxResumes.Items.Add(resume);
            }

            listBoxAttachments.Items.Clear();
            foreach (var attachment in _viewModel.Candidate.Attachments)
            {
                listBoxAttachments.Items.Add(attachment);
            }
        }

        private void RemoveSelectedFile(ListBox listBox)
        {
            // With nothing selected, or with an item that is not an Attachment, the cast gives
            // null and the click changes nothing.
            var file = listBox.SelectedItem as Attachment;
            if (file != null)
            {
                _viewModel.Candidate.RemoveAttachmentOrResume(file);
                RefreshFiles();
            }
        }

        private void buttonRemoveResume_Click(object sender, EventArgs e)
        {
            RemoveSelectedFile(listBoxResumes);
        }

        private void buttonRemoveAttachment_Click(object sender, EventArgs e)
        {
            RemoveSelectedFile(listBoxAttachments);
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            SendingArgs.BeginSending = true;
            RaiseSending();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
