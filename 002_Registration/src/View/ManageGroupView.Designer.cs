namespace Registration.View
{
    partial class ManageGroupView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageGroupView));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripRemoveGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripNewGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripGroups = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBox2 = new System.Windows.Forms.ToolStripComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.AddUser = new System.Windows.Forms.Button();
            this.AllUsers = new System.Windows.Forms.ListBox();
            this.RemoveUser = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.GrpUsers = new System.Windows.Forms.ListBox();
            this.pnlUsers = new System.Windows.Forms.Panel();
            this.pnlPermissions = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.RemovePermission = new System.Windows.Forms.Button();
            this.AddPermission = new System.Windows.Forms.Button();
            this.GrpPermissions = new System.Windows.Forms.ListBox();
            this.AllPermissions = new System.Windows.Forms.ListBox();
            this.toolStrip1.SuspendLayout();
            this.pnlUsers.SuspendLayout();
            this.pnlPermissions.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSave,
            this.toolStripRemoveGroup,
            this.toolStripNewGroup,
            this.toolStripLabel1,
            this.toolStripGroups,
            this.toolStripLabel2,
            this.toolStripComboBox2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(730, 25);
            this.toolStrip1.TabIndex = 13;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSave
            // 
            this.toolStripSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSave.Image")));
            this.toolStripSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSave.Name = "toolStripSave";
            this.toolStripSave.Size = new System.Drawing.Size(35, 22);
            this.toolStripSave.Text = "Save";
            this.toolStripSave.Click += new System.EventHandler(this.toolStripSave_Click);
            // 
            // toolStripRemoveGroup
            // 
            this.toolStripRemoveGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripRemoveGroup.Image = ((System.Drawing.Image)(resources.GetObject("toolStripRemoveGroup.Image")));
            this.toolStripRemoveGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripRemoveGroup.Name = "toolStripRemoveGroup";
            this.toolStripRemoveGroup.Size = new System.Drawing.Size(50, 22);
            this.toolStripRemoveGroup.Text = "Remove";
            this.toolStripRemoveGroup.Click += new System.EventHandler(this.toolStripRemoveGroup_Click);
            // 
            // toolStripNewGroup
            // 
            this.toolStripNewGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripNewGroup.Image = ((System.Drawing.Image)(resources.GetObject("toolStripNewGroup.Image")));
            this.toolStripNewGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNewGroup.Name = "toolStripNewGroup";
            this.toolStripNewGroup.Size = new System.Drawing.Size(32, 22);
            this.toolStripNewGroup.Text = "New";
            this.toolStripNewGroup.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(54, 22);
            this.toolStripLabel1.Text = "       View:";
            // 
            // toolStripGroups
            // 
            this.toolStripGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripGroups.Name = "toolStripGroups";
            this.toolStripGroups.Size = new System.Drawing.Size(121, 25);
            this.toolStripGroups.SelectedIndexChanged += new System.EventHandler(this.toolStripGroups_SelectedIndexChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(71, 22);
            this.toolStripLabel2.Text = "              Edit:";
            // 
            // toolStripComboBox2
            // 
            this.toolStripComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBox2.Items.AddRange(new object[] {
            "Users",
            "Permissions"});
            this.toolStripComboBox2.Name = "toolStripComboBox2";
            this.toolStripComboBox2.Size = new System.Drawing.Size(121, 25);
            this.toolStripComboBox2.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox2_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(408, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Group Members";
            // 
            // AddUser
            // 
            this.AddUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.AddUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddUser.Location = new System.Drawing.Point(300, 70);
            this.AddUser.Name = "AddUser";
            this.AddUser.Size = new System.Drawing.Size(55, 25);
            this.AddUser.TabIndex = 16;
            this.AddUser.Text = ">>";
            this.AddUser.UseVisualStyleBackColor = true;
            this.AddUser.Click += new System.EventHandler(this.AddUser_Click);
            // 
            // AllUsers
            // 
            this.AllUsers.FormattingEnabled = true;
            this.AllUsers.Location = new System.Drawing.Point(17, 22);
            this.AllUsers.Name = "AllUsers";
            this.AllUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.AllUsers.Size = new System.Drawing.Size(208, 199);
            this.AllUsers.TabIndex = 14;
            // 
            // RemoveUser
            // 
            this.RemoveUser.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.RemoveUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemoveUser.Location = new System.Drawing.Point(300, 145);
            this.RemoveUser.Name = "RemoveUser";
            this.RemoveUser.Size = new System.Drawing.Size(55, 25);
            this.RemoveUser.TabIndex = 17;
            this.RemoveUser.Text = "<<";
            this.RemoveUser.UseVisualStyleBackColor = true;
            this.RemoveUser.Click += new System.EventHandler(this.RemoveUser_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(16, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Users";
            // 
            // GrpUsers
            // 
            this.GrpUsers.FormattingEnabled = true;
            this.GrpUsers.Location = new System.Drawing.Point(408, 24);
            this.GrpUsers.Name = "GrpUsers";
            this.GrpUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.GrpUsers.Size = new System.Drawing.Size(208, 199);
            this.GrpUsers.TabIndex = 15;
            // 
            // pnlUsers
            // 
            this.pnlUsers.BackColor = System.Drawing.Color.White;
            this.pnlUsers.Controls.Add(this.GrpUsers);
            this.pnlUsers.Controls.Add(this.label3);
            this.pnlUsers.Controls.Add(this.label2);
            this.pnlUsers.Controls.Add(this.AddUser);
            this.pnlUsers.Controls.Add(this.RemoveUser);
            this.pnlUsers.Controls.Add(this.AllUsers);
            this.pnlUsers.Location = new System.Drawing.Point(30, 37);
            this.pnlUsers.Name = "pnlUsers";
            this.pnlUsers.Size = new System.Drawing.Size(656, 240);
            this.pnlUsers.TabIndex = 20;
            // 
            // pnlPermissions
            // 
            this.pnlPermissions.Controls.Add(this.label4);
            this.pnlPermissions.Controls.Add(this.label5);
            this.pnlPermissions.Controls.Add(this.RemovePermission);
            this.pnlPermissions.Controls.Add(this.AddPermission);
            this.pnlPermissions.Controls.Add(this.GrpPermissions);
            this.pnlPermissions.Controls.Add(this.AllPermissions);
            this.pnlPermissions.Location = new System.Drawing.Point(30, 35);
            this.pnlPermissions.Name = "pnlPermissions";
            this.pnlPermissions.Size = new System.Drawing.Size(656, 248);
            this.pnlPermissions.TabIndex = 21;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(408, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(111, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Group Permissions";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(16, 13);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Permissions";
            // 
            // RemovePermission
            // 
            this.RemovePermission.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.RemovePermission.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RemovePermission.Location = new System.Drawing.Point(305, 155);
            this.RemovePermission.Name = "RemovePermission";
            this.RemovePermission.Size = new System.Drawing.Size(55, 25);
            this.RemovePermission.TabIndex = 15;
            this.RemovePermission.Text = "<<";
            this.RemovePermission.UseVisualStyleBackColor = true;
            this.RemovePermission.Click += new System.EventHandler(this.RemovePermission_Click);
            // 
            // AddPermission
            // 
            this.AddPermission.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.AddPermission.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddPermission.Location = new System.Drawing.Point(305, 80);
            this.AddPermission.Name = "AddPermission";
            this.AddPermission.Size = new System.Drawing.Size(55, 25);
            this.AddPermission.TabIndex = 14;
            this.AddPermission.Text = ">>";
            this.AddPermission.UseVisualStyleBackColor = true;
            this.AddPermission.Click += new System.EventHandler(this.AddPermission_Click);
            // 
            // GrpPermissions
            // 
            this.GrpPermissions.FormattingEnabled = true;
            this.GrpPermissions.Location = new System.Drawing.Point(408, 29);
            this.GrpPermissions.Name = "GrpPermissions";
            this.GrpPermissions.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.GrpPermissions.Size = new System.Drawing.Size(208, 199);
            this.GrpPermissions.TabIndex = 13;
            // 
            // AllPermissions
            // 
            this.AllPermissions.FormattingEnabled = true;
            this.AllPermissions.Location = new System.Drawing.Point(16, 29);
            this.AllPermissions.Name = "AllPermissions";
            this.AllPermissions.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.AllPermissions.Size = new System.Drawing.Size(208, 199);
            this.AllPermissions.TabIndex = 12;
            // 
            // ManageGroupView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pnlUsers);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.pnlPermissions);
            this.Name = "ManageGroupView";
            this.Size = new System.Drawing.Size(730, 301);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlUsers.ResumeLayout(false);
            this.pnlUsers.PerformLayout();
            this.pnlPermissions.ResumeLayout(false);
            this.pnlPermissions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripSave;
        private System.Windows.Forms.ToolStripButton toolStripRemoveGroup;
        private System.Windows.Forms.ToolStripButton toolStripNewGroup;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button AddUser;
        private System.Windows.Forms.ListBox AllUsers;
        private System.Windows.Forms.Button RemoveUser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox GrpUsers;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox toolStripGroups;
        private System.Windows.Forms.Panel pnlUsers;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox2;
        private System.Windows.Forms.Panel pnlPermissions;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button RemovePermission;
        private System.Windows.Forms.Button AddPermission;
        private System.Windows.Forms.ListBox GrpPermissions;
        private System.Windows.Forms.ListBox AllPermissions;
    }
}
