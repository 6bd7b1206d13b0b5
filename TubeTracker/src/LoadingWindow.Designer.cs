using System;
using System.Drawing;
using System.Windows.Forms;

namespace TubeTracker
{
	partial class LoadingWindow
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.Label lblstatus;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Not needed in this project.")]
        private void InitializeComponent()
		{
            this.lblstatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.PictureBox();
            this.loadinpicture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.button1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loadinpicture)).BeginInit();
            this.SuspendLayout();
            // 
            // lblstatus
            // 
            this.lblstatus.AutoSize = true;
            this.lblstatus.BackColor = System.Drawing.Color.Transparent;
            this.lblstatus.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblstatus.ForeColor = System.Drawing.Color.White;
            this.lblstatus.Location = new System.Drawing.Point(40, 99);
            this.lblstatus.Name = "lblstatus";
            this.lblstatus.Size = new System.Drawing.Size(142, 15);
            this.lblstatus.TabIndex = 0;
            this.lblstatus.Text = "\"No suggested keyword ..";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(106, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 21);
            this.label1.TabIndex = 4;
            this.label1.Text = "Please Wait..";
            this.label1.Click += new System.EventHandler(label1_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Transparent;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.Image = global::TubeTracker.Properties.Resources.stop;
            this.button1.Location = new System.Drawing.Point( 106, 130);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(106, 39);
            this.button1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.button1.TabIndex = 6;
            this.button1.TabStop = false;
            this.button1.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // loadinpicture
            // 
            this.loadinpicture.BackColor = System.Drawing.Color.Transparent;
            this.loadinpicture.Image = global::TubeTracker.Properties.Resources.loadingwin;
            this.loadinpicture.Location = new System.Drawing.Point(68, 63);
            this.loadinpicture.Name = "loadinpicture";
            this.loadinpicture.Size = new System.Drawing.Size(193, 13);
            this.loadinpicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.loadinpicture.TabIndex = 7;
            this.loadinpicture.TabStop = false;
            // 
            // LoadingWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(80)))), ((int)(((byte)(80)))));
            this.BackgroundImage = global::TubeTracker.Properties.Resources.toppanel;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(349, 191);
            this.Controls.Add(this.loadinpicture);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblstatus);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LoadingWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loading Window";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoadingWindow_FormClosed);
            this.Load += new System.EventHandler(this.LoadingWindow_Load);
            this.Click += new System.EventHandler(this.LoadingWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.button1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loadinpicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private Label label1;
        private PictureBox button1;
        private PictureBox loadinpicture;
	}
}
