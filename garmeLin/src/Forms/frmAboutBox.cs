using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace garmeLin.Forms
{
    /// <summary>
    /// О программе: название, версия, описание и авторские права из атрибутов сборки.
    /// </summary>
    public class frmAboutBox : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelProduct;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Button buttonOK;

        public frmAboutBox()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The window title is "О программе " followed by the assembly title.
            Text = "О программе " + attribute<AssemblyTitleAttribute>(assembly, a => a.Title);
            labelProduct.Text = attribute<AssemblyProductAttribute>(assembly, a => a.Product);
            labelVersion.Text = "Версия " + assembly.GetName().Version.ToString();
            labelCopyright.Text = attribute<AssemblyCopyrightAttribute>(assembly, a => a.Copyright);
            labelDescription.Text = attribute<AssemblyDescriptionAttribute>(assembly, a => a.Description);
        }

        /// <summary>
        /// Returns "" when the assembly lacks the attribute, so the label stays empty instead of
        /// throwing.
        /// </summary>
        static string attribute<T>(Assembly assembly, Func<T, string> value) where T : Attribute
        {
            T found = (T)Attribute.GetCustomAttribute(assembly, typeof(T));
            return found == null ? "" : value(found);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labelProduct = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelDescription = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelProduct
            // 
            this.labelProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.labelProduct.Location = new System.Drawing.Point(12, 12);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(330, 20);
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new System.Drawing.Point(12, 38);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(330, 18);
            // 
            // labelCopyright
            // 
            this.labelCopyright.Location = new System.Drawing.Point(12, 60);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(330, 18);
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(12, 84);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(330, 36);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(267, 128);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // frmAboutBox
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(354, 163);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
