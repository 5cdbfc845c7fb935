/*
 * Main window of the monitoring agent. A background thread exchanges commands with a separate
 * service through ServiceAdapter and splits each answer into "PREFIX:text" lines; parserMSG either
 * updates shared Global state or writes events to the sqlite log. Every control change from that
 * thread goes through Invoke. Global.connect moves from 0 (no link) to 1 (waiting for data) to 2
 * (data ready), and setVisualMode redraws the three panels (monitor, statistics, log) to match it
 * and cur_menu_item. ShutdownManager events open, switch or close a single frmWarning window. The
 * constructor must connect sqlite and subscribe all handlers before the receive thread starts.
 */
using garmeLin.Forms;
using garmeLin.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Ups_Service;

namespace garmeLin
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
	public partial class frmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Values for the Win32 MessageBeep uType parameter; each selects a system sound.
        /// </summary>
        private enum BeepFlag : int 
        {
            MB_OK = 0x00000000,
            MB_ICONHAND = 0x00000010,
            MB_ICONQUESTION = 0x00000020,
            MB_ICONEXCLAMATION = 0x00000030,
            MB_ICONASTERISK = 0x00000040,
        }
        public Thread threadRSSloading;
        /// <summary>
        /// Runs ReceiveThreadFunction for the form's lifetime. It is a background thread, so it
        /// does not keep the process alive after the UI exits.
        /// </summary>
        private Thread _receiveThread;
        #region [ FONT EMBEDDING & INSTALLING ]
        [DllImport("gdi32.dll")]
        static extern IntPtr AddFontMemResourceEx(
            IntPtr pbFont, uint cbFont, IntPtr pdv, [System.Runtime.InteropServices.In] ref uint pcFonts);
        /// <summary>
        /// Holds the font that LoadFont reads from the assembly's embedded resources.
        /// </summary>
        PrivateFontCollection private_fonts = new PrivateFontCollection();
        #endregion        
        /// <summary>
        /// Set to true after an alarm beep in parserMSG. timerSound sets it back to false on every
        /// tick (10 000 ms).
        /// </summary>
        private bool is_sound;
        /// <summary>
        /// Name of the panel the user has selected: "groupBoxMonitor", "groupBoxStat" or
        /// "groupBoxLog". setVisualModeInner compares it as a string to decide which panels and
        /// buttons are visible, so a value outside these three hides all three panels.
        /// </summary>
        private string cur_menu_item;

        [DllImport("winmm.dll", EntryPoint = "sndPlaySound")]
        public static extern long PlaySound(String fileName, long flags);
        /// <summary>
        /// Plays the system sound chosen by the flag; parserMSG uses it for alarms when the alarm
        /// setting allows.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeep(BeepFlag uType);
        /// <summary>
        /// When true, frmMain_FormClosing closes without either confirmation question.
        /// </summary>
        private bool isNeedRestart;
        private bool writeEvents = false;
        /// <summary>
        /// The single warning window shared by the ShutdownManager handlers. RecreateWarnForm
        /// replaces it when a different mode is needed.
        /// </summary>
        private frmWarning warnForm;
        /// <summary>
        /// Set after pictureBox1 has been drawn once, so later Paint events leave its image as it
        /// is.
        /// </summary>
        private bool _isPictureboxInit;

        /// <summary>
        /// The order matters. Controls exist only after InitializeComponent. The config is read
        /// only after sqliteHelper.Connect. ShutdownManager is initialised before its events are
        /// subscribed. The receive thread starts only after every handler it can reach is in place.
        /// Any exception is logged and the application exits.
        /// </summary>
        public frmMain()
        {
            // Set before InitializeComponent so the monitor panel is the selection from the very
            // first layout.
            cur_menu_item = "groupBoxMonitor";
            try
            {
                is_sound = false;
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                // If the font resource is missing or unreadable, LoadFont throws and control jumps
                // to the catch below, which ends the application.
                LoadFont();
                this.labelErrorMsg.Visible = false;
                this.labelGettingDataMsg.Visible = false;
                // The monitor button is hidden because the monitor panel is the current one. The
                // gear shows its _6kn2 image, which this form uses whenever the device parameters
                // are not loaded (paramUpdated != 2).
                pictureBoxMonitor.Visible = false;
                pictureBoxMonitor.Enabled = false;
                groupBoxMonitor.Visible = true;
                groupBoxMonitor.Enabled = true;
                groupBoxStat.Visible = false;
                groupBoxStat.Enabled = false;
                groupBoxLog.Visible = false;
                groupBoxLog.Enabled = false;
                pictureBoxGear.Image = Resources._6kn2;

                // The connection must be open here because getConfig reads from it, and later
                // updateMessages and the statistics counters read from it too.
                sqliteHelper.Connect();
                // The settings are stored as strings. parserMSG, for example, beeps only when
                // allow_alarm equals "true" exactly.
                Global.Config.allow_shutdown = sqliteHelper.getConfig("allow_shutdown");
                Global.Config.allow_alarm = sqliteHelper.getConfig("allow_alarm");
                Global.Config.allow_bypass = sqliteHelper.getConfig("allow_bypass");
                // ShutdownManager can raise these events while the form runs. Each handler below
                // marshals onto the UI thread with Invoke before touching warnForm.
                ShutdownManager.Init();
                ShutdownManager.onUpdateMessages += updateMessages;
                ShutdownManager.onWarning += showWarningMessageUpd;
                ShutdownManager.onShutdownCancel += onShutdownCancel;
                ShutdownManager.onWarningBattery += onWarningBattery;
                ShutdownManager.onShutdownStop += onShutdownStop;                
                // Starts the service conversation. From here on, parserMSG, updateData and
                // updateMessages may run on this thread as well as on the UI thread.
                _receiveThread = new Thread(this.ReceiveThreadFunction);
                _receiveThread.IsBackground = true;
                _receiveThread.Start();
                // Starts in mode 0, the no-connection look, with placeholder values from
                // ResetData.
                setVisualMode(0);
                ResetData();
                this.WindowState = FormWindowState.Normal;
                // Lets other code ask the form to refresh. updateData decides whether anything is
                // actually redrawn.
                Global.whenUpdateMainForm += updateData;
            }
            catch (Exception ex)
            {
                Log.debugInfo("App.Main - " + ex.ToString());
                Log.logError("Ошибка старта программы: " + ex.Message, false);
                Application.Exit();
            }
        }
        /// <summary>
        /// Keeps the current warning window if it is open and already in the requested mode. If the
        /// mode differs, it closes that window and creates a new one. If there is none, or it was
        /// disposed, it creates a new one. The caller then calls the matching Show method. This
        /// must run on the UI thread.
        /// </summary>
        private void RecreateWarnForm(frmWarning.Modes mode_)
        {
            if (warnForm != null && !warnForm.IsDisposed)
            {
                if (warnForm.Mode != mode_)
                {
                    warnForm.Close();
                    warnForm = new frmWarning();
                }
            }
            else
            {
                warnForm = new frmWarning();
            }
        }
        /// <summary>
        /// Shows or updates the shutdown countdown with the remaining time from ShutdownManager.
        /// Failures are logged together with any inner exception, so the event source never sees
        /// them.
        /// </summary>
        private void showWarningMessageUpd(int timeleft)
        {
            try
            {
                this.Invoke((MethodInvoker)delegate
                {
                    RecreateWarnForm(frmWarning.Modes.Warning);
                    warnForm.ShowWarning(timeleft);
                });
            }
            catch (Exception ex)
            {
                Log.debugError(ex,"showWarningMessageUpd");
                if (ex.InnerException != null)
                {
                    Log.debugError(ex.InnerException,"showWarningMessageUpd : inner");
                }
            }

        }
        /// <summary>
        /// Switches the warning window to its cancel mode, closing a window of another mode first.
        /// </summary>
        private void onShutdownCancel()
        {
            try
            {
                this.Invoke((MethodInvoker)delegate
                {
                    RecreateWarnForm(frmWarning.Modes.Cancel);
                    warnForm.ShowCancel();
                });
            }
            catch(Exception ex)
            {
                Log.debugError(ex,"onShutdownCancel");
            }
        }
        /// <summary>
        /// Switches the warning window to its battery-warning mode, closing a window of another
        /// mode first.
        /// </summary>
        private void onWarningBattery()
        {
            try
            {
                this.Invoke((MethodInvoker)delegate
                {
                    RecreateWarnForm(frmWarning.Modes.WarningBattery);
                    warnForm.ShowWarningBattery();
                });
            }
            catch(Exception ex)
            {
                Log.debugError(ex,"onWarningBattery");
            }
        }
        /// <summary>
        /// Closes the warning window if one is open. Unlike the other handlers, it creates no new
        /// window.
        /// </summary>
        private void onShutdownStop()
        {
            try 
            {
                this.Invoke((MethodInvoker)delegate
                {
                    if (warnForm != null && !warnForm.IsDisposed)
                    {
                        warnForm.Close();
                    }
                });
            }
            catch(Exception ex)
            {
                Log.debugError(ex,"onShutdownStop");
            }
        }
		/// <summary>
		/// Copies the embedded TrueType resource into an unmanaged block of the same length and
		/// adds it to private_fonts. The resource name must match the assembly's default namespace
		/// plus the file name. If it does not, the stream is null and the first Length access
		/// throws.
		/// </summary>
		private void LoadFont()
        {
            string ourFont = "garmeLin.digifaw.ttf";

            // create the IO Stream that contains the byte data of the font   
            Stream resFont = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(ourFont);

            // Allocate some unmanaged memory to store the font
            IntPtr pMemFont = Marshal.AllocCoTaskMem((int)resFont.Length);

            // Read the contents of the font to the memory block
            Byte[] buff = new byte[resFont.Length];

            // Reads the whole stream into the managed buffer, then copies those bytes into the
            // unmanaged block handed to AddMemoryFont.
            resFont.Read(buff, 0, (int)resFont.Length);
            Marshal.Copy(buff, 0, pMemFont, (int)resFont.Length);

            // Pass the font to the font collection
            private_fonts.AddMemoryFont(pMemFont, (int)resFont.Length);

            // close the resource stream
            resFont.Close();

            // As we gave the font to the font collection we can
            // now safely free the memory that we were using
            Marshal.FreeCoTaskMem(pMemFont);
        }
        /// <summary>
        /// Minimising hides the window entirely. It comes back only through a left click on the
        /// tray icon or the tray menu's open item.
        /// </summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
                this.Hide();                       
        }

        /// <summary>
        /// The confirmation questions appear only when Global.askOnClose is set, no restart is
        /// pending, and Windows is not shutting down. Both dialogs default to No. Answering No to
        /// the first cancels the close. Answering No to the second lets the window close while the
        /// service keeps running.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Global.askOnClose && !isNeedRestart && e.CloseReason != CloseReason.WindowsShutDown)
            {
                // Raises the older Closing event with the same arguments before the questions are
                // asked.
                base.OnClosing(e);
                if (MessageBox.Show("Действительно закрыть программу?", Global.dlgName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                if (MessageBox.Show(
                                "Завершить работу службы «Power_Agent_Service» и освободить COM-порт?",
                                Global.dlgName, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Stops the service named by Global.serviceName.
                    MyServiceInstaller.StopService(Global.serviceName);
                }
            }            
        }

        /// <summary>
        /// Hides the tray icon so it does not stay in the notification area after exit, then stops
        /// ShutdownManager. Errors from either step are ignored, so the close always completes.
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                notifyTrayIcon.Visible = false;
            }
            catch (Exception ex)
            {
                Log.debugInfo("App.FormClosed - " + ex.ToString());
            }
            try
            {
                ShutdownManager.Stop();
            }
            catch
            { }
        }

        private void notifyTrayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// A left click restores the window hidden by frmMain_Resize. A right click opens the tray
        /// menu.
        /// </summary>
        private void notifyTrayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    this.Show();
                    this.WindowState = FormWindowState.Normal;
                    break;
                case MouseButtons.Right:
                    contextMenuTray.Show();
                    break;
            }
        }

        private void menuItemOpenAgent_Click(object sender, EventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        private void menuItemAbout_Click(object sender, EventArgs e)
        {
            frmAboutBox frmAB = new frmAboutBox();
            frmAB.ShowDialog();
        }

        /// <summary>
        /// Goes through Close, so frmMain_FormClosing still asks its questions.
        /// </summary>
        private void menuItemExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Unlike the statistics and log buttons, this one does not set visibility directly. It
        /// recomputes it through setVisualMode with the current connection state, because what the
        /// monitor page shows depends on that state.
        /// </summary>
        private void pictureBoxMonitor_Click(object sender, EventArgs e)
        {
            this.BackgroundImage = Resources._001;
            cur_menu_item = "groupBoxMonitor";
            setVisualMode(Global.connect);
        }

        /// <summary>
        /// Each image button swaps between three resource images: ..1 when idle, ..2 when hovered,
        /// ..3 while pressed.
        /// </summary>
        private void pictureBoxMonitor_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxMonitor.Image = Resources._1kn3;
        }

        private void pictureBoxMonitor_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxMonitor.Image = Resources._1kn1;
        }

        private void pictureBoxMonitor_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxMonitor.Image = Resources._1kn2;
        }

        private void pictureBoxMonitor_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxMonitor.Image = Resources._1kn1;
        }

        /// <summary>
        /// Shows the statistics panel and hides the others, including the no-link and loading
        /// messages. The monitor and log buttons become available and this button is hidden.
        /// </summary>
        private void pictureBoxStat_Click(object sender, EventArgs e)
        {            
            this.BackgroundImage = Resources._002;
            this.pictureBoxMonitor.Enabled = true;
            this.pictureBoxMonitor.Visible = true;
            this.pictureBoxStat.Enabled = false;            
            this.pictureBoxStat.Visible = false;
            this.pictureBoxLog.Enabled = true;
            this.pictureBoxLog.Visible = true;
            cur_menu_item = "groupBoxStat";
            this.groupBoxMonitor.Visible = false;
            this.groupBoxMonitor.Enabled = false;
            this.labelErrorMsg.Visible = false;
            this.labelGettingDataMsg.Visible = false;
            this.groupBoxLog.Visible = false;
            this.groupBoxLog.Enabled = false;
            this.groupBoxStat.Visible = true;
            this.groupBoxStat.Enabled = true;
            // getMinDate is read as a Windows file time. A value of 1000 or less is taken to mean
            // no recorded events, so today's date is shown instead.
            if (sqliteHelper.getMinDate() > 1000L)
            {
                this.labelStartLogDate.Text = "Отсчет событий начат с "+DateTime.FromFileTime(sqliteHelper.getMinDate()).ToString("dd.MM.yyyy");
            }
            else
            {
                this.labelStartLogDate.Text = "Отсчет событий начат с "+ System.DateTime.Now.ToString("dd.MM.yyyy");
            }
        }

        private void pictureBoxStat_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxStat.Image = Resources._2kn3;
        }

        private void pictureBoxStat_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxStat.Image = Resources._2kn1;
        }

        private void pictureBoxStat_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxStat.Image = Resources._2kn2;
        }

        private void pictureBoxStat_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxStat.Image = Resources._2kn1;
        }

        /// <summary>
        /// Shows the log panel and hides the monitor and statistics panels and the status messages.
        /// Only this button is hidden.
        /// </summary>
        private void pictureBoxLog_Click(object sender, EventArgs e)
        {
            this.BackgroundImage = Resources._003;
            pictureBoxMonitor.Enabled = true;
            pictureBoxMonitor.Visible = true;
            pictureBoxStat.Enabled = true;
            pictureBoxStat.Visible = true;
            pictureBoxLog.Enabled = false;
            pictureBoxLog.Visible = false;
            cur_menu_item = "groupBoxLog";
            groupBoxMonitor.Visible = false;
            groupBoxMonitor.Enabled = false;
            this.labelErrorMsg.Visible = false;
            this.labelGettingDataMsg.Visible = false;
            groupBoxStat.Visible = false;
            groupBoxStat.Enabled = false;
            groupBoxLog.Visible = true;
            groupBoxLog.Enabled = true;
        }

        private void pictureBoxLog_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxLog.Image = Resources._3kn3;
        }

        private void pictureBoxLog_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxLog.Image = Resources._3kn1;
        }

        private void pictureBoxLog_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxLog.Image = Resources._3kn2;
        }

        private void pictureBoxLog_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxLog.Image = Resources._3kn1;
        }

        /// <summary>
        /// Opens manual.pdf from the application folder with whatever program the shell associates
        /// with PDF. A failure is logged and reported, and nothing else happens.
        /// </summary>
        private void pictureBoxHelp_Click(object sender, EventArgs e)
        {
            try
            {                
                System.Diagnostics.Process.Start(Global._appPath + @"\manual.pdf");                
            }
            catch (Exception ex)
            {
                Log.debugInfo("App.Manual - " + ex.ToString());
                Log.logError("Ошибка открытия файла справки: " + ex.Message);
            }
        }

        private void pictureBoxHelp_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxHelp.Image = Resources._4kn3;
        }

        private void pictureBoxHelp_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxHelp.Image = Resources._4kn1;
        }

        private void pictureBoxHelp_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxHelp.Image = Resources._4kn2;
        }

        private void pictureBoxHelp_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxHelp.Image = Resources._4kn1;
        }

        /// <summary>
        /// Tries three ways in turn. First the browser path read from the registry, or "iexplore"
        /// when none is found. If starting that throws, a second attempt with IEXPLORE. If that
        /// also fails, a message box says no browser is available.
        /// </summary>
        private void pictureBoxSite_Click(object sender, EventArgs e)
        {
            try
            {
                string path = GetBrowserPath();
                if (path == string.Empty)
                    path = "iexplore";
                System.Diagnostics.Process.Start(path, "http://www.ups-vendor.example");

            }
            catch (Exception ex)
            {
                try
                {
                    System.Diagnostics.Process.Start("IEXPLORE", "http://www.ups-vendor.example");
                }
                catch (Exception ex2)
                {
                    MessageBox.Show("Отсутствуют доступные браузеры для открытия web ресурса",
                        Global.dlgName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                                                                
            }
        }

        /// <summary>
        /// Reads the default value of the HTTP open command under HKEY_CLASSES_ROOT, falling back
        /// to the per-user http association key. It lowercases the value, removes the quotes, and
        /// cuts everything after the last ".exe". Example: "C:\B\b.exe" -- "%1" becomes c:\b\b.exe
        /// -- %1, and then c:\b\b.exe. It returns an empty string when no key is found or anything
        /// throws.
        /// </summary>
        private static string GetBrowserPath()
        {
            string browserPath = string.Empty;

            Microsoft.Win32.RegistryKey key = null;

            try
            {
                //try location of default browser path in XP
                key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);

                //try location of default browser path in Vista
                if (key == null)
                {
                    key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http", false);
                }

                if (key != null)
                {
                    //trim off quotes
                    browserPath = key.GetValue(null).ToString().ToLower().Replace("\"", "");
                    if (!browserPath.EndsWith("exe"))
                    {
                        //get rid of everything after the ".exe"
                        browserPath = browserPath.Substring(0, browserPath.LastIndexOf(".exe") + 4);
                    }

                    key.Close();
                }
            }
            catch
            {
                if (key != null)
                    key.Close();
                return string.Empty;
            }

            return browserPath;
        }

        private void pictureBoxSite_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxSite.Image = Resources._5kn3;
        }

        private void pictureBoxSite_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxSite.Image = Resources._5kn1;
        }

        private void pictureBoxSite_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxSite.Image = Resources._5kn2;
        }

        private void pictureBoxSite_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxSite.Image = Resources._5kn1;
        }

        /// <summary>
        /// The settings dialog opens only when the device parameters have been loaded (paramUpdated
        /// == 2). Otherwise the warning depends on the link state: connect above 1 means connected
        /// but still loading, anything lower means no link.
        /// </summary>
        private void pictureBoxGear_Click(object sender, EventArgs e)
        {
            if (Global.paramUpdated != 2)
            {
                if (Global.connect > 1)
                {
                    MessageBox.Show("Параметры инвертора еще не обновлены, пожалуйста повторите попытку позже",
                                    Global.dlgName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Связь с инвертором еще не установлена, параметры не могут быть считаны",
                                    Global.dlgName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
            frmUPSConfig frmTM = new frmUPSConfig();
            frmTM.onUpdateMessages = updateMessages;            
            frmTM.ShowDialog();
            // After the dialog has sent new settings, paramUpdated goes back to 0. This dims the
            // gear until updateData sees the parameters loaded again and sets it to 2.
            if (frmTM.setData)
            {
                pictureBoxGear.Image = Resources._6kn2;
                Global.paramUpdated = 0;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            frmTM.Dispose();
        }

        private void pictureBoxGear_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxGear.Image = Resources._6kn3;
        }

        /// <summary>
        /// On release the gear returns to _6kn1 only when the parameters are loaded. Otherwise it
        /// keeps the dimmed _6kn2 image.
        /// </summary>
        private void pictureBoxGear_MouseUp(object sender, MouseEventArgs e)
        {
            if (Global.paramUpdated == 2)
                this.pictureBoxGear.Image = Resources._6kn1;
            else
                this.pictureBoxGear.Image = Resources._6kn2;                
        }

        private void pictureBoxGear_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxGear.Image = Resources._6kn2;
        }

        private void pictureBoxGear_MouseLeave(object sender, EventArgs e)
        {
            if(Global.paramUpdated == 2)
                this.pictureBoxGear.Image = Resources._6kn1;
            else
                this.pictureBoxGear.Image = Resources._6kn2;                
        }

        /// <summary>
        /// After confirmation, resets the counters and writes a MSG entry recording the reset. It
        /// then reloads the log list and recomputes the start date exactly as pictureBoxStat_Click
        /// does.
        /// </summary>
        private void pictureBoxClearCount_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Действительно обнулить счетчик событий?",
                            Global.dlgName, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                sqliteHelper.cleanCount();
                sqliteHelper.addMessage("MSG:Счетчик событий обнулен");
                this.updateMessages();
                if (sqliteHelper.getMinDate() > 1000L)
                {
                    this.labelStartLogDate.Text = "Отсчет событий начат с " + DateTime.FromFileTime(sqliteHelper.getMinDate()).ToString("dd.MM.yyyy");
                }
                else
                {
                    this.labelStartLogDate.Text = "Отсчет событий начат с " + System.DateTime.Now.ToString("dd.MM.yyyy");
                }
            }
        }

        private void pictureBoxClearCount_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxClearCount.Image = Resources.obnulit3;
        }

        private void pictureBoxClearCount_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxClearCount.Image = Resources.obnulit1;            
        }

        private void pictureBoxClearCount_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxClearCount.Image = Resources.obnulit2;
        }

        private void pictureBoxClearCount_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxClearCount.Image = Resources.obnulit1;
        }

        /// <summary>
        /// After confirmation, empties the messages table and then writes one WARNING entry saying
        /// so. The log is therefore never empty after clearing.
        /// </summary>
        private void pictureBoxClearLog_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Действительно очистить журнал событий?",
                            Global.dlgName, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                sqliteHelper.cleanTable("messages");                
                sqliteHelper.addMessage("WARNING:Журнал событий очищен");
                this.updateMessages();
            }
        }

        private void pictureBoxClearLog_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxClearLog.Image = Resources.clearLog3;
        }

        private void pictureBoxClearLog_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxClearLog.Image = Resources.clearLog1;            
        }

        private void pictureBoxClearLog_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxClearLog.Image = Resources.clearLog2;
        }

        private void pictureBoxClearLog_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxClearLog.Image = Resources.clearLog1;
        }

        /// <summary>
        /// Writes every stored message to a semicolon-separated file in the windows-1251 encoding.
        /// The columns are: number, level (0 info, 1 warning, 2 alarm), text, date and time.
        /// Example: "ALARM:Перегрузка" becomes "n;2;Перегрузка;yyyy.MM.dd;HH:mm:ss".
        /// </summary>
        private void pictureBoxExportLog_Click(object sender, EventArgs e)
        {
            StreamWriter fs = null;
            try
            {
                exportFileDialog.FileName = "log";                
                exportFileDialog.Filter = "csv files (*.csv)|*.csv";
                if (exportFileDialog.ShowDialog() == DialogResult.OK && exportFileDialog.FileName.Length > 0)
                {
                    fs = new StreamWriter(exportFileDialog.FileName, false, Encoding.GetEncoding("windows-1251"));
                    List<appMessage> listItem = sqliteHelper.getMessages();
                    int n = 1;
                    int type = 0;
                    string str = "";
                    string[] items;
                    DateTime logDateTime;
                    fs.WriteLine("№;Уровень важности;Сообщение;Дата поступления;Время поступления");
                    foreach (appMessage amsg in listItem)
                    {
                        // Splitting on ':' separates the prefix from the text. A text that was
                        // split once more (three parts) is joined back together. Any other part
                        // count leaves the text empty.
                        items = amsg.msg.Split(':');
                        string msgstr;
                        switch (items.Length)
                        {
                            case 2:
                                msgstr = items[1];
                                break;
                            case 3:
                                msgstr = items[1] + ":" + items[2];
                                break;
                            default:
                                msgstr = "";
                                break;
                        }
                        switch (items[0].ToUpper())
                        {
                            case "MSG":
                            case "MODE":
                                str = msgstr;                                
                                type = 0;                                
                                break;
                            case "WARNING":
                                str = msgstr;
                                type = 1;                                
                                break;
                            case "ALARM":
                                str = msgstr;
                                type = 2;                                
                                break;
                            case "WARNING OFF":
                                str = "Отмена:" + msgstr;
                                type = 0;                                
                                break;
                            case "ALARM OFF":
                                str = "Отмена аварии:"+msgstr;
                                type = 0;                                
                                break;
                            // Messages with an unknown prefix are left out and do not use up a row
                            // number.
                            default:
                                continue;
                        }
                        // pubDate is stored as a Windows file time and converted to local time
                        // here.
                        logDateTime =  DateTime.FromFileTime(amsg.pubDate);
                        fs.WriteLine(n.ToString()+";"+type.ToString()+";"+str+";"+
                            logDateTime.ToString("yyyy.MM.dd")+";"+logDateTime.ToString("HH:mm:ss"));                        
                        n++;                                    
                    }
                    fs.Close();
                }
            }
            catch
            {
                // Any failure, including one during writing, is reported through the log with a
                // single message, once the file is closed.
                try
                {
                    if (fs != null)
                        fs.Close();
                }
                catch { }
                Log.logError("Не удалось сохранить файл", true);
            }
        }

        private void pictureBoxExportLog_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxExportLog.Image = Resources.eksport3;
        }

        private void pictureBoxExportLog_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxExportLog.Image = Resources.eksport1;
        }

        private void pictureBoxExportLog_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxExportLog.Image = Resources.eksport2;
        }

        private void pictureBoxExportLog_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxExportLog.Image = Resources.eksport1;
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
        }

        private void timerSound_Tick(object sender, EventArgs e)
        {
            is_sound = false;
        }

        /// <summary>
        /// Mode 0 is no link, 1 is waiting for data, 2 is data ready. The refresh timer and the
        /// nominal-value labels are active only in mode 2. The statistics and log panels follow
        /// cur_menu_item whatever the mode. On the monitor page only one item is shown: the no-link
        /// message in mode 0, the loading message in mode 1, or the parameter panel in mode 2.
        /// </summary>
        private void setVisualModeInner(uint mode)
        {
            updateView.Enabled = (mode == 2);

            if (mode < 2)
            {
                this.groupBoxMonitor.Visible = false;
                this.groupBoxMonitor.Enabled = false;
            }
            if (mode != 1)
            {
                this.labelGettingDataMsg.Visible = false;
            }
            if (mode != 0)
            {
                this.labelErrorMsg.Visible = false;
            }
            if (mode == 0)
            {
                this.picModel.Image = null;
                this.pictureBox2.Image = null;
            }
            this.label5.Visible = this.label4.Visible = label9.Visible = label41.Visible = label11.Visible = (mode==2);
            labelNomVoltage.Visible = labelNomCurrent.Visible = labelNomFrequency.Visible = labelNomBatteryVoltage.Visible = (mode == 2);
            // Each navigation button is visible and enabled exactly when its panel is not the
            // current one.
            pictureBoxMonitor.Visible = pictureBoxMonitor.Enabled = (cur_menu_item != "groupBoxMonitor");
            pictureBoxStat.Visible =  pictureBoxStat.Enabled = (cur_menu_item != "groupBoxStat");
            groupBoxStat.Visible = groupBoxStat.Enabled = (cur_menu_item == "groupBoxStat");
            pictureBoxLog.Visible = pictureBoxLog.Enabled = (cur_menu_item != "groupBoxLog");
            groupBoxLog.Visible = groupBoxLog.Enabled = (cur_menu_item == "groupBoxLog");
            if (cur_menu_item == "groupBoxMonitor")
            {
                labelErrorMsg.Visible = (mode == 0);
                labelGettingDataMsg.Visible = (mode == 1);
                groupBoxMonitor.Visible = (mode == 2);
                groupBoxMonitor.Enabled = (mode == 2);
            }
            // Below mode 2 the parameters cannot be considered loaded, so the gear is dimmed.
            if (mode < 2)
            {
                pictureBoxGear.Image = Resources._6kn2;
            }
            labelWorkMode.Visible = true;
            // Only the no-link text is set here. Other mode texts come from setControlsWorkMode
            // when the device reports its raw mode.
            if (mode == 0)
            {
                labelWorkMode.Text = "Режим: соединение не установлено";
            }
        }

        /// <summary>
        /// Runs setVisualModeInner on the UI thread, whichever thread calls it. Exceptions are
        /// logged, for example when the window has no handle yet.
        /// </summary>
        private void setVisualMode(uint mode)
        {
            try
            {
                this.Invoke((MethodInvoker)delegate
                {
                    setVisualModeInner(mode);
                });
            }
            catch(Exception ex)
            {
                Log.debugError(ex, "setVisualMode");
            }
        }        

        private void updateView_Tick(object sender, EventArgs e)
        {
        }       

        private void SetGroupBoxMonitorVisible()
        {
           groupBoxMonitor.Invoke(((MethodInvoker)delegate
            {
                groupBoxMonitor.Visible = true;
                groupBoxMonitor.Enabled = true;
            }));
        }
                
        /// <summary>
        /// The conversation with the service follows this sequence. Init, then a 500 ms pause, then
        /// an Init command. While connected, each successful read is dispatched by command type.
        /// Every answer to Req or Cmd immediately sends the next Req, so exactly one poll is
        /// outstanding. When the adapter reports no connection, it waits 5 s and initialises again.
        /// Any exception is logged and ends the thread, and nothing restarts it.
        /// </summary>
        void ReceiveThreadFunction()
        {
            try
            {
                int err_count = 0;
                string ServiceMsg;
                ServiceAdapter.Commands serviceCmd = ServiceAdapter.Commands.None;
                ServiceAdapter.Init();
                System.Threading.Thread.Sleep(500);
                ServiceAdapter.Send(ServiceAdapter.Commands.Init);
                do
                {
                    if (!ServiceAdapter.isConnected)
                    {
                        Thread.Sleep(5000);
                        ServiceAdapter.Init();
                    }
                    else
                    {
                        if (ServiceAdapter.Read(out serviceCmd, out ServiceMsg))
                        {
                            err_count = 0;
                            switch (serviceCmd)
                            {
                                case ServiceAdapter.Commands.Req:
                                case ServiceAdapter.Commands.Cmd:
                                    break;
                                // In the Init answer, character 0 is '1' when the service has a
                                // link to the device, and character 1 selects the USB or serial
                                // icon. If present, character 3 is a raw mode letter handled as a
                                // RAWMODE message. Only after this does polling with Req begin.
                                case ServiceAdapter.Commands.InitAns:
                                    if (ServiceMsg[0] == '1')
                                    {
                                        this.parserMSG("MSG:Соединение установлено");
                                        if (ServiceMsg[1] == '1')
                                        {
                                            this.Invoke((MethodInvoker)delegate
                                            {
                                                pictureBox2.Image = Resources.usb;
                                            });
                                        }
                                        else
                                        {
                                            this.Invoke((MethodInvoker)delegate
                                            {
                                                pictureBox2.Image = Resources.rs;
                                            });
                                        }
                                        if (ServiceMsg.Length > 3)
                                        {
                                            parserMSG("RAWMODE:" + ServiceMsg[3]);
                                        }
                                        ServiceAdapter.Send(ServiceAdapter.Commands.Req);
                                    }
                                    else
                                    {
                                        // With no device link, the form drops to the disconnected
                                        // state if it had a link, waits 1 s, and asks again.
                                        if (Global.connect > 0)
                                        {
                                            onDisconnect();
                                        }
                                        Thread.Sleep(1000);
                                        ServiceAdapter.Send(ServiceAdapter.Commands.Init);
                                    }
                                    writeEvents = false;
                                    break;
                                case ServiceAdapter.Commands.ReqAns:
                                    if (ServiceMsg.Length > 0)
                                    {
                                        // A poll answer can carry several messages, one per line.
                                        // Empty lines are skipped.
                                        string[] retMsgs = ServiceMsg.Split(new char[] { '\n' });
                                        foreach (string str in retMsgs)
                                        {
                                            if (str.Length > 0)
                                            {
                                                parserMSG(str);
                                            }
                                        }
                                    }
                                    ServiceAdapter.Send(ServiceAdapter.Commands.Req);
                                    break;
                                case ServiceAdapter.Commands.CmdAns:
                                    this.onCmdAnswer(ServiceMsg);
                                    ServiceAdapter.Send(ServiceAdapter.Commands.Req);
                                    break;
                                // The service asked the agent to stop. onStop runs on the UI
                                // thread and this thread ends here.
                                case ServiceAdapter.Commands.Stop:
                                    this.Invoke((MethodInvoker)delegate
                                    {
                                        onStop();
                                    });
                                    return;
                            }//switch cmd

                        }
                        else
                        {
                            err_count++;
                            // Each failed read is followed by the 100 ms pause below, so more than
                            // 300 failures in a row is about 30 seconds without an answer. Only
                            // then is the link treated as lost and Init sent again, and the count
                            // starts over.
                            if (err_count > 300)
                            {
                                //no answer from service
                                if (Global.connect > 0)
                                {
                                    onDisconnect();
                                }
                                ServiceAdapter.Send(ServiceAdapter.Commands.Init);
                                err_count = 0;
                            }
                        }
                        // This pause follows every read attempt, successful or not, and sets the
                        // polling pace.
                        Thread.Sleep(100);
                    }
                } while (true);
            }
            catch (Exception ex)
            {
                Log.debugError(ex, "ReceiveThreadFunction");
            }
        }

        /// <summary>
        /// Reformats a dotted number as text with a comma and exactly decm decimals. It strips
        /// leading zeros and truncates extra decimals without rounding. Examples: ("0230.5",1)
        /// gives "230,5", ("050",2) gives "50,00", ("12.345",2) gives "12,34", and (null or "",1)
        /// gives "0,0". When decm is 0 only the integer part is returned.
        /// </summary>
        private string StringFormat(string s, int decm)
        {
            if (s == null || s == "")
            {
                string _str = "0";
                if (decm > 0)
                {
                    _str += ",";
                    while(decm-- > 0)
                    {
                        _str += "0";
                    }
                }
                return _str;
            }
            string[] sa = s.Split('.');
            sa[0] = sa[0].TrimStart('0');
            if (sa[0] == "") sa[0] = "0";
            if (decm > 0)
            {
                sa[0] += ",";
                if (sa.Length < 2)
                {
                    while (decm-- > 0)
                        sa[0] += "0";
                }
                else if (sa[1].Length > 0)
                {
                    if (sa[1].Length >= decm)
                        sa[0] += sa[1].Substring(0, decm);
                    else if (sa[1].Length < decm)
                    {
                        sa[0] += sa[1];
                        decm -= sa[1].Length;
                        while (decm-- > 0)
                        {
                            sa[0] += "0";
                        }
                    }
                }
                else
                {
                    while (decm-- > 0)
                        sa[0] += "0";
                }
            }
            return sa[0];
        }

        /// <summary>
        /// Closes the adapter and stops the service. It clears askOnClose so that
        /// frmMain_FormClosing asks nothing during Application.Exit.
        /// </summary>
        private void onStop()
        {
            ServiceAdapter.Close();
            MyServiceInstaller.StopService(Global.serviceName);
            Global.askOnClose = false;
            Application.Exit();
        }

        private void onCmdAnswer(string msg)
        {
            if (msg == null || msg == "")
                return;
            string[] ans = msg.Split('=');
            foreach (string sa in ans)
            {
                if (sa != null && sa != "")
                {
                    if (sa.Split(':').Length < 2)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Trims the text, turns '.' into ',', and removes leading zeros. An empty result becomes
        /// "0", and a leading comma gets a "0" in front. Examples: " 00.5" gives "0,5", "000" gives
        /// "0", "050" gives "50". Null input is logged and gives "".
        /// </summary>
        private string formatNumberValues(string str)
        {
            try
            {
                string retStr = str.Trim().Replace('.', ',').TrimStart('0');
                if (retStr == "")
                {
                    return "0";
                }
                else if (retStr[0] == ',')
                {
                    retStr = "0" + retStr;
                }
                return retStr;
            }
            catch(Exception ex)
            {
                Log.debugError(ex, "formatNumberValues:" + str);
                return "";                
            }
        }

        /// <summary>
        /// Moves only from the disconnected state. It leaves states 1 and 2 alone, so repeated data
        /// messages do not restart loading.
        /// </summary>
        private void maybeConnect()
        {
            if (Global.connect == 0)
            {
                onConnect();
            }
        }

        /// <summary>
        /// Enters state 1 and shows the loading message. It sets the serial-port icon and passes
        /// the placeholder mode "-", which shows an unknown work mode with no balloon. Reached from
        /// maybeConnect or the connection-established MSG, it sets the state to 1 even when it was
        /// 2.
        /// </summary>
        private void onConnect()
        {
            Global.connect = 1;
            this.setVisualMode(1);
            try
            {
                this.Invoke((MethodInvoker)delegate
                {
                    this.pictureBox2.Image = Resources.rs;
                    this.parseRawMode("-");
                });
            }
            catch { }
        }

        /// <summary>
        /// Clears the interface icon and drops both state flags to 0. It shows the no-link view,
        /// restores placeholder values, and resets Global's load tracking. The next connection
        /// therefore has to load everything again before updateData can advance.
        /// </summary>
        private void onDisconnect()
        {
            try
            {
                this.Invoke((MethodInvoker)delegate
                {
                    pictureBox2.Image = null;
                });                
            }
            catch { }
            Global.connect = 0;
            Global.paramUpdated = 0;
            setVisualMode(0);
            ResetData();
            Global.resetLoadStatus();
        }

        /// <summary>
        /// Messages have the form "PREFIX:text". The text is made by joining parts 1 to 3 back
        /// together, so "TIME:12:30:15" gives "12:30:15", but with five or more parts only part 1
        /// is kept. Global.parseCommandAnswer sees every message first, and when it returns true
        /// nothing else happens. Any exception is logged and reported, and the caller continues.
        /// </summary>
        private void parserMSG(string msg)
        {
            if (msg == null || msg == "")
            {
                return;
            }
            try
            {
                string[] ret = msg.Split(':');
                string retmsg;
                switch (ret.Length)
                {
                    case 0:
                    case 1:
                        retmsg = "";
                        break;
                    case 2:
                        retmsg = ret[1];
                        break;
                    case 3:
                        retmsg = ret[1] + ":" + ret[2];
                        break;
                    case 4:
                        retmsg = ret[1] + ":" + ret[2] + ":" + ret[3];
                        break;
                    default:
                        retmsg = ret[1];
                        break;
                }
                if (Global.parseCommandAnswer(ret[0], retmsg))
                {
                    return;
                }                    
                switch (ret[0].ToUpper())
                {
                    case "MSG":
                        // Only this exact text triggers onConnect. Other MSG texts only pop a
                        // balloon and refresh the log.
                        if (ret[1]=="Соединение установлено")
                        {
                            this.onConnect();                            
                        }                        
                        // Balloon tips stay for 2000 ms. Later tips replace earlier ones.
                        this.notifyTrayIcon.ShowBalloonTip(2000, "Извещение",
                            retmsg, ToolTipIcon.Info);
                        this.logEvent(msg);
                        this.updateMessages();
                        break;
                    case "MODE":
                        this.logEvent(ret[1]);
                        break;
                    case "RAWMODE":
                        try
                        {
                            this.parseRawMode(ret[1]);
                        }
                        catch (Exception ex)
                        {
                            Log.debugError(ex, "parseRawMode");
                        }
                        break;
                    case "ALARM":
                        this.logEvent(msg);
                        this.notifyTrayIcon.ShowBalloonTip(2000, "Авария",
                            retmsg, ToolTipIcon.Error);
                        // This alarm text also means the link is gone, so the form switches to the
                        // disconnected state after logging it.
                        if (ret[1] == "Соединение прервано")
                        {
                            onDisconnect();
                        }
                        // The setting is compared with the string "true"; any other stored value
                        // silences the beep.
                        if (Global.Config.allow_alarm == "true")
                        {
                            MessageBeep(BeepFlag.MB_ICONASTERISK);
                            is_sound = true;
                        }
                        this.updateMessages();
                        break;
                    case "WARNING":                        
                        this.logEvent(msg);
                        this.notifyTrayIcon.ShowBalloonTip(2000, "Предупреждение",
                            retmsg, ToolTipIcon.Warning);                        
                        // Only this warning text starts ShutdownManager's timer. Other warnings
                        // are shown and logged only.
                        if (ret[1] == "Низкое напряжение батареи")
                        {
                            ShutdownManager.onStateChange(ShutdownManager.Commands.Timer);
                        }
                        this.updateMessages();
                        break;
                    case "ALARM OFF":
                        this.logEvent(msg);
                        this.notifyTrayIcon.ShowBalloonTip(2000, "Извещение",
                            "Отмена аварии:" + retmsg, ToolTipIcon.Info);
                        this.updateMessages();
                        break;
                    case "WARNING OFF":
                        this.logEvent(msg);
                        this.notifyTrayIcon.ShowBalloonTip(2000, "Извещение",
                            "Отмена:" + retmsg, ToolTipIcon.Info);
                        this.updateMessages();
                        break;
                    case "MODEL":
                        // Each data prefix is handed to the matching Global parser. A false return
                        // stops here without a refresh. Otherwise updateData may advance the load
                        // state and redraw.
                        if (!Global.parseModel(retmsg))
                            return;
                        updateData();
                        break;
                    case "Q1":
                        // Q1 and STATUS count as proof of a live link, so they can start loading
                        // even when no connection message was seen.
                        maybeConnect();
                        if (!Global.parseQ1(retmsg))
                            return;
                        updateData();
                        this.Invoke((MethodInvoker)delegate
                            {
                            // A BeeperState of 1 shows the beeper-on icon; any other value shows
                            // beeper-off.
                            this.PicSound.Image = (Global.BeeperState == 1) ? Resources.beepon : Resources.beepoff;
                        });
                        break;
                    case "F":
                        if (!Global.parseF(retmsg))
                            return;
                        updateData();
                        break;
                    case "STATUS":
                        maybeConnect();
                        if (!Global.parseStatus(retmsg))
                            return;
                        updateData();
                        break;
                    case "SNOM":
                        if (!Global.parseSNOM(retmsg))
                            return;
                        updateData();
                        break;
                    case "RS485":
                        if (!Global.parseRS485(retmsg))
                            return;
                        updateData();
                        break;                    
                    case "TIME":
                        // The time is stored without a screen refresh.
                        Global.parseTime(retmsg);
                        break;
                    case "I":
                        break;
                    case "RS":
                        break;
                    default:
                        Log.debugInfo("Неизвестный ответ:" + msg);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.debugInfo("App.parserMSG - " + ex.ToString());
                Log.logError(
                    String.Format("Ошибка обработки данных \"{0}\": {1}", msg, ex.Message),
                    false);
            }               
        }

        private void logEvent(string msg)
        {
            
        }

        private void parseRawMode(string mode)
        {
            string s = null;
            ShutdownManager.onUPSModeChange(mode[0]);
            switch (mode)
            {                
                case "S":
                    s = "Режим ожидания";
                    this.setControlsWorkMode("Режим: ожидание");
                    break;
                case "Y":
                    s = "Работа по обводной цепи";
                    this.setControlsWorkMode("Режим: работа по обводной цепи");
                    break;
                case "F":
                    s = "Авария";                    
                    this.setControlsWorkMode("Режим: авария");
                    break;
                case "I":
                    s = "Режим работы от инвертора";
                    this.setControlsWorkMode("Режим: работа от инвертора");
                    break;
                case "-":
                    this.setControlsWorkMode("Режим: неизвестен");
                    break;
                default:
                    this.setControlsWorkMode("Режим: неизвестен");
                    s = "Неизвестен";
                    setVisualMode(0);
                    break;

            }
            // When s stays null (the "-" case), Global.curInfo.ups_status keeps its previous value
            // and no balloon appears.
            if (s != null)
            {
                Global.curInfo.ups_status = s;
                this.notifyTrayIcon.ShowBalloonTip(2000, "Смена режима",
                                    s, ToolTipIcon.Warning);
            }
            updateMessages();
        }
        /// <summary>
        /// The warning icon is shown only when the label text equals the fault-mode text exactly;
        /// every other mode clears it.
        /// </summary>
        void setControlsWorkMode(string mode)
        {
            this.Invoke((MethodInvoker)delegate
            {
                this.labelWorkMode.Text = mode;
                if (mode == "Режим: авария")
                    PicWarning.Image = Resources.warning;
                else
                    PicWarning.Image = null;
            });
        }
        

        /// <summary>
        /// Copies the current values from Global into the labels in one UI-thread call. The battery
        /// voltage is a number formatted with one decimal, so 12.34 shows as 12.3 with the
        /// culture's separator. The event counters are recounted from sqlite on every refresh by
        /// exact message text. The total adds all ALARM: and WARNING: entries, and overheating adds
        /// two texts.
        /// </summary>
        private void updateDataInner()
        {            
            try
            {
                this.Invoke((MethodInvoker)delegate
                    {
                        labelSerialNumber.Text = Global.curInfo.serialNumber;
                        labelSoftwareVersion.Text = Global.curInfo.softwareVersion;
                        labelInputPriority.Text = Global.curParameters.isDCInputIsMain ? "Батарея" : "Сеть";                        
                        labelInputVoltage.Text = Global.curInfo.inputVoltage;
                        labelInputFreq.Text = Global.curInfo.inputFreq;
                        labelBatteryVoltage.Text = Global.curInfo.batteryVoltage.ToString("#0.0") + " В";
                        labelOutputVoltage.Text = Global.curInfo.outputVoltage;
                        labelOutputFreq.Text = Global.curInfo.outputFreq;
                        labelPower.Text = Global.curInfo.outputPower;
                        labelCurrent.Text = Global.curInfo.outputCurrent;
                        labelFullPower.Text = Global.curInfo.outputFullPower;
                        labelActivePower.Text = Global.curInfo.outputActivePower;
                        labelInnerTemperature.Text = Global.curInfo.innerTemperature;
                        labelRadiatorTemperature.Text = Global.curInfo.radiatorTemperature;
                        labelNomVoltage.Text = Global.curParameters.RatingOutputVoltage.ToString() + " В";
                        labelNomCurrent.Text = Global.curParameters.RatingOutputCurrent.ToString() + " А";
                        labelNomFrequency.Text = Global.curParameters.RatingOutputFrequency.ToString() + " Гц";
                        labelNomBatteryVoltage.Text = Global.curParameters.RatingInputVoltage.ToString() + " В";
                        picModel.Image = Global.curInfo.modelImage;
                        pictureBoxGear.Image = (Global.paramUpdated == 2)
                                                    ? Resources._6kn1
                                                    : Resources._6kn2;                        
                        labelTotalAlarms.Text = (sqliteHelper.getCountMessagesByNameStarts("ALARM:") + sqliteHelper.getCountMessagesByNameStarts("WARNING:")).ToString();

                        labelACVoltageError.Text = sqliteHelper.getCountMessagesByName("ALARM:Напряжение сети не в норме").ToString();
                        labelACFreqError.Text = sqliteHelper.getCountMessagesByName("ALARM:Частота напряжения сети не в норме").ToString();
                        labelACInputError.Text = sqliteHelper.getCountMessagesByName("ALARM:Высокие искажения напряжения сети").ToString();
                        labelLowBatteryVoltage.Text = sqliteHelper.getCountMessagesByName("ALARM:Низкое напряжение батареи").ToString();
                        labelHighBatteryVoltage.Text = sqliteHelper.getCountMessagesByName("ALARM:Высокое напряжение батареи").ToString();
                        labelOverload.Text = sqliteHelper.getCountMessagesByName("ALARM:Перегрузка").ToString();
                        labelShortCircut.Text = sqliteHelper.getCountMessagesByName("ALARM:Короткое замыкание").ToString();
                        labelOverHeating.Text = (sqliteHelper.getCountMessagesByName("ALARM:Перегрев") + sqliteHelper.getCountMessagesByName("ALARM:Перегрев радиатора")).ToString();
                        labelInverterFault.Text = sqliteHelper.getCountMessagesByName("ALARM:Неисправность инвертора").ToString();
                    }
                );
            }
            catch (Exception ex)
            {
                Log.debugInfo("App.updateData - " + ex.ToString());
                Log.logError("Ошибка обновления данных: " + ex.Message);
            }
        }

        /// <summary>
        /// Advances two independent flags. paramUpdated goes from 0 to 2 once Global reports the
        /// parameters loaded. connect goes from 1 to 2 once the info is loaded, and that also
        /// switches the view to mode 2. The labels are filled only in state 2, so a refresh in
        /// state 0 or 1 draws nothing.
        /// </summary>
        private void updateData()
        {
            if (Global.paramUpdated == 0 && Global.isParamsLoaded())
            {
                Global.paramUpdated = 2;
            }
            if (Global.connect == 1 && Global.isInfoLoaded())
            {
                Global.connect = 2;
                setVisualMode(2);
            }
            if (Global.connect == 2)
            {
                updateDataInner();                
            }
        }

        /// <summary>
        /// Restores the placeholder texts the designer uses. batteryVoltage becomes -1, and that
        /// value is never drawn, because labels are filled only in state 2.
        /// </summary>
        private void ResetData()
        {
            Global.curInfo.serialNumber = "";
            Global.curInfo.softwareVersion = "";
            Global.curInfo.inputVoltage = "0,0 В";
            Global.curInfo.inputFreq = "0,0 Гц";            
            Global.curInfo.batteryVoltage = -1;
            Global.curInfo.outputVoltage = "0,0 В";
            Global.curInfo.outputFreq = "0,0 Гц";
            Global.curInfo.outputPower = "0 %";
            Global.curInfo.outputCurrent = "0,0 А";
            Global.curInfo.outputFullPower = "0,0 ВА";
            Global.curInfo.outputActivePower = "0,0 Вт";
            Global.curInfo.innerTemperature = "0,0 °С";
            Global.curInfo.radiatorTemperature = "0,0 °С";                        
        }

        /// <summary>
        /// Rebuilds the whole log list, newest entry first, numbering rows downward from the
        /// message count. Example: old A, then B, then newest C are shown as C=3, B=2, A=1. Entries
        /// without ':' or with an unknown prefix are skipped and do not use a number. The type
        /// chooses the image: 0 information, 1 warning, 2 error. This runs from both threads, so
        /// every list change goes through Invoke.
        /// </summary>
        void updateMessages()
        {
            try
            {
                List<appMessage> messageList = sqliteHelper.getMessages();                                                               
                this.Invoke((MethodInvoker)delegate
                {
                    // BeginUpdate here is matched by EndUpdate after the loop. This stops the list
                    // redrawing once per added row.
                    listViewMessages.BeginUpdate();
                    listViewMessages.Items.Clear();
                });
                int n = 1;
                int type = 0;
                string str = "";
                string[] items;
                DateTime logDateTime;
                n = messageList.Count;
                List<appMessage> revlist = new List<appMessage>();
                while (n > 0)
                {
                    n--;
                    revlist.Add(messageList[n]);
                }
                n = revlist.Count;
                foreach (appMessage amsg in revlist)
                {
                    items = amsg.msg.Split(':');
                    string msgstr;
                    switch (items.Length)
                    {
                        case 2:
                            msgstr = items[1];
                            break;
                        case 3:
                            msgstr = items[1] + ":" + items[2];
                            break;
                        case 4:
                            msgstr = items[1] + ":" + items[2] + ":" + items[3];
                            break;
                        default:
                            msgstr = items[1];
                            break;
                        case 0:
                        case 1:
                            continue;
                    }
                    switch (items[0].ToUpper())
                    {
                        case "MSG":
                        case "MODE":
                            str = msgstr;
                            type = 0;
                            break;
                        case "WARNING":
                            str = msgstr;
                            type = 1;
                            break;
                        case "ALARM":
                            str = msgstr;
                            type = 2;
                            break;
                        case "WARNING OFF":
                            str = "Отмена:" + msgstr;
                            type = 0;
                            break;
                        case "ALARM OFF":
                            str = "Отмена аварии:" + msgstr;
                            type = 0;
                            break;
                        default:
                            continue;
                    }
                    logDateTime = DateTime.FromFileTime(amsg.pubDate);
                    ListViewItem listItem = new ListViewItem(
                        new string[] { "", n.ToString(), str, logDateTime.ToString("HH:mm:ss dd.MM.yyyy") }, type);

                    this.Invoke((MethodInvoker)delegate
                    {
                        listViewMessages.Items.Add(listItem);
                    });
                    n--;
                }
                this.Invoke((MethodInvoker)delegate
                {
                    listViewMessages.EndUpdate();
                });
            }
            catch (Exception ex)
            {
                Log.debugInfo("App.updateMessages - " + ex.ToString());
                Log.logError("Ошибка чтения журнала событий: " + ex.Message);
            }
        }
                

        /// <summary>
        /// Fills the log list and shows the starting mode now that the window has a handle.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            updateMessages();
            // the constructor's setVisualMode ran before the window existed, so the first mode is shown here
            setVisualMode(Global.connect);
        }                                   

        private void timerService_Tick(object sender, EventArgs e)
        {
        }

        private void TimerAbort_Tick(object sender, EventArgs e)
        {
            Global.askOnClose = false;
            throw new Exception("Неизвестная ошибка");
        }

        /// <summary>
        /// Draws ten marker squares, 22 px apart, matching the 22 px spacing of the statistics
        /// rows. The red channel is fixed at 220 and green falls by 22 per row. Row 0 uses green
        /// 220 with a highlight line at green 235 (220 + 15). Row 9 uses green 22 with the line at
        /// 136 (22 + 114). Each brush and pen is disposed inside the loop.
        /// </summary>
        void initPictureBoxTools(Graphics srcGraphics)
        {
            Bitmap bmp = new Bitmap(pictureBox1.Width, pictureBox1.Height, srcGraphics);
            Graphics gfx = Graphics.FromImage(bmp);
            for (int i = 0; i < 10; i++)
            {
                int yClr = 220 - 22 * i;
                int deltaRectY = (250 - yClr) / 2;

                Brush _brush = new SolidBrush(Color.FromArgb(220, yClr, 20));
                Pen pen1 = new Pen(Color.FromArgb(190, 180, 160));
                Pen pen2 = new Pen(Color.FromArgb(240, yClr + deltaRectY, 22), 2);
                gfx.FillRectangle(_brush, 5, 5 + 22 * i, 12, 12);
                gfx.DrawRectangle(pen1, 4, 4 + 22 * i, 13, 13);
                gfx.DrawLine(pen2, 5, 7 + 22 * i, 17, 7 + 22 * i);
                _brush.Dispose();
                pen1.Dispose();
                pen2.Dispose();
            }
            gfx.Dispose();
            pictureBox1.Image = bmp;
        }
        /// <summary>
        /// Builds the bitmap on the first paint only. Assigning pictureBox1.Image causes another
        /// paint, and the flag stops that paint from drawing the bitmap again.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            Graphics srcGraphics = e.Graphics;
            if (!_isPictureboxInit)
            {
                initPictureBoxTools(srcGraphics);
                _isPictureboxInit = true;                
            }
        }
    }
}
