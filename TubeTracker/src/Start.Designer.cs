namespace TubeTracker
{
    partial class Start
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblRecentProject;
        private System.Windows.Forms.ListView listViewFiles;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader icon;
        private System.Windows.Forms.ImageList imglist;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox btnOpenProject;
        private System.Windows.Forms.PictureBox btnCreateProject;
        private System.Windows.Forms.PictureBox btnOpenSelected;
        private System.Windows.Forms.PictureBox btnClose;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Start));
            this.lblRecentProject = new System.Windows.Forms.Label();
            this.listViewFiles = new System.Windows.Forms.ListView();
            this.icon = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imglist = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.btnOpenProject = new System.Windows.Forms.PictureBox();
            this.btnCreateProject = new System.Windows.Forms.PictureBox();
            this.btnOpenSelected = new System.Windows.Forms.PictureBox();
            this.btnClose = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpenProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCreateProject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpenSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRecentProject
            // 
            this.lblRecentProject.AutoSize = true;
            this.lblRecentProject.BackColor = System.Drawing.Color.Transparent;
            this.lblRecentProject.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.lblRecentProject.ForeColor = System.Drawing.Color.White;
            this.lblRecentProject.Location = new System.Drawing.Point(14, 131);
            this.lblRecentProject.Name = "lblRecentProject";
            this.lblRecentProject.Size = new System.Drawing.Size(97, 17);
            this.lblRecentProject.TabIndex = 0;
            this.lblRecentProject.Text = "Recent Projects";
            // 
            // listViewFiles
            // 
            this.listViewFiles.BackColor = System.Drawing.Color.FromArgb(36, 23, 49);
            this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.icon,
            this.columnHeader1});
            this.listViewFiles.Cursor = System.Windows.Forms.Cursors.Hand;
            this.listViewFiles.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewFiles.ForeColor = System.Drawing.Color.White;
            this.listViewFiles.FullRowSelect = true;
            this.listViewFiles.Location = new System.Drawing.Point(12, 156);
            this.listViewFiles.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.listViewFiles.MultiSelect = false;
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.Size = new System.Drawing.Size(517, 191);
            this.listViewFiles.SmallImageList = this.imglist;
            this.listViewFiles.TabIndex = 3;
            this.listViewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewFiles.View = System.Windows.Forms.View.Details;
            this.listViewFiles.DoubleClick += new System.EventHandler(this.ListViewFilesDoubleClick);
            this.listViewFiles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListViewFilesMouseClick);
            // 
            // icon
            // 
            this.icon.Text = "";
            this.icon.Width = 0;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Projects";
            this.columnHeader1.Width = 517;
            // 
            // imglist
            // 
            this.imglist.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.imglist.ImageSize = new System.Drawing.Size(16, 16);
            this.imglist.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(14, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(186, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select / Create a Project";
            // 
            // btnOpenProject
            // 
            this.btnOpenProject.BackColor = System.Drawing.Color.Transparent;
            this.btnOpenProject.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenProject.Image = global::TubeTracker.Properties.Resources.open_existing_project;
            this.btnOpenProject.Location = new System.Drawing.Point(293, 79);
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.Size = new System.Drawing.Size(236, 39);
            this.btnOpenProject.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnOpenProject.TabIndex = 6;
            this.btnOpenProject.TabStop = false;
            this.btnOpenProject.Click += new System.EventHandler(this.BtnOpenProjectClick);
            // 
            // btnCreateProject
            // 
            this.btnCreateProject.BackColor = System.Drawing.Color.Transparent;
            this.btnCreateProject.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCreateProject.Image = global::TubeTracker.Properties.Resources.create_new_project1;
            this.btnCreateProject.Location = new System.Drawing.Point(18, 79);
            this.btnCreateProject.Name = "btnCreateProject";
            this.btnCreateProject.Size = new System.Drawing.Size(236, 39);
            this.btnCreateProject.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnCreateProject.TabIndex = 8;
            this.btnCreateProject.TabStop = false;
            this.btnCreateProject.Click += new System.EventHandler(this.BtnCreateProjectClick);
            // 
            // btnOpenSelected
            // 
            this.btnOpenSelected.BackColor = System.Drawing.Color.Transparent;
            this.btnOpenSelected.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOpenSelected.Image = global::TubeTracker.Properties.Resources.openselected;
            this.btnOpenSelected.Location = new System.Drawing.Point(12, 356);
            this.btnOpenSelected.Name = "btnOpenSelected";
            this.btnOpenSelected.Size = new System.Drawing.Size(236, 39);
            this.btnOpenSelected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnOpenSelected.TabIndex = 9;
            this.btnOpenSelected.TabStop = false;
            this.btnOpenSelected.Click += new System.EventHandler(this.BtnOpenSelectedClick);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnClose.Image = global::TubeTracker.Properties.Resources.close;
            this.btnClose.Location = new System.Drawing.Point(423, 356);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(106, 39);
            this.btnClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnClose.TabIndex = 10;
            this.btnClose.TabStop = false;
            this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
            // 
            // Start
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(80, 80, 80);
            this.BackgroundImage = global::TubeTracker.Properties.Resources.toppanel;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(549, 407);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOpenSelected);
            this.Controls.Add(this.btnCreateProject);
            this.Controls.Add(this.btnOpenProject);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listViewFiles);
            this.Controls.Add(this.lblRecentProject);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Start";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Project";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Start_FormClosed);
            this.Load += new System.EventHandler(this.CreateProjectLoad);
            ((System.ComponentModel.ISupportInitialize)(this.btnOpenProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCreateProject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOpenSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
