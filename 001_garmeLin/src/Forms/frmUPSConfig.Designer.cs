namespace garmeLin.Forms
{
    partial class frmUPSConfig
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxUps;
        private System.Windows.Forms.GroupBox groupBoxShutdown;
        private System.Windows.Forms.PictureBox pictureBoxOK;
        private System.Windows.Forms.PictureBox pictureBoxApply;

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
            this.groupBoxUps = new System.Windows.Forms.GroupBox();
            this.groupBoxShutdown = new System.Windows.Forms.GroupBox();
            this.pictureBoxOK = new System.Windows.Forms.PictureBox();
            this.pictureBoxApply = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxApply)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxUps
            // 
            this.groupBoxUps.Location = new System.Drawing.Point(12, 12);
            this.groupBoxUps.Name = "groupBoxUps";
            this.groupBoxUps.Size = new System.Drawing.Size(342, 650);
            this.groupBoxUps.Text = "Параметры ИБП";
            // 
            // groupBoxShutdown
            // 
            this.groupBoxShutdown.Location = new System.Drawing.Point(366, 12);
            this.groupBoxShutdown.Name = "groupBoxShutdown";
            this.groupBoxShutdown.Size = new System.Drawing.Size(342, 400);
            this.groupBoxShutdown.Text = "Завершение работы ОС";
            // 
            // pictureBoxOK
            // 
            this.pictureBoxOK.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxOK.Image = global::garmeLin.Properties.Resources.OK1;
            this.pictureBoxOK.Location = new System.Drawing.Point(577, 633);
            this.pictureBoxOK.Name = "pictureBoxOK";
            this.pictureBoxOK.Size = new System.Drawing.Size(131, 29);
            this.pictureBoxOK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxOK.Click += new System.EventHandler(this.pictureBoxOK_Click);
            this.pictureBoxOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxOK_MouseDown);
            this.pictureBoxOK.MouseEnter += new System.EventHandler(this.pictureBoxOK_MouseEnter);
            this.pictureBoxOK.MouseLeave += new System.EventHandler(this.pictureBoxOK_MouseLeave);
            // 
            // pictureBoxApply
            // 
            this.pictureBoxApply.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxApply.Image = global::garmeLin.Properties.Resources.primenit1;
            this.pictureBoxApply.Location = new System.Drawing.Point(440, 633);
            this.pictureBoxApply.Name = "pictureBoxApply";
            this.pictureBoxApply.Size = new System.Drawing.Size(131, 29);
            this.pictureBoxApply.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxApply.Click += new System.EventHandler(this.pictureBoxApply_Click);
            this.pictureBoxApply.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxApply_MouseDown);
            this.pictureBoxApply.MouseEnter += new System.EventHandler(this.pictureBoxApply_MouseEnter);
            this.pictureBoxApply.MouseLeave += new System.EventHandler(this.pictureBoxApply_MouseLeave);
            // 
            // frmUPSConfig
            // 
            this.ClientSize = new System.Drawing.Size(720, 674);
            this.Controls.Add(this.groupBoxUps);
            this.Controls.Add(this.groupBoxShutdown);
            this.Controls.Add(this.pictureBoxApply);
            this.Controls.Add(this.pictureBoxOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUPSConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройки";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxApply)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
