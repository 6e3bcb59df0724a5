namespace EvlaLio.View
{
    partial class MultiMailForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.recruitmentControl = new EvlaLio.View.RecruitmentControlAsync();
            this.tableLayoutPanelCandidates = new System.Windows.Forms.TableLayoutPanel();
            this.labelFirstName = new System.Windows.Forms.Label();
            this.labelLastName = new System.Windows.Forms.Label();
            this.labelMail = new System.Windows.Forms.Label();
            this.labelFiles = new System.Windows.Forms.Label();
            this.checkBoxInSystem = new System.Windows.Forms.CheckBox();
            this.checkBoxInSystemButNotInRecruitment = new System.Windows.Forms.CheckBox();
            this.checkBoxInRecruitment = new System.Windows.Forms.CheckBox();
            this.checkBoxHaveResume = new System.Windows.Forms.CheckBox();
            this.multiMailOptionsViewModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelProgress = new System.Windows.Forms.Label();
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanelCandidates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multiMailOptionsViewModelBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // recruitmentControl
            // 
            this.recruitmentControl.AutoSize = true;
            this.recruitmentControl.Location = new System.Drawing.Point(10, 5);
            this.recruitmentControl.Margin = new System.Windows.Forms.Padding(0);
            this.recruitmentControl.Name = "recruitmentControl";
            this.recruitmentControl.Size = new System.Drawing.Size(298, 107);
            this.recruitmentControl.TabIndex = 0;
            // 
            // tableLayoutPanelCandidates
            // 
            this.tableLayoutPanelCandidates.AutoScroll = true;
            this.tableLayoutPanelCandidates.ColumnCount = 4;
            this.tableLayoutPanelCandidates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayoutPanelCandidates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tableLayoutPanelCandidates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 225F));
            this.tableLayoutPanelCandidates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCandidates.Controls.Add(this.labelFirstName, 0, 0);
            this.tableLayoutPanelCandidates.Controls.Add(this.labelLastName, 1, 0);
            this.tableLayoutPanelCandidates.Controls.Add(this.labelMail, 2, 0);
            this.tableLayoutPanelCandidates.Controls.Add(this.labelFiles, 3, 0);
            this.tableLayoutPanelCandidates.Location = new System.Drawing.Point(10, 120);
            this.tableLayoutPanelCandidates.Name = "tableLayoutPanelCandidates";
            this.tableLayoutPanelCandidates.RowCount = 1;
            this.tableLayoutPanelCandidates.Size = new System.Drawing.Size(680, 145);
            this.tableLayoutPanelCandidates.TabIndex = 1;
            // 
            // labelFirstName
            // 
            this.labelFirstName.AutoSize = true;
            this.labelFirstName.Name = "labelFirstName";
            this.labelFirstName.Text = "Imię";
            // 
            // labelLastName
            // 
            this.labelLastName.AutoSize = true;
            this.labelLastName.Name = "labelLastName";
            this.labelLastName.Text = "Nazwisko";
            // 
            // labelMail
            // 
            this.labelMail.AutoSize = true;
            this.labelMail.Name = "labelMail";
            this.labelMail.Text = "E-mail";
            // 
            // labelFiles
            // 
            this.labelFiles.AutoSize = true;
            this.labelFiles.Name = "labelFiles";
            this.labelFiles.Text = "Pliki";
            // 
            // checkBoxInSystem
            // 
            this.checkBoxInSystem.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.multiMailOptionsViewModelBindingSource, "SendAllAsAttachmentsWhileInSystem", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxInSystem.Location = new System.Drawing.Point(10, 275);
            this.checkBoxInSystem.Name = "checkBoxInSystem";
            this.checkBoxInSystem.Size = new System.Drawing.Size(680, 17);
            this.checkBoxInSystem.TabIndex = 2;
            this.checkBoxInSystem.Text = "Bez rekrutacji: kandydatom już obecnym w systemie wyślij CV jako załączniki (inaczej zostaną pominięci)";
            // 
            // checkBoxInSystemButNotInRecruitment
            // 
            this.checkBoxInSystemButNotInRecruitment.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.multiMailOptionsViewModelBindingSource, "SendAllAsAttachmentsWhileInSystemButNotInRecruitment", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxInSystemButNotInRecruitment.Location = new System.Drawing.Point(10, 298);
            this.checkBoxInSystemButNotInRecruitment.Name = "checkBoxInSystemButNotInRecruitment";
            this.checkBoxInSystemButNotInRecruitment.Size = new System.Drawing.Size(680, 17);
            this.checkBoxInSystemButNotInRecruitment.TabIndex = 3;
            this.checkBoxInSystemButNotInRecruitment.Text = "Kandydatom obecnym w systemie, ale nie w rekrutacji, wyślij CV jako załączniki (inaczej zostaną pominięci)";
            // 
            // checkBoxInRecruitment
            // 
            this.checkBoxInRecruitment.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.multiMailOptionsViewModelBindingSource, "SendAllAsAttachmentsWhileInRecruitment", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxInRecruitment.Location = new System.Drawing.Point(10, 321);
            this.checkBoxInRecruitment.Name = "checkBoxInRecruitment";
            this.checkBoxInRecruitment.Size = new System.Drawing.Size(680, 17);
            this.checkBoxInRecruitment.TabIndex = 4;
            this.checkBoxInRecruitment.Text = "Kandydatom już obecnym w rekrutacji wyślij CV jako załączniki (inaczej zostaną pominięci)";
            // 
            // checkBoxHaveResume
            // 
            this.checkBoxHaveResume.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.multiMailOptionsViewModelBindingSource, "SendAllAsAttachmentsWhileHaveResume", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxHaveResume.Location = new System.Drawing.Point(10, 344);
            this.checkBoxHaveResume.Name = "checkBoxHaveResume";
            this.checkBoxHaveResume.Size = new System.Drawing.Size(680, 17);
            this.checkBoxHaveResume.TabIndex = 5;
            this.checkBoxHaveResume.Text = "CV odrzucone przez norreTec wyślij jako załączniki";
            // 
            // multiMailOptionsViewModelBindingSource
            // 
            this.multiMailOptionsViewModelBindingSource.DataSource = typeof(EvlaLio.ViewModel.MultiMailOptionsViewModel);
            // 
            // labelProgress
            // 
            this.labelProgress.Location = new System.Drawing.Point(10, 370);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(680, 30);
            this.labelProgress.TabIndex = 6;
            // 
            // buttonSend
            // 
            this.buttonSend.Enabled = false;
            this.buttonSend.Location = new System.Drawing.Point(534, 405);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 23);
            this.buttonSend.TabIndex = 7;
            this.buttonSend.Text = "Wyślij";
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(615, 405);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Anuluj";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // MultiMailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 440);
            this.Controls.Add(this.recruitmentControl);
            this.Controls.Add(this.tableLayoutPanelCandidates);
            this.Controls.Add(this.checkBoxInSystem);
            this.Controls.Add(this.checkBoxInSystemButNotInRecruitment);
            this.Controls.Add(this.checkBoxInRecruitment);
            this.Controls.Add(this.checkBoxHaveResume);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MultiMailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "norreTec - wyślij kandydatów";
            this.tableLayoutPanelCandidates.ResumeLayout(false);
            this.tableLayoutPanelCandidates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.multiMailOptionsViewModelBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private EvlaLio.View.RecruitmentControlAsync recruitmentControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCandidates;
        private System.Windows.Forms.Label labelFirstName;
        private System.Windows.Forms.Label labelLastName;
        private System.Windows.Forms.Label labelMail;
        private System.Windows.Forms.Label labelFiles;
        private System.Windows.Forms.CheckBox checkBoxInSystem;
        private System.Windows.Forms.CheckBox checkBoxInSystemButNotInRecruitment;
        private System.Windows.Forms.CheckBox checkBoxInRecruitment;
        private System.Windows.Forms.CheckBox checkBoxHaveResume;
        private System.Windows.Forms.BindingSource multiMailOptionsViewModelBindingSource;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
