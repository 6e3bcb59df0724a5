namespace EvlaLio.View
{
    partial class SingleMailForm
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
            this.groupBoxCandidate = new System.Windows.Forms.GroupBox();
            this.labelFirstName = new System.Windows.Forms.Label();
            this.textBoxFirstName = new System.Windows.Forms.TextBox();
            this.candidateBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelLastName = new System.Windows.Forms.Label();
            this.textBoxLastName = new System.Windows.Forms.TextBox();
            this.labelMail = new System.Windows.Forms.Label();
            this.textBoxMail = new System.Windows.Forms.TextBox();
            this.labelResumes = new System.Windows.Forms.Label();
            this.listBoxResumes = new System.Windows.Forms.ListBox();
            this.buttonRemoveResume = new System.Windows.Forms.Button();
            this.labelAttachments = new System.Windows.Forms.Label();
            this.listBoxAttachments = new System.Windows.Forms.ListBox();
            this.buttonRemoveAttachment = new System.Windows.Forms.Button();
            this.labelProgress = new System.Windows.Forms.Label();
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBoxCandidate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.candidateBindingSource)).BeginInit();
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
            // groupBoxCandidate
            // 
            this.groupBoxCandidate.Controls.Add(this.labelFirstName);
            this.groupBoxCandidate.Controls.Add(this.textBoxFirstName);
            this.groupBoxCandidate.Controls.Add(this.labelLastName);
            this.groupBoxCandidate.Controls.Add(this.textBoxLastName);
            this.groupBoxCandidate.Controls.Add(this.labelMail);
            this.groupBoxCandidate.Controls.Add(this.textBoxMail);
            this.groupBoxCandidate.Location = new System.Drawing.Point(10, 115);
            this.groupBoxCandidate.Name = "groupBoxCandidate";
            this.groupBoxCandidate.Size = new System.Drawing.Size(298, 100);
            this.groupBoxCandidate.TabIndex = 1;
            this.groupBoxCandidate.TabStop = false;
            this.groupBoxCandidate.Text = "Kandydat";
            // 
            // labelFirstName
            // 
            this.labelFirstName.AutoSize = true;
            this.labelFirstName.Location = new System.Drawing.Point(13, 22);
            this.labelFirstName.Name = "labelFirstName";
            this.labelFirstName.Size = new System.Drawing.Size(26, 13);
            this.labelFirstName.TabIndex = 0;
            this.labelFirstName.Text = "Imię";
            // 
            // textBoxFirstName
            // 
            this.textBoxFirstName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.candidateBindingSource, "FirstName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxFirstName.Location = new System.Drawing.Point(79, 19);
            this.textBoxFirstName.Name = "textBoxFirstName";
            this.textBoxFirstName.Size = new System.Drawing.Size(180, 20);
            this.textBoxFirstName.TabIndex = 1;
            // 
            // candidateBindingSource
            // 
            this.candidateBindingSource.DataSource = typeof(EvlaLio.Model.Candidate);
            // 
            // labelLastName
            // 
            this.labelLastName.AutoSize = true;
            this.labelLastName.Location = new System.Drawing.Point(13, 48);
            this.labelLastName.Name = "labelLastName";
            this.labelLastName.Size = new System.Drawing.Size(53, 13);
            this.labelLastName.TabIndex = 2;
            this.labelLastName.Text = "Nazwisko";
            // 
            // textBoxLastName
            // 
            this.textBoxLastName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.candidateBindingSource, "LastName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxLastName.Location = new System.Drawing.Point(79, 45);
            this.textBoxLastName.Name = "textBoxLastName";
            this.textBoxLastName.Size = new System.Drawing.Size(180, 20);
            this.textBoxLastName.TabIndex = 3;
            // 
            // labelMail
            // 
            this.labelMail.AutoSize = true;
            this.labelMail.Location = new System.Drawing.Point(13, 74);
            this.labelMail.Name = "labelMail";
            this.labelMail.Size = new System.Drawing.Size(36, 13);
            this.labelMail.TabIndex = 4;
            this.labelMail.Text = "E-mail";
            // 
            // textBoxMail
            // 
            this.textBoxMail.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.candidateBindingSource, "Mail", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxMail.Location = new System.Drawing.Point(79, 71);
            this.textBoxMail.Name = "textBoxMail";
            this.textBoxMail.Size = new System.Drawing.Size(180, 20);
            this.textBoxMail.TabIndex = 5;
            // 
            // labelResumes
            // 
            this.labelResumes.AutoSize = true;
            this.labelResumes.Location = new System.Drawing.Point(10, 222);
            this.labelResumes.Name = "labelResumes";
            this.labelResumes.Size = new System.Drawing.Size(21, 13);
            this.labelResumes.TabIndex = 2;
            this.labelResumes.Text = "CV";
            // 
            // listBoxResumes
            // 
            this.listBoxResumes.DisplayMember = "FileName";
            this.listBoxResumes.Location = new System.Drawing.Point(10, 238);
            this.listBoxResumes.Name = "listBoxResumes";
            this.listBoxResumes.Size = new System.Drawing.Size(220, 43);
            this.listBoxResumes.TabIndex = 3;
            // 
            // buttonRemoveResume
            // 
            this.buttonRemoveResume.Location = new System.Drawing.Point(236, 238);
            this.buttonRemoveResume.Name = "buttonRemoveResume";
            this.buttonRemoveResume.Size = new System.Drawing.Size(72, 23);
            this.buttonRemoveResume.TabIndex = 4;
            this.buttonRemoveResume.Text = "Usuń";
            this.buttonRemoveResume.Click += new System.EventHandler(this.buttonRemoveResume_Click);
            // 
            // labelAttachments
            // 
            this.labelAttachments.AutoSize = true;
            this.labelAttachments.Location = new System.Drawing.Point(10, 288);
            this.labelAttachments.Name = "labelAttachments";
            this.labelAttachments.Size = new System.Drawing.Size(58, 13);
            this.labelAttachments.TabIndex = 5;
            this.labelAttachments.Text = "Załączniki";
            // 
            // listBoxAttachments
            // 
            this.listBoxAttachments.DisplayMember = "FileName";
            this.listBoxAttachments.Location = new System.Drawing.Point(10, 304);
            this.listBoxAttachments.Name = "listBoxAttachments";
            this.listBoxAttachments.Size = new System.Drawing.Size(220, 69);
            this.listBoxAttachments.TabIndex = 6;
            // 
            // buttonRemoveAttachment
            // 
            this.buttonRemoveAttachment.Location = new System.Drawing.Point(236, 304);
            this.buttonRemoveAttachment.Name = "buttonRemoveAttachment";
            this.buttonRemoveAttachment.Size = new System.Drawing.Size(72, 23);
            this.buttonRemoveAttachment.TabIndex = 7;
            this.buttonRemoveAttachment.Text = "Usuń";
            this.buttonRemoveAttachment.Click += new System.EventHandler(this.buttonRemoveAttachment_Click);
            // 
            // labelProgress
            // 
            this.labelProgress.Location = new System.Drawing.Point(10, 382);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(298, 30);
            this.labelProgress.TabIndex = 8;
            // 
            // buttonSend
            // 
            this.buttonSend.Enabled = false;
            this.buttonSend.Location = new System.Drawing.Point(152, 420);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 23);
            this.buttonSend.TabIndex = 9;
            this.buttonSend.Text = "Wyślij";
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(233, 420);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Anuluj";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // SingleMailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 455);
            this.Controls.Add(this.recruitmentControl);
            this.Controls.Add(this.groupBoxCandidate);
            this.Controls.Add(this.labelResumes);
            this.Controls.Add(this.listBoxResumes);
            this.Controls.Add(this.buttonRemoveResume);
            this.Controls.Add(this.labelAttachments);
            this.Controls.Add(this.listBoxAttachments);
            this.Controls.Add(this.buttonRemoveAttachment);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "SingleMailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "norreTec - wyślij kandydata";
            this.groupBoxCandidate.ResumeLayout(false);
            this.groupBoxCandidate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.candidateBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private EvlaLio.View.RecruitmentControlAsync recruitmentControl;
        private System.Windows.Forms.GroupBox groupBoxCandidate;
        private System.Windows.Forms.Label labelFirstName;
        private System.Windows.Forms.TextBox textBoxFirstName;
        private System.Windows.Forms.BindingSource candidateBindingSource;
        private System.Windows.Forms.Label labelLastName;
        private System.Windows.Forms.TextBox textBoxLastName;
        private System.Windows.Forms.Label labelMail;
        private System.Windows.Forms.TextBox textBoxMail;
        private System.Windows.Forms.Label labelResumes;
        private System.Windows.Forms.ListBox listBoxResumes;
        private System.Windows.Forms.Button buttonRemoveResume;
        private System.Windows.Forms.Label labelAttachments;
        private System.Windows.Forms.ListBox listBoxAttachments;
        private System.Windows.Forms.Button buttonRemoveAttachment;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
