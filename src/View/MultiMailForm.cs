using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EvlaLio.Model;
using EvlaLio.Sender;
using EvlaLio.ViewModel;

namespace EvlaLio.View
{
    /// <summary>
    /// Sends the senders of several mails as candidates: one row a candidate with its names and
    /// mail editable, the options for candidates already known, and the recruitment.
    /// </summary>
    internal partial class MultiMailForm : NorreTecForm, IView<MultiMailViewModel>
    {
        private readonly List<TextBox> _candidateTextBoxes = new List<TextBox>();
        private MultiMailViewModel _viewModel;

        public MultiMailForm()
        {
            // recruitmentControl is AutoSize: under Mono it scales its children but not its own
            // size, which would clip its group box.
            InitializeComponent();
        }

        /// <summary>
        /// The sender binds before it adds the candidates, so their rows are built when the form
        /// loads.
        /// </summary>
        public void Bind(MultiMailViewModel viewModel)
        {
            _viewModel = viewModel;
            multiMailOptionsViewModelBindingSource.DataSource = viewModel.Options;
            recruitmentControl.Bind(viewModel.RecruitmentViewModel);
            _viewModel.StateChanged += _viewModel_StateChanged;
        }

        public void ShowProgress(string message)
        {
            labelProgress.Text = message;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (var candidate in _viewModel.Candidates)
            {
                AddCandidateRow(candidate);
            }
        }

        private void AddCandidateRow(Candidate candidate)
        {
            var row = tableLayoutPanelCandidates.RowCount++;
            // The files column is what the other three leave, less room for a scroll bar.
            var filesWidth = tableLayoutPanelCandidates.Width - SystemInformation.VerticalScrollBarWidth
                - (int)tableLayoutPanelCandidates.ColumnStyles.Cast<ColumnStyle>().Take(3).Sum(x => x.Width);
            tableLayoutPanelCandidates.Controls.Add(CreateCell(candidate, "FirstName", 0), 0, row);
            tableLayoutPanelCandidates.Controls.Add(CreateCell(candidate, "LastName", 1), 1, row);
            tableLayoutPanelCandidates.Controls.Add(CreateCell(candidate, "Mail", 2), 2, row);
            tableLayoutPanelCandidates.Controls.Add(new Label
            {
                AutoSize = true,
                MaximumSize = new Size(filesWidth, 0),
                Text = string.Join(", ", candidate.Resumes.Concat(candidate.Attachments).Select(x => x.FileName))
            }, 3, row);
        }

        /// <summary>
        /// The text box sits in a panel filling its column, with room for the error icon on its
        /// right: under Mono the ErrorProvider adds its icon to the text box's parent, and a
        /// TableLayoutPanel would lay it out in a cell of its own.
        /// </summary>
        private Panel CreateCell(Candidate candidate, string property, int column)
        {
            var width = (int)tableLayoutPanelCandidates.ColumnStyles[column].Width;
            var textBox = new TextBox { Name = "textBox" + property, Location = new Point(3, 3), Width = width - 26, Tag = candidate };
            textBox.DataBindings.Add(new Binding("Text", candidate, property, true, DataSourceUpdateMode.OnPropertyChanged));
            errorProvider.SetError(textBox, candidate[property]);
            _candidateTextBoxes.Add(textBox);
            var cell = new Panel { Size = new Size(width, textBox.Height + 6), Margin = new Padding(0) };
            cell.Controls.Add(textBox);
            return cell;
        }

        private void _viewModel_StateChanged(object sender, StateChangedEventArgs e)
        {
            buttonSend.Enabled = e.IsValid;
            foreach (var textBox in _candidateTextBoxes)
            {
                errorProvider.SetError(textBox, ((Candidate)textBox.Tag)[textBox.DataBindings[0].BindingMemberInfo.BindingField]);
            }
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
