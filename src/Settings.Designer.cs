namespace TelreTia
{
    partial class Settings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Settings));
            this.tbMain = new System.Windows.Forms.TabControl();
            this.tabApplication = new System.Windows.Forms.TabPage();
            this.tabCompany = new System.Windows.Forms.TabPage();
            this.tabDepartment = new System.Windows.Forms.TabPage();
            this.tabUser = new System.Windows.Forms.TabPage();
            this.tabMachine = new System.Windows.Forms.TabPage();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tbMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbMain
            // 
            this.tbMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMain.Controls.Add(this.tabApplication);
            this.tbMain.Controls.Add(this.tabCompany);
            this.tbMain.Controls.Add(this.tabDepartment);
            this.tbMain.Controls.Add(this.tabUser);
            this.tbMain.Controls.Add(this.tabMachine);
            this.tbMain.Location = new System.Drawing.Point(0, 0);
            this.tbMain.Margin = new System.Windows.Forms.Padding(0);
            this.tbMain.Name = "tbMain";
            this.tbMain.Padding = new System.Drawing.Point(0, 0);
            this.tbMain.SelectedIndex = 0;
            this.tbMain.Size = new System.Drawing.Size(339, 206);
            this.tbMain.TabIndex = 0;
            this.tbMain.SelectedIndexChanged += new System.EventHandler(this.tbMain_SelectedIndexChanged);
            this.tbMain.MouseEnter += new System.EventHandler(this.pg_MouseEnter);
            // 
            // tabApplication
            // 
            this.tabApplication.Location = new System.Drawing.Point(4, 22);
            this.tabApplication.Margin = new System.Windows.Forms.Padding(0);
            this.tabApplication.Name = "tabApplication";
            this.tabApplication.Size = new System.Drawing.Size(331, 180);
            this.tabApplication.TabIndex = 0;
            this.tabApplication.Tag = "database";
            this.tabApplication.Text = "Application";
            this.tabApplication.UseVisualStyleBackColor = true;
            // 
            // tabCompany
            // 
            this.tabCompany.Location = new System.Drawing.Point(4, 22);
            this.tabCompany.Margin = new System.Windows.Forms.Padding(0);
            this.tabCompany.Name = "tabCompany";
            this.tabCompany.Size = new System.Drawing.Size(331, 180);
            this.tabCompany.TabIndex = 2;
            this.tabCompany.Text = "Company";
            this.tabCompany.UseVisualStyleBackColor = true;
            // 
            // tabDepartment
            // 
            this.tabDepartment.Location = new System.Drawing.Point(4, 22);
            this.tabDepartment.Margin = new System.Windows.Forms.Padding(0);
            this.tabDepartment.Name = "tabDepartment";
            this.tabDepartment.Size = new System.Drawing.Size(331, 180);
            this.tabDepartment.TabIndex = 3;
            this.tabDepartment.Text = "Department";
            this.tabDepartment.UseVisualStyleBackColor = true;
            // 
            // tabUser
            // 
            this.tabUser.Location = new System.Drawing.Point(4, 22);
            this.tabUser.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.tabUser.Name = "tabUser";
            this.tabUser.Size = new System.Drawing.Size(331, 180);
            this.tabUser.TabIndex = 1;
            this.tabUser.Tag = "User";
            this.tabUser.Text = "User";
            this.tabUser.UseVisualStyleBackColor = true;
            // 
            // tabMachine
            // 
            this.tabMachine.Location = new System.Drawing.Point(4, 22);
            this.tabMachine.Name = "tabMachine";
            this.tabMachine.Padding = new System.Windows.Forms.Padding(3);
            this.tabMachine.Size = new System.Drawing.Size(331, 180);
            this.tabMachine.TabIndex = 4;
            this.tabMachine.Text = "Machine";
            this.tabMachine.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReset.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnReset.Location = new System.Drawing.Point(171, 215);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(75, 23);
            this.btnReset.TabIndex = 5;
            this.btnReset.Text = "Discard";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSave.Location = new System.Drawing.Point(252, 215);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 247);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tbMain);
            this.DoubleBuffered = true;
            this.HelpButton = true;
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.ShowHint = TelreTia.Common.UIControls.DockState.Float;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TabText = "Settings";
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.Settings_Load);
            this.VisibleChanged += new System.EventHandler(this.Settings_VisibleChanged);
            this.tbMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tbMain;
        private System.Windows.Forms.TabPage tabApplication;
        private System.Windows.Forms.TabPage tabUser;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TabPage tabCompany;
        private System.Windows.Forms.TabPage tabDepartment;
        private System.Windows.Forms.TabPage tabMachine;
    }
}
