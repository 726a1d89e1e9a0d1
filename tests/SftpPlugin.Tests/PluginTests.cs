/*
 * Drives the plug-in through its ICOTPlugin2 interface, the way the host program does: creating,
 * copying and deleting jobs, summaries, Execute uploading to the tests' SFTP server, and export
 * and import protected by the passwords pset stores. Each check reloads the stored settings
 * through Job to see the effect. Where a password or path matters, it also logs in through Connect
 * to prove that the stored settings still work against the real server.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using COTPluginIF;
using Telveren.COT.SftpPluginLib;
using Xunit;
using static SftpPlugin.Tests.TestEnvironment;

namespace SftpPlugin.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each gets its own plug-in object; the
        /// stored settings they act on are shared.
        /// </summary>
        readonly ICOTPlugin2 plugin = new SFTCOTPlugin.SFTCOTPlugin();

        [Fact]
        public void CreateCopyDelete_TheCopyKeepsAWorkingPassword()
        {
            var id = Guid.Empty;
            // CreateID fills in the new job's GUID and returns 0 on success.
            Assert.Equal(0, plugin.CreateID(ref id));
            Assert.NotNull(Job(id));
            var source = NewJob(AuthenticationMethod.Password, Password);

            var copy = Guid.Empty;
            // The copy gets its own GUID, and the stored password still decrypts to the source's
            // password and logs in.
            Assert.Equal(0, plugin.CopyID(source, ref copy));

            Assert.NotEqual(source, copy);
            Assert.Equal(Password, Job(copy).GetPassword());
            using (var sftp = Connect(copy))
            {
                Assert.True(sftp.IsConnected);
            }

            // After the source is deleted, its stored key is gone too (GetKeyForGuid gives null),
            // and the copy remains.
            Assert.Equal(0, plugin.DeleteID(source));
            Assert.Null(Job(source));
            Assert.Null(SftpPluginSettings.GetKeyForGuid(source.ToString()));
            Assert.NotNull(Job(copy));
        }

        [Fact]
        public void Summary_ShowsTheKeyFileForPrivateKeyOnly()
        {
            // Both jobs have the same server and output directory "in", so only the method decides
            // whether the Key File line appears.
            var keyJob = NewJob(AuthenticationMethod.PrivateKey, Password, "in");
            var passwordJob = NewJob(AuthenticationMethod.Password, Password, "in");
            string keySummary = null, passwordSummary = null;

            Assert.Equal(0, plugin.SettingsSummary(keyJob, ref keySummary));
            Assert.Equal(0, plugin.SettingsSummary(passwordJob, ref passwordSummary));

            Assert.Contains($"Server: {ServerUrl}", keySummary);
            Assert.Contains("Output Directory: in", keySummary);
            Assert.Contains($"Key File: {KeyFile}", keySummary);
            Assert.DoesNotContain("Key File", passwordSummary);
        }

        [Fact]
        public void Execute_CreatesARelativeOutputDirectoryUploadsAndDeletes()
        {
            // A fresh name with a nested "sub" ensures the remote directory does not exist yet, so
            // the plug-in has to create both levels.
            var outputDirectory = "upload-" + Guid.NewGuid().ToString("N") + "/sub";
            var id = NewJob(AuthenticationMethod.PrivateKey, Password, outputDirectory);
            // The flag is saved so that the plug-in, which reads the stored settings, sees it.
            SftpPluginSettings.GetSettingsForGuid(id).CreateOutputOnUpload = true;
            SftpPluginSettings.SaveCurrent();
            var folder = NewFolder();
            var files = new[] { "one.txt", "two.txt" }.Select(name => Path.Combine(folder, name)).ToArray();
            foreach (var file in files)
                File.WriteAllText(file, file);
            var listFile = Path.Combine(folder, "list.txt");
            // The list file names one local file per line. Each file holds its own path as
            // content, so each upload can be matched to its source.
            File.WriteAllLines(listFile, files);

            Assert.Equal(0, plugin.Execute(id, listFile, true, IntPtr.Zero));

            using (var sftp = Connect(id))
            {
                // The relative output directory is resolved under the login's working directory.
                Assert.Equal(sftp.WorkingDirectory + "/" + outputDirectory, sftp.Get(outputDirectory).FullName);
                foreach (var file in files)
                    Assert.Equal(file, sftp.ReadAllText(outputDirectory + "/" + Path.GetFileName(file)));
            }
            // After a successful upload, the local files are gone.
            Assert.DoesNotContain(files, File.Exists);

            // A send that fails keeps the local files that were to be deleted.
            SftpPluginSettings.GetSettingsForGuid(id).Fingerprint = "00:11";
            // "00:11" cannot match the server's key, so Execute fails at the host key check.
            SftpPluginSettings.SaveCurrent();
            foreach (var file in files)
                File.WriteAllText(file, file);
            int result = 0;
            string error = null;
            // The form supplies a real window handle, which Execute gets as the owner of its error
            // message box.
            using (var owner = new Form())
            {
                var hWindow = owner.Handle;
                Drive<Form>(() =>
                {
                    // Execute runs on its own thread while this thread keeps pumping messages
                    // every 50 ms. That lets Drive's timer tick and find the box Execute shows.
                    var execute = new Thread(() => result = plugin.Execute(id, listFile, true, hWindow));
                    execute.Start();
                    while (!execute.Join(50))
                        Application.DoEvents();
                }, messageBox => messageBox.Invoke((MethodInvoker)(() =>
                {
                    error = messageBox.Text;
                    messageBox.Close();
                })));
            }

            Assert.Equal(COTPluginUtility.PLUGIN_ERROR_EXECUTE, result);
            Assert.Equal("Secure File Transfer Error", error);
            Assert.All(files, file => Assert.True(File.Exists(file)));
        }

        /// <summary>
        /// The passwords pset stores carry the jobs through an export, onto a
        /// machine without the settings or their keys, and back in with the import password.
        /// </summary>
        [Fact]
        public void ExportThenImportOnAnotherMachine_TheJobsLogIn()
        {
            var id = NewJob(AuthenticationMethod.Password, Password);
            // -e stores the export password that Export protects stored passwords with.
            Pset("-eshared secret");
            var folder = NewFolder();

            Assert.Equal(0, plugin.Export(folder));
            var exported = File.ReadAllText(Directory.GetFiles(folder).Single());
            Assert.Contains(id.ToString(), exported);
            // The export names the job but does not hold the password in plain text.
            Assert.DoesNotContain(Password, exported);

            // Deleting the settings file and reloading stands in for another machine: the job and
            // its keys are gone.
            File.Delete(SettingsFile);
            SftpPluginSettings.Load();
            Assert.Null(SftpPluginSettings.GetSettingsForGuid(id));
            // The import password must equal the export password for the passwords to be restored.
            Pset("-ishared secret");
            Assert.Equal(0, plugin.Import(folder));

            Assert.Equal(Password, Job(id).GetPassword());
            // GetPassword decrypts, while the Password property holds the protected form, not the
            // plain text.
            Assert.NotEqual(Password, Job(id).Password);
            using (var sftp = Connect(id))
            {
                Assert.True(sftp.IsConnected);
            }
        }

        [Fact]
        public void WrongOrClearedImportPasswordOrNoExportPassword_LeaveThePasswordOut()
        {
            var id = NewJob(AuthenticationMethod.Password, Password);
            var folder = NewFolder();
            Pset("-eright");
            plugin.Export(folder);
            File.Delete(SettingsFile);

            // A wrong import password still imports the job but not its password.
            Pset("-iwrong");
            plugin.Import(folder);
            Assert.NotNull(Job(id));
            Assert.NotEqual(Password, Job(id).GetPassword());

            // An empty -i clears the stored import password to null, and the next import brings
            // the job back with no password.
            Pset("-i");
            SftpPluginSettings.Load();
            Assert.Null(SftpPluginSettings.Settings.ImportPassword);
            plugin.Import(folder);
            Assert.Null(Job(id).GetPassword());

            File.Delete(SettingsFile);
            SftpPluginSettings.Load();
            NewJob(AuthenticationMethod.Password, Password);
            var unprotected = NewFolder();
            plugin.Export(unprotected);
            // Without an export password, the export has no Password element at all.
            Assert.DoesNotContain("<Password>", File.ReadAllText(Directory.GetFiles(unprotected).Single()));
        }
    }
}
