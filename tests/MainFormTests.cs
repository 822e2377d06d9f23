using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DiscUtils.Iso9660;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UDC2Stick.Tests
{
    /// <summary>
    /// Drives the real MainForm through its controls. Each test runs in a new folder Root/work;
    /// Root holds nothing else, so the search of the parent folder finds nothing by chance.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        const string Sticks = "1;E:;STICK;8004304896;Generic Flash Disk USB Device\n0;A:;;1474560;USB Floppy\n";
        readonly string oldDir = Directory.GetCurrentDirectory();
        /// <summary>
        /// The GUID in "N" format gives 32 hex digits with no dashes, so each instance gets its own
        /// folder.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "udc2stick-" + Guid.NewGuid().ToString("N"));
        readonly string work;

        public MainFormTests()
        {
            work = Path.Combine(root, "work");
            Directory.CreateDirectory(work);
            // Relative paths such as sticks.txt, own.iso and harddisk1.img resolve against this
            // folder, and the stub reads sticks.txt from the current directory.
            Directory.SetCurrentDirectory(work);
            // The stand-ins cmd.exe, diskpart.exe and dd.exe.
            string stubsBin = Path.GetFullPath(Path.Combine(SourceDir(), "..", "stubs", "bin"));
            string path = Environment.GetEnvironmentVariable("PATH");
            // PATH is prepended only once: later tests find stubsBin already at the front and
            // leave PATH as it is.
            if (!path.StartsWith(stubsBin))
                Environment.SetEnvironmentVariable("PATH", stubsBin + Path.PathSeparator + path);
        }

        public void Dispose()
        {
            // The current directory must move out of root before the delete, because Windows will
            // not remove a folder that is a process's current directory.
            Directory.SetCurrentDirectory(oldDir);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so sibling folders are
        /// found wherever the tests run.
        /// </summary>
        static string SourceDir([CallerFilePath] string file = "")
        {
            return Path.GetDirectoryName(file);
        }

        /// <summary>
        /// Builds an ISO 9660 image with the given volume label and one file, DATA.BIN, of size
        /// bytes. Each byte is (i * 7) cut to a byte, e.g. i = 40 gives 280, stored as 24.
        /// </summary>
        static void MakeIso(string path, string label, int size)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            CDBuilder builder = new CDBuilder();
            builder.VolumeIdentifier = label;
            builder.AddFile("DATA.BIN", Enumerable.Range(0, size).Select(i => (byte)(i * 7)).ToArray());
            builder.Build(path);
        }

        /// <summary>
        /// Show is not modal, so the call returns and the test keeps control of the form.
        /// </summary>
        static MainForm Open(bool debug = false)
        {
            MainForm form = new MainForm(debug);
            form.Show();
            return form;
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too, and Single throws unless exactly one control has that
            // name.
            return (T)form.Controls.Find(name, true).Single();
        }

        static ToolStripMenuItem Menu(Form form, string name)
        {
            // Looks one level down in each top menu: OfType skips separators, and Single needs
            // exactly one item with that name.
            return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
                .SelectMany(top => top.DropDownItems.OfType<ToolStripMenuItem>()).Single(item => item.Name == name);
        }

        static string[] Items(ComboBox box)
        {
            return box.Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>
        /// Runs action while a timer answers each modal dialog that opens: it records the dialog's
        /// caption and text, then closes it with the answer for that text.
        /// </summary>
        static List<string> Answering(Func<string, DialogResult> answer, Action action)
        {
            List<string> seen = new List<string>();
            // A Windows Forms timer ticks on the UI thread, and a modal dialog runs its own
            // message loop, so ticks still fire while action waits inside ShowDialog.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy first, because dialogs that close change
                // Application.OpenForms.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    // Reads the private field msgbox_text by reflection. A dialog without that
                    // field gives the texts of its controls joined by newlines instead.
                    FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    string text = dialog.Text + ": " + (message != null ? message.GetValue(dialog)
                        : string.Join("\n", dialog.Controls.Cast<Control>().Select(c => c.Text)));
                    seen.Add(text);
                    // Setting DialogResult on a modal form closes it and ends its ShowDialog call.
                    dialog.DialogResult = answer(text);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing stops the timer even when action throws, so no tick reaches a later
                // test.
                timer.Dispose();
            }
            return seen;
        }

        [Fact]
        public void ImageSearchListsOnlyOwnImages()
        {
            MainForm form = Open();
            // With no image in the folder tree, the list holds only this message and the write
            // button is disabled.
            Assert.Equal(new[] { "\"VALBEDOR Isofile\" not found" }, Items(Find<ComboBox>(form, "comboBox_SourceFile")));
            Assert.False(Find<Button>(form, "IDC_BUTTON_COPYFILES").Enabled);
            form.Close();

            string own = Path.Combine(work, "images", "a folder with a name long enough to be shortened", "own.iso");
            MakeIso(own, "VALBEDOR_UDC_TO", 1000);
            MakeIso(Path.Combine(work, "images", "other.iso"), "OTHER", 1000);
            form = Open();
            ComboBox source = Find<ComboBox>(form, "comboBox_SourceFile");
            // The form shows only the last 58 characters of the path after "[ ... ]". other.iso,
            // labelled OTHER, is not listed; only the image labelled VALBEDOR_UDC_TO is.
            Assert.Equal(new[] { "[ ... ]" + own.Substring(own.Length - 58) }, Items(source));
            Assert.Equal(0, source.SelectedIndex);
            Assert.True(Find<Button>(form, "IDC_BUTTON_COPYFILES").Enabled);
            form.Close();
        }

        [Fact]
        public void UsbDriveListFollowsSticks()
        {
            File.WriteAllText("sticks.txt", Sticks);
            MainForm form = Open();
            ComboBox dest = Find<ComboBox>(form, "IDC_COMBO_DESTUSBDEVICE");
            // Only E: appears, as drive, backslash and label. The A: floppy from Sticks is not
            // listed.
            Assert.Equal(new[] { "E:\\STICK" }, Items(dest));
            Assert.Equal(0, dest.SelectedIndex);

            // Adds F: with no label. The combo box shows it as "F:\" only after the menu refresh.
            File.WriteAllText("sticks.txt", Sticks + "2;F:;;16008609792;Other USB Device\n");
            Menu(form, "refreshUSBDevicelistToolStripMenuItem").PerformClick();
            Assert.Equal(new[] { "E:\\STICK", "F:\\" }, Items(dest));

            // Auto-Update is on at the start: a device change reloads the list only while it is on.
            MethodInfo wndProc = typeof(MainForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            // 0x0219 is WM_DEVICECHANGE. WndProc is protected, so the test calls it by reflection.
            object[] deviceChange = { Message.Create(form.Handle, 0x0219, IntPtr.Zero, IntPtr.Zero) };
            ToolStripMenuItem autoUpdate = Menu(form, "AutoUpdateToolStripMenuItem");
            autoUpdate.PerformClick();
            Assert.False(autoUpdate.Checked);
            // F: leaves sticks.txt, but with Auto-Update off the list still holds it after the
            // message.
            File.WriteAllText("sticks.txt", Sticks);
            wndProc.Invoke(form, deviceChange);
            Assert.Equal(new[] { "E:\\STICK", "F:\\" }, Items(dest));
            autoUpdate.PerformClick();
            Assert.True(autoUpdate.Checked);
            // With Auto-Update back on, the same message reloads the list without F:.
            wndProc.Invoke(form, deviceChange);
            Assert.Equal(new[] { "E:\\STICK" }, Items(dest));
            form.Close();
        }

        [Fact]
        public void HelpMenuOpensItsDialogs()
        {
            MainForm form = Open();
            // The expected texts come from help.txt and license.txt in the src folder beside
            // tests.
            string dir = Path.Combine(SourceDir(), "..", "src");
            List<string> seen = Answering(text => DialogResult.OK, () =>
            {
                Menu(form, "howToUseToolStripMenuItem").PerformClick();
                Menu(form, "licensesToolStripMenuItem").PerformClick();
                Menu(form, "aboutToolStripMenuItem").PerformClick();
            });
            // Each click opens one modal dialog, answered OK, so three texts are recorded in click
            // order.
            Assert.Equal(3, seen.Count);
            Assert.Contains(File.ReadAllText(Path.Combine(dir, "help.txt")), seen[0]);
            Assert.Contains(File.ReadAllText(Path.Combine(dir, "license.txt")), seen[1]);
            // The caption About, then the label's text, which begins with the assembly name.
            Assert.StartsWith("About: UDC2Stick", seen[2]);
            form.Close();
        }

        [Fact]
        public void WorkerFindsDriveLetterByCaption()
        {
            // The second caption holds a quote and a backslash, characters that a quoted WQL
            // literal must escape, yet the worker must still find F: for it.
            File.WriteAllText("sticks.txt", Sticks + "2;F:;;16008609792;O'Neil's \\ USB Device\n");
            foreach (string caption in new[] { "Generic Flash Disk USB Device", "O'Neil's \\ USB Device" })
            {
                // The worker runs directly through DoWork, with no form, and sets strDriveletter
                // from strCaption.
                MainForm.Worker worker = new MainForm.Worker();
                worker.strCaption = caption;
                worker.DoWork();
                Assert.Equal(caption.StartsWith("O'") ? "F:" : "E:", worker.strDriveletter);
                Assert.Empty(worker.strUSBDrives);
            }
        }

        [Fact]
        public void ExitClosesAndRemovesDiskpartScript()
        {
            // A leftover script that Exit must delete.
            File.WriteAllText("DiskpartScript.txt", "select disk 1\nclean");
            MainForm form = Open();
            Menu(form, "exitToolStripMenuItem").PerformClick();
            // Exit must dispose of the form, not only hide it.
            Assert.True(form.IsDisposed);
            Assert.False(File.Exists("DiskpartScript.txt"));
        }

        /// <summary>
        /// Writes an image of a little over 10 MiB to the target drive, stick 1 of sticks.txt unless
        /// told, whose size is given, with other sticks listed before it; answers Yes to the
        /// warning and returns the dialogs seen.
        /// </summary>
        List<string> Write(string stickSize, MainForm form, string otherSticks = "", string target = "E:\\STICK")
        {
            // Only stick 1 carries the given size. otherSticks come first in the file, so stick 1
            // is not the only entry.
            File.WriteAllText("sticks.txt", otherSticks + "1;E:;STICK;" + stickSize + ";Generic Flash Disk USB Device\n");
            // 10 * 1024 * 1024 + 300000 = 10,785,760 bytes of data, plus the ISO structures.
            MakeIso(Path.Combine(work, "own.iso"), "VALBEDOR_UDC_TO", 10 * 1024 * 1024 + 300000);
            // The caller builds the form, but it is shown only after sticks.txt and own.iso exist.
            form.Show();
            Find<ComboBox>(form, "IDC_COMBO_DESTUSBDEVICE").SelectedItem = target;
            // Answers Yes to the dialog captioned Warning and OK to every other dialog.
            return Answering(text => text.StartsWith("Warning") ? DialogResult.Yes : DialogResult.OK,
                () => Find<Button>(form, "IDC_BUTTON_COPYFILES").PerformClick());
        }

        [Fact]
        public void WriteCopiesImageOntoStick()
        {
            // Debug mode, so the debug text box can be checked below.
            MainForm form = new MainForm(true);
            List<string> seen = Write("8004304896", form);
            Assert.Equal("Information: Duplication process complete !", seen.Last());
            // harddisk1.img in the work folder receives the write for disk 1 and must equal the
            // image byte for byte.
            Assert.Equal(File.ReadAllBytes("own.iso"), File.ReadAllBytes("harddisk1.img"));
            Assert.False(File.Exists("DiskpartScript.txt"));
            Assert.True(Find<Button>(form, "IDC_BUTTON_COPYFILES").Enabled);
            string debug = Find<TextBox>(form, "DebugTextBox").Text;
            Assert.Contains("Executing diskpart", debug);
            // For this image of about 10.3 MiB, the debug text must contain 10M.
            Assert.Contains("10M", debug);
            form.Close();
        }

        [Fact]
        public void WriteRefusesTooSmallStick()
        {
            MainForm form = new MainForm(false);
            // 1,000,000 bytes is less than the image needs, so nothing is written and the button
            // comes back enabled.
            List<string> seen = Write("1000000", form);
            Assert.Contains("has not enough space", seen.Last());
            Assert.False(File.Exists("harddisk1.img"));
            Assert.True(Find<Button>(form, "IDC_BUTTON_COPYFILES").Enabled);
            form.Close();
        }

        [Fact]
        public void WriteStopsAtDriveItCannotMatchOrSize()
        {
            // The chosen card reader is no USB disk: the USB stick must not be written in its place.
            MainForm form = new MainForm(false);
            // F: is a SCSI card reader listed before E:, and it is the drive chosen.
            List<string> seen = Write("8004304896", form, "2;F:;CARD;8004304896;SD Card Reader;SCSI\n", "F:\\CARD");
            Assert.Contains(seen, text => text.Contains("is no USB disk"));
            Assert.StartsWith("Error: Duplication was NOT successful", seen.Last());
            Assert.False(File.Exists("harddisk1.img"));
            form.Close();

            // A USB card reader without media has no Size: the error is shown and the controls come back.
            form = new MainForm(false);
            // F: has an empty size field, so the stub gives it a null Size. E:\STICK stays the
            // target.
            seen = Write("8004304896", form, "2;F:;;;USB Card Reader USB Device\n");
            Assert.StartsWith("Error: ", seen.Last());
            Assert.False(File.Exists("harddisk1.img"));
            Assert.True(Find<Button>(form, "IDC_BUTTON_COPYFILES").Enabled);
            form.Close();
        }

        [Fact]
        public void WriteReportsDiskThatCannotBeWritten()
        {
            // A folder takes the name harddisk1.img, so writing the disk output there fails.
            Directory.CreateDirectory("harddisk1.img");
            MainForm form = new MainForm(false);
            List<string> seen = Write("8004304896", form);
            Assert.StartsWith("Error: Duplication was NOT successful", seen.Last());
            // The failure text must reach PrepareStick.log.
            Assert.Contains("strDDErrorText: Error", File.ReadAllText("PrepareStick.log"));
            form.Close();
        }
    }
}
