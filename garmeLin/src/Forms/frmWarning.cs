/*
 * Dialog that shows one of three messages about closing the operating system: a countdown, an
 * early close because the battery is discharging, or a cancellation. ShowWarning stores the number
 * of seconds and the moment it was given, starts the one-second timer and shows the form. On each
 * tick, updateTimeLeft works out the remaining time from the clock, so a late tick does not make
 * the count drift. Mode records which message is shown, and each Show method does nothing when its
 * mode is already set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace garmeLin.Forms
{
    /// <summary>
    /// Окно предупреждения о завершении работы ОС.
    /// </summary>
    public class frmWarning : System.Windows.Forms.Form
    {
        public enum Modes
        {
            None,
            Warning,
            WarningBattery,
            Cancel
        };
        /// <summary>
        /// Seconds left as of _dt_from. Together they are the starting point for the countdown.
        /// </summary>
        private volatile int _timeleft_from;
        private Modes _mode;
        private DateTime _dt_from;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer2;

        /// <summary>
        /// Текущий вид формы
        /// </summary>
        public Modes Mode { get { return _mode; } }

        public frmWarning()
        {
            InitializeComponent();
            if (SystemFonts.DialogFont != null)
            {//установить шрифт
                // Label and button get the system dialog font, with the form's own font set to
                // match.
                label1.Font = button1.Font = SystemFonts.DialogFont;
                Font = SystemFonts.DialogFont;
            }
        }
        
        public void ShowWarning(int timeout_s)
        {
            _timeleft_from = timeout_s;
            _dt_from = DateTime.Now;
            // Calling this again only resets the starting point and does not restart a running
            // timer.
            if (!timer2.Enabled)
                timer2.Enabled = true;

            // If the form is already visible in a mode other than None, only the new starting
            // point is taken.
            if (Mode == Modes.None || !Visible)
            {
                _mode = Modes.Warning;

                CenterToScreen();

                Show();
                // Fills the label at once, instead of waiting a second for the first tick. It runs
                // after Show, so the form has a handle for Invoke.
                updateTimeLeft();
                Activate();
            }
        }

        private void Stop()
        {
            if (Mode == Modes.None)
                return;
            _mode = Modes.None;
            timer2.Enabled = false;
            Close();
        }
        public void ShowCancel()
        {
            if (Mode != Modes.Cancel)
            {
                _mode = Modes.Cancel;
                label1.Text = "Отмена процедуры завершения работы операционной системы";
                
                CenterToScreen();
                Show();
                Activate();
            }
        }

        public void ShowWarningBattery()
        {
            if (Mode != Modes.WarningBattery)
            {
                _mode = Modes.WarningBattery;
                label1.Text = "Досрочное закрытие операционной системы из-за разряда батареи";

                CenterToScreen();
                Show();
                Activate();
            }
        }



        //------------------------- events -------------------
        private void button1_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Обновление времени таймера
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            updateTimeLeft();
        }

        /// <summary>
        /// Обновление надписи с оставшимся временем
        /// </summary>
        private void updateTimeLeft()
        {
            // Casting to int cuts off the fraction. With 60 seconds and 12.7 seconds gone, 60 −
            // 12.7 = 47.3, which shows as 47.
            int tl = (int)(_timeleft_from - (DateTime.Now - _dt_from).TotalSeconds);
            if (tl < 0)
                tl = 0;
            // The first argument is the line break, so the number of seconds appears on a second
            // line.
            string q = string.Format("До закрытия операционной системы осталось {0} {1} секунд", Environment.NewLine, tl);

            try
            {
                // Invoke runs the label update on the form's UI thread. Any exception it throws is
                // dropped.
                this.Invoke(new MethodInvoker(delegate()
                {
                    label1.Text = q;
                }));
            }
            catch { }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWarning));
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(103, 54);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 42);
            this.label1.TabIndex = 1;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // frmWarning
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 88);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmWarning";
            this.Text = "Power Agent PS 1.0";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
