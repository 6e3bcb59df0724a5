namespace EvlaLio.View
{
    partial class RecruitmentControlAsync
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecruitmentControlAsync));
            this.groupBoxRecrutiment = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.comboBoxRecruitment = new System.Windows.Forms.ComboBox();
            this.recruitmentControlViewModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.recruitmentBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.comboBoxCompanies = new System.Windows.Forms.ComboBox();
            this.companyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.labelCompanies = new System.Windows.Forms.Label();
            this.labelRecruitment = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.confirmationProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxRecrutiment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recruitmentControlViewModelBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recruitmentBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxRecrutiment
            // 
            this.groupBoxRecrutiment.Controls.Add(this.pictureBox1);
            this.groupBoxRecrutiment.Controls.Add(this.comboBoxRecruitment);
            this.groupBoxRecrutiment.Controls.Add(this.comboBoxCompanies);
            this.groupBoxRecrutiment.Controls.Add(this.labelCompanies);
            this.groupBoxRecrutiment.Controls.Add(this.labelRecruitment);
            this.groupBoxRecrutiment.Location = new System.Drawing.Point(0, 0);
            this.groupBoxRecrutiment.Name = "groupBoxRecrutiment";
            this.groupBoxRecrutiment.Size = new System.Drawing.Size(295, 107);
            this.groupBoxRecrutiment.TabIndex = 4;
            this.groupBoxRecrutiment.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
            this.pictureBox1.Location = new System.Drawing.Point(269, 59);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, "W tym miejscu możesz wybrać rekrutację, do której chcesz dodać kandydata. \r\nPrzy braku wyboru rekrutacji kandydat zostanie dodany do listy Moi kandydaci.");
            // 
            // comboBoxRecruitment
            // 
            this.comboBoxRecruitment.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.recruitmentControlViewModelBindingSource, "SelectedRecruitment", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBoxRecruitment.DataSource = this.recruitmentBindingSource;
            this.comboBoxRecruitment.DisplayMember = "Name";
            this.comboBoxRecruitment.Location = new System.Drawing.Point(79, 59);
            this.comboBoxRecruitment.Name = "comboBoxRecruitment";
            this.comboBoxRecruitment.Size = new System.Drawing.Size(164, 21);
            this.comboBoxRecruitment.TabIndex = 2;
            this.comboBoxRecruitment.ValueMember = "id";
            this.comboBoxRecruitment.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRecruitment_SelectionChangeCommitted);
            this.comboBoxRecruitment.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxRecruitment_KeyPress);
            // 
            // recruitmentControlViewModelBindingSource
            // 
            this.recruitmentControlViewModelBindingSource.DataSource = typeof(EvlaLio.ViewModel.RecruitmentControlViewModel);
            // 
            // recruitmentBindingSource
            // 
            this.recruitmentBindingSource.DataSource = typeof(EvlaLio.Model.Recruitment);
            // 
            // comboBoxCompanies
            // 
            this.comboBoxCompanies.DataBindings.Add(new System.Windows.Forms.Binding("SelectedItem", this.recruitmentControlViewModelBindingSource, "SelectedCompany", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBoxCompanies.DataSource = this.companyBindingSource;
            this.comboBoxCompanies.DisplayMember = "Name";
            this.comboBoxCompanies.Location = new System.Drawing.Point(79, 32);
            this.comboBoxCompanies.Name = "comboBoxCompanies";
            this.comboBoxCompanies.Size = new System.Drawing.Size(164, 21);
            this.comboBoxCompanies.TabIndex = 1;
            this.comboBoxCompanies.ValueMember = "Id";
            this.comboBoxCompanies.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompanies_SelectionChangeCommitted);
            // 
            // companyBindingSource
            // 
            this.companyBindingSource.DataSource = typeof(EvlaLio.Model.Company);
            // 
            // labelCompanies
            // 
            this.labelCompanies.AutoSize = true;
            this.labelCompanies.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCompanies.Location = new System.Drawing.Point(39, 35);
            this.labelCompanies.Name = "labelCompanies";
            this.labelCompanies.Size = new System.Drawing.Size(32, 13);
            this.labelCompanies.TabIndex = 0;
            this.labelCompanies.Text = "Firma";
            // 
            // labelRecruitment
            // 
            this.labelRecruitment.AutoSize = true;
            this.labelRecruitment.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelRecruitment.Location = new System.Drawing.Point(13, 62);
            this.labelRecruitment.Name = "labelRecruitment";
            this.labelRecruitment.Size = new System.Drawing.Size(59, 13);
            this.labelRecruitment.TabIndex = 0;
            this.labelRecruitment.Text = "Rekrutacja";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // confirmationProvider
            // 
            this.confirmationProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.confirmationProvider.ContainerControl = this;
            this.confirmationProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("confirmationProvider.Icon")));
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // RecruitmentControlAsync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxRecrutiment);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RecruitmentControlAsync";
            this.Size = new System.Drawing.Size(298, 107);
            this.groupBoxRecrutiment.ResumeLayout(false);
            this.groupBoxRecrutiment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recruitmentControlViewModelBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recruitmentBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmationProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxRecrutiment;
        private System.Windows.Forms.ComboBox comboBoxRecruitment;
        private System.Windows.Forms.ComboBox comboBoxCompanies;
        private System.Windows.Forms.Label labelCompanies;
        private System.Windows.Forms.Label labelRecruitment;
        private System.Windows.Forms.BindingSource recruitmentControlViewModelBindingSource;
        private System.Windows.Forms.BindingSource recruitmentBindingSource;
        private System.Windows.Forms.BindingSource companyBindingSource;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ErrorProvider confirmationProvider;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
