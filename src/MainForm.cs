/*
 * Writes a selected ISO image byte for byte onto a whole USB disk from a Windows Forms window. At
 * load it lists removable drives, found through WMI on a short-lived helper thread, and collects
 * .iso files under the current directory (or its parent) whose ISO 9660 volume label is one of two
 * accepted labels. The Start button checks that source and target drives differ, asks for
 * confirmation and compares the disk size with the image size. WriteIsoFileBinaryDD then maps the
 * drive letter to a physical disk index, wipes that disk with a diskpart script and runs dd on the
 * raw disk path. StartExecute runs each tool while pumping window messages, and the stderr handler
 * turns dd progress into a percentage using lNewIsoFileSize and stores error text in
 * strDDErrorText, which the click handler reads afterwards. Device-change messages rebuild the
 * destination list while auto-update is on, and failures are appended to PrepareStick.log.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Security.Principal;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Threading;

using DiscUtils.Iso9660;
using DiscUtils;

namespace UDC2Stick
{
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Full paths of the accepted ISO files, kept parallel to comboBox_SourceFile's items so a
        /// selected index maps straight to its path.
        /// </summary>
        ArrayList arrIsofileItems = new ArrayList();

        /// <summary>
        /// Runs the WMI drive queries on a separate thread; callers set strCaption, start DoWork,
        /// join the thread, and then read the public fields.
        /// </summary>
        public class Worker
        {
            /// <summary>
            /// Set only by the caption lookup; when several logical disks match, the last DeviceID
            /// seen is kept.
            /// </summary>
            public string strDriveletter;
            public string strCaption;

            /// <summary>
            /// Root paths such as "E:\" and their volume labels, filled pairwise so index i in both
            /// lists refers to the same logical disk.
            /// </summary>
            public ArrayList strUSBDrives = new ArrayList();
            public ArrayList strUSBVolumeLabel = new ArrayList();

            /// <summary>
            /// With a non-empty caption it resolves that USB disk to a drive letter; with an empty
            /// caption it fills the two parallel lists with every removable logical disk.
            /// </summary>
            public void DoWork()
            {
                try
                {
                    if (strCaption != string.Empty)
                    {
                        // Doubles backslashes and escapes single quotes so the caption can sit
                        // inside the quoted WQL string literal.
                        string strEscapedCaption = (strCaption ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
                        ManagementObjectSearcher usbDiskSearcher = new ManagementObjectSearcher(
                            "select * from Win32_DiskDrive where InterfaceType='USB' and Caption='" + strEscapedCaption + "'");
                        // Walks disk, then its partitions, then each partition's logical disks,
                        // following the two WMI association classes.
                        foreach (ManagementObject usbDisk in usbDiskSearcher.Get())
                        {
                            foreach (ManagementObject part in new ManagementObjectSearcher(
                                "ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + (usbDisk["DeviceID"]) +
                                "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition"
                             ).Get())
                            {
                                foreach (ManagementObject logical in new ManagementObjectSearcher(
                                    "ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + (part["DeviceID"]) +
                                    "'} WHERE AssocClass = Win32_LogicalDiskToPartition").Get())
                                {
                                    foreach (PropertyData value in logical.Properties)
                                    {
                                        if (value.Name.ToUpper() == "DEVICEID")
                                        {
                                            strDriveletter = value.Value.ToString();
                                        }
                                    }
                                }
                            }
                        } // end foreach

                        // Keeps the caption lookup from also running the removable-drive listing
                        // below.
                        return;
                    }

                    // DriveType 2 selects removable logical disks.
                    ManagementObjectSearcher diskSearcher = new ManagementObjectSearcher("select * from Win32_LogicalDisk where DriveType=2");
                    foreach (ManagementObject logicalDisk in diskSearcher.Get())
                    {
                        foreach (PropertyData value in logicalDisk.Properties)
                        {
                            try
                            {
                                // Name arrives without a trailing separator ("E:"), so a backslash
                                // is appended to form "E:\".
                                if (value.Name == "Name")
                                {
                                    strUSBDrives.Add(value.Value.ToString() + "\\");
                                }
                                if (value.Name == "VolumeName")
                                {
                                    // A disk without a label still gets an empty entry, so the
                                    // label list stays the same length as the drive list.
                                    if (value.Value != null)
                                        strUSBVolumeLabel.Add(value.Value.ToString());
                                    else
                                        strUSBVolumeLabel.Add("");
                                }
                            }
                            catch { }
                        }
                    } // end foreach
                }
                catch (Exception e)
                {
                    // Errors are shown from the worker thread itself, and the lists keep whatever
                    // was added before the failure.
                    MessageBox.Show(e.Message+"\n"+strCaption);
                }
            } // end DoWork()
        };  // end class Worker

        /// <summary>
        /// Windows message sent when devices are added or removed, handled in WndProc.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;

        /// <summary>
        /// Relative name, so the script is written to and deleted from the current working
        /// directory.
        /// </summary>
        string strFileNameDiskpartScript = "DiskpartScript.txt";

        /// <summary>
        /// Full path of the chosen ISO, set by the Start button handler.
        /// </summary>
        private string strSourceUSB;
        /// <summary>
        /// First three characters of the destination combo entry, for example "E:\" from
        /// "E:\STICK".
        /// </summary>
        private string strTargetUSB;
        /// <summary>
        /// True while RefreshComboBoxItems rebuilds the list, so a device-change message handled
        /// during the rebuild does not start another one.
        /// </summary>
        private bool _loading;
        private bool bAutoUpdate;
        /// <summary>
        /// Image size in bytes, set before the write starts; p_ErrorDataReceived divides by it to
        /// get the progress percentage.
        /// </summary>
        private long lNewIsoFileSize;
        /// <summary>
        /// When set, the taller window shows DebugTextBox and every step and tool output line is
        /// echoed there.
        /// </summary>
        private bool bDebugRun;
        /// <summary>
        /// Last "Error..." text seen in dd output; any non-empty value makes the write count as
        /// failed.
        /// </summary>
        private string strDDErrorText = string.Empty;
        /// <summary>
        /// Incremented on every stderr callback; StartExecute watches it to tell when late output
        /// has stopped.
        /// </summary>
        private long lStderrLines;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.ComponentModel.BackgroundWorker BackgroundWorker_Copy;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshUSBDevicelistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem howToUseToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem AutoUpdateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licensesToolStripMenuItem;
        private System.Windows.Forms.Label Text_folder;
        private System.Windows.Forms.TextBox DebugTextBox;
        private System.Windows.Forms.ComboBox comboBox_SourceFile;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label Text_Filecopy;
        private System.Windows.Forms.ProgressBar ProgressBar_FileCopy;
        private System.Windows.Forms.Button IDC_BUTTON_COPYFILES;
        private System.Windows.Forms.ComboBox IDC_COMBO_DESTUSBDEVICE;
        private System.Windows.Forms.Label Text_Destination;

        public MainForm(bool bDebug)
        {
            // Stored before InitializeComponent so MainForm_Load can choose the window height from
            // it.
            bDebugRun = bDebug;
            InitializeComponent();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void WndProc(ref Message m)
        {
            // Device-change messages trigger a list rebuild only when auto-update is on and no
            // rebuild is already running; every message still reaches base.WndProc.
            if ((m.Msg == WM_DEVICECHANGE) && (!_loading))
            {
                if (bAutoUpdate)
                {
                    RefreshComboBoxItems();
                }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Appends a blank line with the current date and time, then the indented message, without
        /// a trailing newline.
        /// </summary>
        public void WriteLog(string message, TextWriter logfile)
        {
            // Write to the file:
            logfile.WriteLine("\r\n{0} - {1}", DateTime.Now.ToLongDateString(),
                DateTime.Now.ToLongTimeString());
            // Write to the file:
            logfile.Write("  {0}", message);
        }

        // About
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About aboutDlg = new About();
            aboutDlg.ShowDialog();
        }

        /// <summary>
        /// Keeps the tail of a long path and prefixes "[ ... ]" so the result is exactly iSize
        /// characters; for an 80-character path and iSize 65 it removes 80 - 65 + 7 = 22 leading
        /// characters, leaving 58, and the 7-character marker brings it to 65.
        /// </summary>
        private string CreateShortPathForIsofile(string strIsofile, int iSize)
        {
            string shortPath = strIsofile;
            string strShortener = "[ ... ]";
            if (strIsofile.Length > iSize)
            {
                shortPath = strIsofile.Remove(0, strIsofile.Length - iSize + strShortener.Length);
                shortPath = shortPath.Insert(0, strShortener);
            }
            return shortPath;
        }

        /// <summary>
        /// Fills the destination combo from a Worker run on its own thread; Join blocks the UI
        /// thread until WMI answers, so the status text is set and painted first.
        /// </summary>
        private void FillInUDC_Name_Win10()
        {
            string strtmp = toolStripStatusLabel.Text;
            toolStripStatusLabel.Text = "Updating USB-Devicelist";
            this.Refresh();

            // Thread mit Instanz des Arbeiter-Objektes erzeugen
            // über den Nonparameterized ThreadStart Delegaten wird die zu startende Methode angegeben
            Worker workerObject = new Worker();
            workerObject.strCaption = "";
            Thread workerThread = new Thread(workerObject.DoWork);
            // Thread starten
            workerThread.Start();
            // warten bis der Arbeiter-Thread tot ist
            workerThread.Join();

            // Relies on strUSBDrives and strUSBVolumeLabel having equal length, because both are
            // indexed with the same i.
            for (int i = 0; i < workerObject.strUSBDrives.Count; i++)
            {
                if (bDebugRun)
                {
                    InsertTextDebugBox("FillInUDC_Name_Win10->workerObject.strUSBDrives: " + workerObject.strUSBDrives[i].ToString());
                    InsertTextDebugBox("FillInUDC_Name_Win10->workerObject.strUSBVolumeLabel: " + workerObject.strUSBVolumeLabel[i].ToString());
                }

                // A:\ and B:\ are never offered as targets.
                if (workerObject.strUSBDrives[i].ToString() != "A:\\" && workerObject.strUSBDrives[i].ToString() != "B:\\")
                {
                    IDC_COMBO_DESTUSBDEVICE.Items.Add(workerObject.strUSBDrives[i].ToString() + workerObject.strUSBVolumeLabel[i].ToString());
                }

                // Auto-Select Buildpath
                if (workerObject.strUSBDrives[i].ToString() != System.IO.Path.GetPathRoot(Process.GetCurrentProcess().MainModule.FileName))
                {
                    if (IDC_COMBO_DESTUSBDEVICE.SelectedIndex < 0)
                    {
                        // FindString does a prefix match on the same drive-plus-label text that
                        // was added above; for A:\ or B:\, which were not added, it yields -1 and
                        // nothing is selected.
                        IDC_COMBO_DESTUSBDEVICE.SelectedIndex = IDC_COMBO_DESTUSBDEVICE.FindString(workerObject.strUSBDrives[i].ToString() + workerObject.strUSBVolumeLabel[i].ToString());
                    }
                }
            }
            // own thread release
            workerObject = null;
            workerThread = null;

            // Restores whatever status text was shown before the refresh.
            toolStripStatusLabel.Text = strtmp;
            this.Refresh();
        } // end

        /// <summary>
        /// Returns the major Windows version reported by Environment.OSVersion for NT-based
        /// platforms, and 0 for any other platform.
        /// </summary>
        private int WhichOS()
        {
            int iOSVersion = 0;
            // Get OS information
            OperatingSystem os = System.Environment.OSVersion;
            //Assing OS information to new variable
            Version vs = os.Version;
            //Check if OS is Windows NT based
            if (os.Platform == PlatformID.Win32NT)
            {
                // Get windows version
                iOSVersion = vs.Major;
            }
            return iOSVersion;
        }

        private bool IsOSVistaAndHigher()
        {
            // Major version 6 or higher counts as Vista or later.
            if (WhichOS() >= 6)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called from the process output thread, so it re-enters itself on the UI thread through
        /// Invoke; the value must lie within 0 and the bar's Maximum of 100.
        /// </summary>
        private void SetProgressBar(int iProgress)
        {
            if (ProgressBar_FileCopy.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => SetProgressBar(iProgress)));
                return;
            }

            ProgressBar_FileCopy.Value = iProgress;
            ProgressBar_FileCopy.Refresh();
        }

        /// <summary>
        /// Runs a tool with no window and returns its exit code; with redirect true both output
        /// streams go line by line to the two handlers below.
        /// </summary>
        public int StartExecute(string WorkingDirectory, string FileName, string Arguments, bool redirect)
        {
            Process p = new Process();
            p.StartInfo.FileName = FileName;
            p.StartInfo.WorkingDirectory = WorkingDirectory;
            p.StartInfo.Arguments = Arguments;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            p.StartInfo.ErrorDialog = false;
            p.StartInfo.CreateNoWindow = true;
            p.EnableRaisingEvents = true;
            p.StartInfo.RedirectStandardError = redirect;
            p.StartInfo.RedirectStandardOutput = redirect;
            p.StartInfo.UseShellExecute = false;
            p.OutputDataReceived += new DataReceivedEventHandler(p_OutputDataReceived);
            p.ErrorDataReceived += new DataReceivedEventHandler(p_ErrorDataReceived);
            p.Exited += new EventHandler(p_Exited);
            p.Start();
            if (redirect)
            {
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
            }
            // Polls instead of blocking so the window keeps painting and the synchronous Invoke
            // calls made by the output handlers can run on this UI thread.
            while (!p.HasExited) { Thread.Sleep(50); Application.DoEvents(); }

            // Exit code is read before the settle wait and before Dispose.
            Int32 TempExitCode = p.ExitCode;
            // After exit, wait in 500 ms windows (10 × 50 ms) until a whole window passes with no
            // new stderr line, so late progress and error lines are handled before the exit code
            // is returned. Only stderr lines advance lStderrLines.
            long lStderrLinesSeen = lStderrLines;
            for (int i = 0; i < 10; i++) { Thread.Sleep(50); Application.DoEvents(); }
            while (lStderrLinesSeen != lStderrLines)
            {
                lStderrLinesSeen = lStderrLines;
                for (int i = 0; i < 10; i++) { Thread.Sleep(50); Application.DoEvents(); }
            }
            // Disposing here ends output callbacks, which is why the settle wait above comes
            // first.
            p.Dispose();
            return TempExitCode;
        }

        void p_Exited(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Parses dd progress from stderr and records error text; it runs on a thread-pool thread,
        /// so UI updates go through Invoke.
        /// </summary>
        void p_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Counts every callback, including the final one with null Data that marks end of
            // stream.
            lStderrLines++;
            long lCopied = 0;
            double dProgress = 0;
            if (e != null && e.Data != null)
            {
                if (bDebugRun)
                {
                    InsertTextDebugBox(e.Data);
                }

                // A line counts as progress when it contains "M" and not "records"; after "M",
                // dots and commas are removed, the rest must parse as a whole number of MiB,
                // otherwise the line is skipped.
                if (e.Data.Contains("M") && !e.Data.Contains("records"))
                {
                    // get value from data
                    string strCopiedMiB = e.Data;
                    strCopiedMiB = strCopiedMiB.Replace("M", "");
                    strCopiedMiB = strCopiedMiB.Replace(".", "");
                    strCopiedMiB = strCopiedMiB.Replace(",", "");
                    if (long.TryParse(strCopiedMiB, out lCopied))
                    {
                        // Example: "123M" gives 123 * 1048576 bytes; with a 246 MiB image that is
                        // 50 percent, rounded by Convert.ToInt16.
                        lCopied = lCopied * 1024 * 1024;
                        dProgress = ((double)lCopied / lNewIsoFileSize) * 100;
                        SetProgressBar(Convert.ToInt16(dProgress));
                    }
                }

                // Error detection
                if (e.Data.Contains("Error"))
                {
                    // Keeps the text from the first "Error" to the end of the line, so "dd: Error
                    // writing" becomes "Error writing"; a later error line replaces an earlier
                    // one.
                    strDDErrorText = e.Data.Substring(e.Data.IndexOf("Error"), e.Data.Length - e.Data.IndexOf("Error"));
                }

            }
        } // p_ErrorDataReceived

        void p_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e != null && e.Data != null)
            {
                if (bDebugRun)
                {
                    InsertTextDebugBox(e.Data);
                }
                // Error detection
                if (e.Data.Contains("Error"))
                {
                    // Same error capture as the stderr handler, for lines dd writes to stdout.
                    strDDErrorText = e.Data.Substring(e.Data.IndexOf("Error"), e.Data.Length - e.Data.IndexOf("Error"));
                }
            }
        } //  p_OutputDataReceived()

        /// <summary>
        /// Maps the target drive letter to a physical disk index, cleans that disk with diskpart
        /// and writes the image with dd; returns false if the target is not a USB disk, diskpart
        /// exits non-zero, dd exits above zero or dd printed error text.
        /// </summary>
        private bool WriteIsoFileBinaryDD()
        {
            bool bRC = true;
            toolStripStatusLabel.Text = "Getting USB informations";
            if (bDebugRun)
            {
                InsertTextDebugBox("WriteIsoFileBinaryDD()");
            }
            string strIndex = string.Empty;
            string strCaption = string.Empty;
            string strDriveletter = string.Empty;
            string strHWId = string.Empty;
            string strDescription = string.Empty;
            string strDeviceId = string.Empty;
            string strModel = string.Empty;

            // get 'Index' from Win32_DiskDrive for selected 'USB Driveletter'
            bool bFound = false;
            // LIKE 'USB%' matches any interface type beginning with USB.
            ManagementObjectSearcher usbDiskSearcher = new ManagementObjectSearcher(
                "SELECT * FROM " + "Win32_DiskDrive" + " WHERE InterfaceType LIKE 'USB%'");
            foreach (ManagementObject usbdisk in usbDiskSearcher.Get())
            {
                // Stops once a disk has matched, so strIndex and the other fields keep that disk's
                // values.
                if (usbdisk == null || bFound)
                {
                    break;
                }
                strIndex = usbdisk.GetPropertyValue("Index").ToString();
                strCaption = (string)usbdisk.GetPropertyValue("Caption");
                strDescription = (string)usbdisk.GetPropertyValue("Description");
                strDeviceId = (string)usbdisk.GetPropertyValue("DeviceID");
                strModel = (string)usbdisk.GetPropertyValue("Model");

                if (strTargetUSB.IndexOf(strCaption) > -1)
                {
                    break;
                }

                foreach (ManagementObject part in
                    new ManagementObjectSearcher("ASSOCIATORS OF " +
                        "{Win32_DiskDrive.DeviceID='" + (usbdisk.Properties["DeviceID"].Value) +
                        "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition").Get()
                        )
                {
                    if (part != null && !bFound)
                    {

                        foreach (ManagementObject Logical in
                            new ManagementObjectSearcher("ASSOCIATORS OF " +
                                "{Win32_DiskPartition.DeviceID='" + (part["DeviceID"]) +
                                "'} WHERE AssocClass = Win32_LogicalDiskToPartition").Get()
                        )
                        {
                            strDriveletter = Logical["Name"].ToString();
                            // Compares the first two characters of strTargetUSB ("E:") with the
                            // logical disk's Name, which has the same form.
                            if (strTargetUSB.Substring(0, 2) == strDriveletter)
                            {
                                if (bDebugRun)
                                {
                                    InsertTextDebugBox("Win32_DiskDrive->Description: " + strDescription);
                                    InsertTextDebugBox("Win32_DiskDrive->DeviceId: " + strDeviceId);
                                    InsertTextDebugBox("Win32_DiskDrive->Model: " + strModel);
                                }
                                bFound = true;
                                break;
                            }
                        }
                    }
                }
            } // end foreach

            // Without a match strIndex names the last USB disk seen, not the selected drive.
            if (!bFound)
            {
                MessageBox.Show("The Target USB-Device " + strTargetUSB + "\n is no USB disk", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            int iError = 0;
            try
            {
                // Create HW-Id
                strHWId = "\\\\?\\Device\\Harddisk" + strIndex + @"\Partition0";
                if (bDebugRun)
                {
                    InsertTextDebugBox("HW-ID: " + strHWId);
                    InsertTextDebugBox("Executing diskpart ...");
                }

                toolStripStatusLabel.Text = "Creating partition on target device";

                // The script selects the disk by its WMI Index and runs clean, which removes the
                // disk's partition table.
                System.IO.File.WriteAllText(strFileNameDiskpartScript,
                    "select disk " + strIndex + "\nclean");

                // The same script runs twice; only the exit code of the second run is checked.
                iError = StartExecute(System.IO.Directory.GetCurrentDirectory(), "diskpart.exe", "/S " + strFileNameDiskpartScript, false);

                iError = StartExecute(System.IO.Directory.GetCurrentDirectory(), "diskpart.exe", "/S " + strFileNameDiskpartScript, false);

                // A failed diskpart only marks the result false; execution still continues to the
                // dd step.
                if (iError != 0)
                {
                    TextWriter tw = File.AppendText("PrepareStick.log");
                    try
                    {
                        string logmessage = "diskpart.exe exitcode: " + iError.ToString();
                        WriteLog(logmessage, tw);
                    }
                    finally
                    {
                        tw.Dispose();
                    }

                    MessageBox.Show("Partition failed on USB Stick", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bRC = false;
                }

                if (bDebugRun)
                {
                    InsertTextDebugBox(GetErrorTextDiskpart(iError));
                }

                // 'dd' execution
                // Waits 5 seconds before the script is deleted and dd opens the disk.
                Thread.Sleep(5000);
                System.IO.File.Delete(strFileNameDiskpartScript);

                if (bDebugRun)
                {
                    InsertTextDebugBox("'dd' commandline: dd.exe if=\"" + strSourceUSB + "\" of=" + strHWId + " bs=1M --progress");
                    InsertTextDebugBox("starting dd ...");
                }

                toolStripStatusLabel.Text = "Copying ...";

                strDDErrorText = string.Empty;
                // Runs dd through cmd.exe with 1 MiB blocks and --progress so stderr carries the
                // progress lines parsed in p_ErrorDataReceived.
                iError = StartExecute(System.IO.Directory.GetCurrentDirectory(), "cmd.exe", "/C dd.exe if=\"" + strSourceUSB + "\" of=" + strHWId + " bs=1M --progress", true);
                if (iError > 0)
                {
                    MessageBox.Show("'dd' returns Error: " + iError.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bRC = false;
                }

                // Error text from dd fails the write even when its exit code is zero.
                if (strDDErrorText != string.Empty)
                {
                    bRC = false;
                }

                if (bDebugRun)
                {
                    InsertTextDebugBox("WriteIsoFileBinaryDD(): 'dd' Errotext: " + strDDErrorText);
                    InsertTextDebugBox("WriteIsoFileBinaryDD(): 'dd' complete");
                    InsertTextDebugBox("WriteIsoFileBinaryDD(): 'dd' Returnvalue: " + iError.ToString());
                }
            }
            catch (Exception exp)
            {
                TextWriter tw = File.AppendText("PrepareStick.log");
                try
                {
                    string logmessage = "Exception from WriteIsoFileBinaryDD() - Exitcode: " + iError;
                    WriteLog(logmessage, tw);
                }
                finally
                {
                    tw.Dispose();
                }

                MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return (bRC);
        }

        /// <summary>
        /// Sets the window height to show or hide the debug box, titles the window after the
        /// executable, fills the destination list and looks for usable ISO files.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            if (bDebugRun)
            {
                // 651 pixels reaches the debug box placed at y 307; 360 cuts the window off above
                // it.
                Height = 651;
            }
            else
            {
                Height = 360;
            }

            comboBox_SourceFile.Items.Clear();
            arrIsofileItems.Clear();

            string strAppName;
            string strAppPath = Application.ExecutablePath;

            if (strAppPath != string.Empty)
            {
                // Takes the text between the last backslash and ".EXE", so
                // "C:\Tools\UDC2Stick.exe" gives "UDC2Stick"; the match ignores case.
                strAppName = strAppPath.Substring(strAppPath.LastIndexOf(@"\") + 1, strAppPath.ToUpper().IndexOf(".EXE") - strAppPath.LastIndexOf(@"\") - 1);
                Text = strAppName;
            }

            bAutoUpdate = true;
            toolStripStatusLabel.Text = "";
            AutoUpdateToolStripMenuItem.Checked = bAutoUpdate;

            FillInUDC_Name_Win10();
            ProgressBar_FileCopy.Enabled = false;

            // SetFolder returns 1 when at least one accepted image was added and 0 otherwise,
            // including on search errors.
            int iRC = SetFolder();
            if (iRC == 0)
            {
                IDC_BUTTON_COPYFILES.Enabled = false;
                // The placeholder has no partner in arrIsofileItems, which is why the Start button
                // is disabled in this case.
                comboBox_SourceFile.Items.Add("\"VALBEDOR Isofile\" not found");
                comboBox_SourceFile.SelectedIndex = comboBox_SourceFile.FindString("\"VALBEDOR Isofile\" not found");
            }
            else
            {
                if (iRC == 1)
                {
                    comboBox_SourceFile.SelectedIndex = 0;
                }
            }

            return;
        }

        /// <summary>
        /// Appends one line to DebugTextBox, hopping to the UI thread when called from a process
        /// output thread.
        /// </summary>
        private void AppendTextDebug(string strText)
        {
            if (DebugTextBox.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => AppendTextDebug(strText)));
                return;
            }

            DebugTextBox.AppendText(strText + Environment.NewLine);
            DebugTextBox.Update();
        }
        private void InsertTextDebugBox(string strText)
        {
            AppendTextDebug(strText);
        }

        /// <summary>
        /// Opens the image read-only with DiscUtils' ISO 9660 reader and accepts it only when the
        /// volume label equals one of the two accepted labels; unreadable files show an error and
        /// return false.
        /// </summary>
        private bool IsVALBEDORIsoFile(string strIsofile)
        {
            bool bVALBEDORFormat = false;
            try
            {
                using (FileStream isoStream = File.Open(strIsofile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    CDReader cd = new CDReader(isoStream, true, true);

                    if (cd.VolumeLabel == "VALBEDOR_UDC_TO" || cd.VolumeLabel == "VALBEDOR_OSC_TO")
                    {
                        return true;
                    }
                } // VALBEDOR Isofile access
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return (bVALBEDORFormat);
        }

        /// <summary>
        /// Searches the current directory tree for *.iso, and the parent directory tree when none
        /// are found; each accepted image is added shortened to the combo and with its full path to
        /// arrIsofileItems, in the same order.
        /// </summary>
        private int SetFolder()
        {
            int iRC = 0;
            string curDir = System.IO.Directory.GetCurrentDirectory();
            FileInfo isoFileInfo;
            string[] isoFiles = null;
            try
            {
                isoFiles = System.IO.Directory.GetFiles(curDir, "*.iso", System.IO.SearchOption.AllDirectories);
                // The parent search runs only when the current tree has no .iso files at all, not
                // when it has files that are later rejected.
                if (isoFiles.Length == 0)
                    isoFiles = System.IO.Directory.GetFiles(curDir + "\\..", "*.iso", System.IO.SearchOption.AllDirectories);
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (System.IO.IOException)
            {
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return 0;
            }

            // Access and IO errors leave isoFiles null, which is reported as no image found.
            if (isoFiles == null)
            {
                return iRC;
            }

            foreach (string isoFile in isoFiles)
            {
                // Contains matches ".iso" anywhere in the path, not only at the end.
                if (isoFile.Contains(".iso"))
                {
                    isoFileInfo = new FileInfo(isoFile);
                    if (IsVALBEDORIsoFile(isoFileInfo.FullName))
                    {
                        comboBox_SourceFile.Items.Add(CreateShortPathForIsofile(isoFileInfo.FullName, 65));
                        arrIsofileItems.Add(isoFileInfo.FullName);
                        iRC = 1;
                    }
                }
            }
            return iRC;
        }

        /// <summary>
        /// Maps diskpart exit codes 0 to 5 to text; any other code gives an empty string.
        /// </summary>
        private string GetErrorTextDiskpart(int iErrorCode)
        {
            string rc = string.Empty;
            switch (iErrorCode)
            {
                case 0:
                    {
                        rc = "No error occurred. The entire script ran without failure.";
                    }
                    break;
                case 1:
                    {
                        rc = "A fatal exception occurred. There may be a serious problem.";
                    }
                    break;
                case 2:
                    {
                        rc = "The arguments specified on a Diskpart command line were incorrect.";
                    }
                    break;
                case 3:
                    {
                        rc = "Diskpart was unable to open the specified script or output file.";
                    }
                    break;
                case 4:
                    {
                        rc = "One of the services Diskpart uses returned a failure.";
                    }
                    break;
                case 5:
                    {
                        rc = "A command syntax error occurred. The script failed because an object was improperly selected or was invalid for use with that command.";
                    }
                    break;
            }
            return (rc);
        }

        /// <summary>
        /// Maps codes 1 to 10 to fixed messages and formats any other code as "Errorcode: N".
        /// </summary>
        private string GetErrorText(int iErrorCode)
        {
            string rc = string.Empty;
            switch (iErrorCode)
            {
                case 1:
                    {
                        rc = "Incorrect function.";
                    }
                    break;
                case 2:
                    {
                        rc = "The system cannot find the file specified.";
                    }
                    break;
                case 3:
                    {
                        rc = "The system cannot find the path specified.";
                    }
                    break;
                case 4:
                    {
                        rc = "The system cannot open the file.";
                    }
                    break;
                case 5:
                    {
                        rc = "Access is denied.";
                    }
                    break;
                case 6:
                    {
                        rc = "The handle is invalid.";
                    }
                    break;
                case 7:
                    {
                        rc = "The storage control blocks were destroyed.";
                    }
                    break;
                case 8:
                    {
                        rc = "Not enough storage is available to process this command.";
                    }
                    break;
                case 9:
                    {
                        rc = "The storage control block address is invalid.";
                    }
                    break;
                case 10:
                    {
                        rc = "The environment is incorrect.";
                    }
                    break;
                default:
                    {
                        rc = "Errorcode: " + iErrorCode.ToString();
                    }
                    break;
            }
            return (rc);
        }

        /// <summary>
        /// True enables and false disables the Start button and both combo boxes together, with an
        /// immediate repaint of the combos.
        /// </summary>
        private void EnableDisableCopyControls(bool bDirection)
        {
            if (bDirection == true)
            {
                IDC_BUTTON_COPYFILES.Enabled = true;
                IDC_COMBO_DESTUSBDEVICE.Enabled = true;
                IDC_COMBO_DESTUSBDEVICE.Update();
                comboBox_SourceFile.Enabled = true;
                comboBox_SourceFile.Update();
            }
            else
            {
                IDC_BUTTON_COPYFILES.Enabled = false;
                IDC_COMBO_DESTUSBDEVICE.Enabled = false;
                IDC_COMBO_DESTUSBDEVICE.Update();
                comboBox_SourceFile.Enabled = false;
                comboBox_SourceFile.Update();
            }
        }

        /// <summary>
        /// Validates the selection, checks the image fits on the target disk, runs the write and
        /// reports the outcome; the controls stay disabled throughout because the message pumping
        /// in StartExecute could otherwise start a second run.
        /// </summary>
        private void IDC_BUTTON_COPYFILES_Click(object sender, EventArgs e)
        {
            if (IDC_COMBO_DESTUSBDEVICE.Text == string.Empty)
            {
                return;
            }

            // SelectedIndex indexes arrIsofileItems because both lists were filled in the same
            // order in SetFolder.
            strSourceUSB = arrIsofileItems[comboBox_SourceFile.SelectedIndex].ToString();
            strTargetUSB = IDC_COMBO_DESTUSBDEVICE.Text.Substring(0, 3);

            // check identical drivelatter
            if (strTargetUSB == strSourceUSB.Substring(0, 3))
            {
                MessageBox.Show("Source and Destination has the same Driveletters", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Warning should'nt start with sourcedrive
            if (MessageBox.Show("All data on selected device " + IDC_COMBO_DESTUSBDEVICE.Text + " will be deleted! Do you want to continue?"
                , "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }

            // The file may have gone since it was listed at load.
            if (!System.IO.File.Exists(strSourceUSB))
            {
                MessageBox.Show("Choosed Isofile does not exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Controls stay disabled while the disk is checked and written. They are re-enabled on
            // the too-small and error paths and after the write.
            EnableDisableCopyControls(false);

            ulong ulPhysicalDriveSize = 0;
            long iNewIsoFileSize = 0;
            // check size USB  -> Isofile
            try
            {
                // get 'Index' from Win32_DiskDrive for selected 'USB Driveletter'
                string strDriveletter = string.Empty;
                bool bFound = false;
                ManagementObjectSearcher usbDiskSearcher = new ManagementObjectSearcher(
                    "SELECT * FROM " + "Win32_DiskDrive" + " WHERE InterfaceType LIKE 'USB%'");
                foreach (ManagementObject usbdisk in usbDiskSearcher.Get())
                {
                    if (usbdisk == null || bFound)
                    {
                        break;
                    }
                    // WMI reports Size as an unsigned 64-bit byte count, hence the cast to ulong.
                    ulPhysicalDriveSize = (ulong)usbdisk.GetPropertyValue("Size");

                    foreach (ManagementObject part in
                        new ManagementObjectSearcher("ASSOCIATORS OF " +
                            "{Win32_DiskDrive.DeviceID='" + (usbdisk.Properties["DeviceID"].Value) +
                            "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition").Get()
                            )
                    {
                        if (part != null && !bFound)
                        {
                            foreach (ManagementObject Logical in
                                new ManagementObjectSearcher("ASSOCIATORS OF " +
                                    "{Win32_DiskPartition.DeviceID='" + (part["DeviceID"]) +
                                    "'} WHERE AssocClass = Win32_LogicalDiskToPartition").Get()
                            )
                            {
                                if (Logical != null && !bFound)
                                {
                                    strDriveletter = Logical["Name"].ToString();
                                    if (strTargetUSB.Substring(0, 2) == strDriveletter)
                                    {
                                        bFound = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                } // end foreach


                FileInfo df = new FileInfo(strSourceUSB);

                iNewIsoFileSize = df.Length;
                // Must be set before the write starts, because the progress handler divides by it.
                lNewIsoFileSize = iNewIsoFileSize;
                if (bDebugRun)
                {
                    InsertTextDebugBox("Size Destination: " + (iNewIsoFileSize / 1024 / 1024).ToString() + "MB");
                    InsertTextDebugBox("Size Target: " + (ulPhysicalDriveSize / 1024 / 1024).ToString() + "MB");
                }
                // Example: a 4,000,000,000-byte disk and a 5,000,000,000-byte image stop here with
                // the not-enough-space message.
                if (ulPhysicalDriveSize < (ulong)iNewIsoFileSize)
                {
                    MessageBox.Show("The Target USB-Device " + strTargetUSB + "\n has not enough space available", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    EnableDisableCopyControls(true);
                    return;
                }
            }
            catch (Exception exp)
            {
                TextWriter tw = File.AppendText("PrepareStick.log");
                try
                {
                    string logmessage = "Exception from IDC_BUTTON_COPYFILES_Click():" +
                        "usb capacity: " + ulPhysicalDriveSize.ToString() + ",iso file size: " + iNewIsoFileSize.ToString();
                    WriteLog(logmessage, tw);
                }
                finally
                {
                    tw.Dispose();
                }
                // Logs the sizes seen so far, reports the error and restores the idle state.
                MessageBox.Show(exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                EnableDisableCopyControls(true);
                return;
            }

            // Manual refresh is disabled during the write so the destination list is not rebuilt
            // while the write runs.
            refreshUSBDevicelistToolStripMenuItem.Enabled = false;
            ProgressBar_FileCopy.Maximum = 100;


            bool bReturn = WriteIsoFileBinaryDD();

            // Either a false return or leftover dd error text counts as failure, is logged with
            // the progress value reached and is shown to the user.
            if (bReturn == false || strDDErrorText != string.Empty)
            {
                TextWriter tw = File.AppendText("PrepareStick.log");
                try
                {
                    string logmessage = "WriteIsoFileBinaryDD(): " + bReturn.ToString() +
                        "\r\n  strDDErrorText: " +
                        strDDErrorText +
                        "\r\n  progressBar: " + ProgressBar_FileCopy.Value.ToString();
                    WriteLog(logmessage, tw);
                }
                finally
                {
                    tw.Dispose();
                }

                MessageBox.Show("Duplication was NOT successful:\n" + strDDErrorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("Duplication process complete !", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            refreshUSBDevicelistToolStripMenuItem.Enabled = true;
            // reset progressbar
            ProgressBar_FileCopy.Value = 0;
            EnableDisableCopyControls(true);
            toolStripStatusLabel.Text = "";

            return;
        }

        /// <summary>
        /// Clears and rebuilds the destination list; _loading brackets the rebuild so WndProc skips
        /// device-change messages until it ends.
        /// </summary>
        private void RefreshComboBoxItems()
        {
            _loading = true;
            IDC_COMBO_DESTUSBDEVICE.Text = string.Empty;
            IDC_COMBO_DESTUSBDEVICE.Items.Clear();
            FillInUDC_Name_Win10();
            _loading = false;
            this.Refresh();
        }

        private void refreshUSBDevicelistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshComboBoxItems();
        }

        private void howToUseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelpDlg hlpdlg = new HelpDlg("help.txt");
            hlpdlg.ShowDialog();
        }

        /// <summary>
        /// The menu item also has CheckOnClick set; assigning Checked from the flag keeps the check
        /// mark equal to bAutoUpdate.
        /// </summary>
        private void AutoUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // toggle state
            if (bAutoUpdate)
            {
                bAutoUpdate = false;
            }
            else
            {
                bAutoUpdate = true;
            }
            AutoUpdateToolStripMenuItem.Checked = bAutoUpdate;
        }

        private void licensesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HelpDlg licdlg = new HelpDlg("license.txt");
            licdlg.ShowDialog();
        }

        /// <summary>
        /// Removes a diskpart script left in the working directory, for example when the window
        /// closes before the write step deletes it.
        /// </summary>
        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (System.IO.File.Exists(strFileNameDiskpartScript))
            {
                try
                {
                    System.IO.File.Delete(strFileNameDiskpartScript);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container when disposing is true, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the File, View and Help menus, the Source and Destination group boxes, the status
        /// strip and the debug text box, and wires the menu, button, load and closing handlers; the
        /// debug box sits at y 307, the area that MainForm_Load's height choice shows or cuts off.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.MenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshUSBDevicelistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AutoUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licensesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.howToUseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBox_SourceFile = new System.Windows.Forms.ComboBox();
            this.Text_folder = new System.Windows.Forms.Label();
            this.BackgroundWorker_Copy = new System.ComponentModel.BackgroundWorker();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.DebugTextBox = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Text_Filecopy = new System.Windows.Forms.Label();
            this.ProgressBar_FileCopy = new System.Windows.Forms.ProgressBar();
            this.IDC_BUTTON_COPYFILES = new System.Windows.Forms.Button();
            this.IDC_COMBO_DESTUSBDEVICE = new System.Windows.Forms.ComboBox();
            this.Text_Destination = new System.Windows.Forms.Label();
            this.MenuStrip.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            //
            // MenuStrip
            //
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.viewToolStripMenuItem,
                this.helpToolStripMenuItem});
            this.MenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new System.Drawing.Size(446, 24);
            this.MenuStrip.TabIndex = 0;
            this.MenuStrip.Text = "menuStrip1";
            //
            // fileToolStripMenuItem
            //
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            //
            // exitToolStripMenuItem
            //
            this.exitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem.Image")));
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeyDisplayString = "Alt + F4";
            this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            //
            // viewToolStripMenuItem
            //
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.refreshUSBDevicelistToolStripMenuItem,
                this.toolStripSeparator1,
                this.AutoUpdateToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.viewToolStripMenuItem.Text = "View";
            //
            // refreshUSBDevicelistToolStripMenuItem
            //
            this.refreshUSBDevicelistToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("refreshUSBDevicelistToolStripMenuItem.Image")));
            this.refreshUSBDevicelistToolStripMenuItem.Name = "refreshUSBDevicelistToolStripMenuItem";
            this.refreshUSBDevicelistToolStripMenuItem.ShortcutKeyDisplayString = "F5";
            this.refreshUSBDevicelistToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshUSBDevicelistToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.refreshUSBDevicelistToolStripMenuItem.Text = "Refresh USB-Devicelist";
            this.refreshUSBDevicelistToolStripMenuItem.Click += new System.EventHandler(this.refreshUSBDevicelistToolStripMenuItem_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(204, 6);
            //
            // AutoUpdateToolStripMenuItem
            //
            this.AutoUpdateToolStripMenuItem.CheckOnClick = true;
            this.AutoUpdateToolStripMenuItem.Name = "AutoUpdateToolStripMenuItem";
            this.AutoUpdateToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.AutoUpdateToolStripMenuItem.Text = "Auto-Update USB-Devicelist";
            this.AutoUpdateToolStripMenuItem.Click += new System.EventHandler(this.AutoUpdateToolStripMenuItem_Click);
            //
            // helpToolStripMenuItem
            //
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.licensesToolStripMenuItem,
                this.howToUseToolStripMenuItem,
                this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            //
            // licensesToolStripMenuItem
            //
            this.licensesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("licensesToolStripMenuItem.Image")));
            this.licensesToolStripMenuItem.Name = "licensesToolStripMenuItem";
            this.licensesToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.licensesToolStripMenuItem.Text = "Licenses";
            this.licensesToolStripMenuItem.Click += new System.EventHandler(this.licensesToolStripMenuItem_Click);
            //
            // howToUseToolStripMenuItem
            //
            this.howToUseToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("howToUseToolStripMenuItem.Image")));
            this.howToUseToolStripMenuItem.Name = "howToUseToolStripMenuItem";
            this.howToUseToolStripMenuItem.ShortcutKeyDisplayString = "F1";
            this.howToUseToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.howToUseToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.howToUseToolStripMenuItem.Text = "How to use ...";
            this.howToUseToolStripMenuItem.Click += new System.EventHandler(this.howToUseToolStripMenuItem_Click);
            //
            // aboutToolStripMenuItem
            //
            this.aboutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutToolStripMenuItem.Image")));
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.aboutToolStripMenuItem.Text = "About ...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.comboBox_SourceFile);
            this.groupBox1.Controls.Add(this.Text_folder);
            this.groupBox1.Location = new System.Drawing.Point(12, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(424, 60);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Source";
            //
            // comboBox_SourceFile
            //
            this.comboBox_SourceFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SourceFile.FormattingEnabled = true;
            this.comboBox_SourceFile.Location = new System.Drawing.Point(55, 27);
            this.comboBox_SourceFile.Name = "comboBox_SourceFile";
            this.comboBox_SourceFile.Size = new System.Drawing.Size(358, 21);
            this.comboBox_SourceFile.TabIndex = 6;
            //
            // Text_folder
            //
            this.Text_folder.AutoSize = true;
            this.Text_folder.Location = new System.Drawing.Point(10, 30);
            this.Text_folder.Name = "Text_folder";
            this.Text_folder.Size = new System.Drawing.Size(37, 13);
            this.Text_folder.TabIndex = 5;
            this.Text_folder.Text = "Isofile:";
            //
            // BackgroundWorker_Copy
            //
            this.BackgroundWorker_Copy.WorkerReportsProgress = true;
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.toolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 575);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(446, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 5;
            this.statusStrip1.Text = "statusStrip1";
            //
            // toolStripStatusLabel
            //
            this.toolStripStatusLabel.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabel.ForeColor = System.Drawing.Color.Blue;
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(25, 17);
            this.toolStripStatusLabel.Text = "XXX";
            //
            // DebugTextBox
            //
            this.DebugTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.DebugTextBox.BackColor = System.Drawing.Color.Black;
            this.DebugTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DebugTextBox.ForeColor = System.Drawing.Color.White;
            this.DebugTextBox.Location = new System.Drawing.Point(12, 307);
            this.DebugTextBox.Multiline = true;
            this.DebugTextBox.Name = "DebugTextBox";
            this.DebugTextBox.ReadOnly = true;
            this.DebugTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.DebugTextBox.Size = new System.Drawing.Size(422, 261);
            this.DebugTextBox.TabIndex = 6;
            this.DebugTextBox.TabStop = false;
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.Text_Filecopy);
            this.groupBox2.Controls.Add(this.ProgressBar_FileCopy);
            this.groupBox2.Controls.Add(this.IDC_BUTTON_COPYFILES);
            this.groupBox2.Controls.Add(this.IDC_COMBO_DESTUSBDEVICE);
            this.groupBox2.Controls.Add(this.Text_Destination);
            this.groupBox2.Location = new System.Drawing.Point(12, 92);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(424, 195);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Destination";
            //
            // Text_Filecopy
            //
            this.Text_Filecopy.AutoSize = true;
            this.Text_Filecopy.Location = new System.Drawing.Point(10, 135);
            this.Text_Filecopy.Name = "Text_Filecopy";
            this.Text_Filecopy.Size = new System.Drawing.Size(148, 13);
            this.Text_Filecopy.TabIndex = 5;
            this.Text_Filecopy.Text = "Progress of creating Bootstick";
            //
            // ProgressBar_FileCopy
            //
            this.ProgressBar_FileCopy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.ProgressBar_FileCopy.Location = new System.Drawing.Point(13, 154);
            this.ProgressBar_FileCopy.Name = "ProgressBar_FileCopy";
            this.ProgressBar_FileCopy.Size = new System.Drawing.Size(400, 23);
            this.ProgressBar_FileCopy.TabIndex = 6;
            //
            // IDC_BUTTON_COPYFILES
            //
            this.IDC_BUTTON_COPYFILES.Location = new System.Drawing.Point(13, 67);
            this.IDC_BUTTON_COPYFILES.Name = "IDC_BUTTON_COPYFILES";
            this.IDC_BUTTON_COPYFILES.Size = new System.Drawing.Size(400, 50);
            this.IDC_BUTTON_COPYFILES.TabIndex = 4;
            this.IDC_BUTTON_COPYFILES.Text = "Start writing process";
            this.IDC_BUTTON_COPYFILES.UseVisualStyleBackColor = true;
            this.IDC_BUTTON_COPYFILES.Click += new System.EventHandler(this.IDC_BUTTON_COPYFILES_Click);
            //
            // IDC_COMBO_DESTUSBDEVICE
            //
            this.IDC_COMBO_DESTUSBDEVICE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.IDC_COMBO_DESTUSBDEVICE.FormattingEnabled = true;
            this.IDC_COMBO_DESTUSBDEVICE.Location = new System.Drawing.Point(131, 25);
            this.IDC_COMBO_DESTUSBDEVICE.Name = "IDC_COMBO_DESTUSBDEVICE";
            this.IDC_COMBO_DESTUSBDEVICE.Size = new System.Drawing.Size(282, 21);
            this.IDC_COMBO_DESTUSBDEVICE.TabIndex = 1;
            //
            // Text_Destination
            //
            this.Text_Destination.AutoSize = true;
            this.Text_Destination.Location = new System.Drawing.Point(10, 29);
            this.Text_Destination.Name = "Text_Destination";
            this.Text_Destination.Size = new System.Drawing.Size(115, 13);
            this.Text_Destination.TabIndex = 0;
            this.Text_Destination.Text = "Destination USB-Stick:";
            //
            // MainForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 597);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.MenuStrip);
            this.Controls.Add(this.DebugTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuStrip;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MenuStrip.ResumeLayout(false);
            this.MenuStrip.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
