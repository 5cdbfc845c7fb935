namespace garmeLin.Forms
{
    partial class frmUPSConfig
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxUps;
        private System.Windows.Forms.GroupBox groupBoxShutdown;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonApply;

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
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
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
            // buttonOK
            // 
            this.buttonOK.BackgroundImage = global::garmeLin.Properties.Resources.OK1;
            this.buttonOK.Location = new System.Drawing.Point(577, 424);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(131, 29);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.BackgroundImage = global::garmeLin.Properties.Resources.primenit1;
            this.buttonApply.Location = new System.Drawing.Point(440, 424);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(131, 29);
            this.buttonApply.Text = "Применить";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // frmUPSConfig
            // 
            this.ClientSize = new System.Drawing.Size(720, 674);
            this.AcceptButton = this.buttonOK;
            this.Controls.Add(this.groupBoxUps);
            this.Controls.Add(this.groupBoxShutdown);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUPSConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройки";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
