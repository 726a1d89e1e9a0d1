/*
 * Tests the plug-in's dialogs, opening them either through the ICOTPlugin2 interface or directly
 * as forms. Each test hands Drive a call that opens a modal dialog and a callback that reads and
 * sets that dialog's controls while it is open. Values are captured into locals inside the
 * callbacks and asserted only after the call returns. Saved jobs and the log level are read back
 * through the static SftpPluginSettings store, so every test in the class works on that one store.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using COTPluginIF;
using SFTCOTPlugin;
using Telveren.COT.SftpPluginLib;
using Xunit;
using static SftpPlugin.Tests.TestEnvironment;

namespace SftpPlugin.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own
        /// plugin object, while the settings it writes stay shared through SftpPluginSettings.
        /// </summary>
        readonly ICOTPlugin2 plugin = new SFTCOTPlugin.SFTCOTPlugin();

        [Fact]
        public void DetailSettings_RefusedInputKeepsItOpen_OkSavesThePasswordProtected_CancelKeepsTheJob()
        {
            var id = Guid.Empty;
            plugin.CreateID(ref id);
            // keyRowForPassword starts as true, so the later Assert.False passes only if the
            // callback really read a hidden key-file panel.
            bool okOnTheDialog = false, keyRowForPrivateKey = false, keyRowForPassword = true, openAfterRefusedInput = false;
            string refusal = null;

            Drive<SftpConfigurationDialog>(() => plugin.ShowSetting(id, IntPtr.Zero), form =>
            {
                var ok = Find<Button>(form, "btnSave");
                // Maps the OK button's rectangle to screen coordinates and back into the form's
                // client area, which proves the button lies inside the visible dialog.
                okOnTheDialog = form.ClientRectangle.Contains(form.RectangleToClient(ok.RectangleToScreen(ok.ClientRectangle)));
                var closed = false;
                form.FormClosed += (o, e) => closed = true;
                // The new job's fields are still empty, so this first OK brings up a message box
                // titled "Error" instead of closing the form; the inner callback closes that box.
                Drive<Form>(() => ok.PerformClick(), messageBox =>
                {
                    refusal = messageBox.Text;
                    messageBox.Close();
                }, form);
                openAfterRefusedInput = !closed;
                var method = Find<ComboBox>(form, "dlMethod");
                // The combo box items follow the order of AuthenticationMethod.List, so the index
                // of a method in that list selects it.
                method.SelectedIndex = AuthenticationMethod.List.IndexOf(AuthenticationMethod.GetFromValue(AuthenticationMethod.PrivateKey));
                keyRowForPrivateKey = Find<Panel>(form, "pnlKeyFile").Visible;
                method.SelectedIndex = AuthenticationMethod.List.IndexOf(AuthenticationMethod.GetFromValue(AuthenticationMethod.Password));
                keyRowForPassword = Find<Panel>(form, "pnlKeyFile").Visible;
                Find<TextBox>(form, "tbServerUrl").Text = ServerUrl;
                Find<TextBox>(form, "tbUsername").Text = User;
                Find<TextBox>(form, "tbPassword").Text = Password;
                Find<TextBox>(form, "tbServerFingerprint").Text = Fingerprint;
                Find<TextBox>(form, "tbOutputDirectory").Text = "in";
                Find<CheckBox>(form, "cbCreateIfDoesntExist").Checked = true;
                // Every required field is filled now, so this second OK closes the dialog and
                // saves the job.
                Find<Button>(form, "btnSave").PerformClick();
            });

            Assert.True(okOnTheDialog);
            Assert.Equal("Error", refusal);
            Assert.True(openAfterRefusedInput);
            Assert.True(keyRowForPrivateKey);
            Assert.False(keyRowForPassword);
            var saved = Job(id);
            Assert.Equal(AuthenticationMethod.Password, saved.AuthMethod);
            Assert.Equal(ServerUrl, saved.GetServerUrlAndPort());
            Assert.Equal("in", saved.OutputDirectory);
            Assert.True(saved.CreateOutputOnUpload);
            // The stored value is the protected form of the password, and GetPassword returns the
            // plain text.
            Assert.NotEqual(Password, saved.Password);
            Assert.Equal(Password, saved.GetPassword());

            Drive<SftpConfigurationDialog>(() => plugin.ShowSetting(id, IntPtr.Zero), form =>
            {
                Assert.Equal(User, Find<TextBox>(form, "tbUsername").Text);
                Find<TextBox>(form, "tbUsername").Text = "someone else";
                Find<Button>(form, "btnCancel").PerformClick();
            });

            Assert.Equal(User, Job(id).Username);
        }

        [Fact]
        public void Verify_AKeyExchangeThatFailsBeforeTheHostKeyIsShownAndEnablesTheFormAgain()
        {
            var id = NewJob(AuthenticationMethod.Password, Password);
            string error = null;
            var enabledAgain = false;

            Drive<SftpConfigurationDialog>(() => plugin.ShowSetting(id, IntPtr.Zero), form =>
            {
                // Points the job at the port next to the test server's, where the key exchange is
                // expected to fail before any host key is shown.
                Find<TextBox>(form, "tbServerUrl").Text = $"127.0.0.1:{Port + 1}";
                Find<Button>(form, "btnVerifyFingerprint").PerformClick();
                Drive<Form>(() =>
                {
                    // Pumps messages for up to 10 seconds until the form is enabled again; the
                    // error box that appears meanwhile is closed by the callback.
                    var deadline = DateTime.Now.AddSeconds(10);
                    while (!form.Enabled && DateTime.Now < deadline)
                        Application.DoEvents();
                }, messageBox =>
                {
                    error = messageBox.Text;
                    messageBox.Close();
                }, form);
                enabledAgain = form.Enabled;
                // Mono does not close a disabled form.
                form.Enabled = true;
                form.Close();
            });

            Assert.Equal("Error", error);
            Assert.True(enabledAgain);
        }

        [Fact]
        public void SelectDirectory_OpensASubfolderAndReturnsItsAbsolutePath()
        {
            var id = NewJob(AuthenticationMethod.Password, Password);
            using (var sftp = Connect(id))
            {
                // A unique name keeps repeated runs from meeting a directory left behind by an
                // earlier run.
                var known = "select-" + Guid.NewGuid().ToString("N");
                sftp.CreateDirectory(known);
                sftp.CreateDirectory(known + "/b");
                sftp.CreateDirectory(known + "/a");
                // A plain file, which ShowDirectory leaves out because it lists only entries with
                // IsDirectory set.
                sftp.WriteAllText(known + "/file.txt", "not a folder");
                // known exists on the server, so the dialog opens there, and the server resolves
                // the relative path to an absolute one.
                var dialog = new SelectSftpDirectory(sftp, sftp.WorkingDirectory, known);
                string[] listed = null;
                DialogResult result = DialogResult.None;

                Drive<SelectSftpDirectory>(() => result = dialog.ShowDialog(), form =>
                {
                    var folders = Find<ListBox>(form, "lbDirectories");
                    listed = folders.Items.Cast<string>().ToArray();
                    folders.SelectedItem = "b";
                    // OnDoubleClick is protected, so reflection calls it to raise DoubleClick and
                    // run lbDirectories_DoubleClick.
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(folders, new object[] { EventArgs.Empty });
                    Find<Button>(form, "btnSave").PerformClick();
                });

                // ".." comes first because the directory is not "/", and "a" precedes "b" because
                // of OrderBy, even though "b" was created first.
                Assert.Equal(new[] { "..", "a", "b" }, listed);
                Assert.Equal(DialogResult.OK, result);
                // For example, a working directory of /home/u gives the label /home/u/select-x,
                // and opening "b" yields /home/u/select-x/b.
                Assert.Equal(sftp.WorkingDirectory + "/" + known + "/b", dialog.SelectedDirectory);
            }
        }

        [Fact]
        public void CommonSettings_ShowsTheStoredLevelAndOkStoresTheChosenOne()
        {
            // Saved to the file first, because the dialog's Load handler reloads settings from the
            // file before it shows the level.
            SftpPluginSettings.Settings.LogLevel = (int)Logger.LogLevel.Information;
            SftpPluginSettings.SaveCurrent();
            object shown = null;

            Drive<SftpCommonConfigurationDialog>(() => plugin.ShowCommonSetting(IntPtr.Zero), form =>
            {
                var level = Find<ComboBox>(form, "dlLogLevel");
                shown = level.SelectedItem;
                level.SelectedItem = Logger.LogLevel.Debug;
                Find<Button>(form, "btnSave").PerformClick();
            });

            Assert.Equal(Logger.LogLevel.Information, shown);
            // Reloading proves that OK wrote Debug to the file, not only to the settings held in
            // memory.
            SftpPluginSettings.Load();
            Assert.Equal((int)Logger.LogLevel.Debug, SftpPluginSettings.GetLogLevel());
        }
    }
}
