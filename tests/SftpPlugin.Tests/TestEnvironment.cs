using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SftpClient = Renci.SshNet.SftpClient;
using Telveren.COT.SftpPluginLib;
using Xunit;

// Every test shares the stored settings, the log and the X display, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SftpPlugin.Tests
{
    /// <summary>
    /// The tests' SFTP server started by tests/sftp-server.sh, and the ways the tests reach the
    /// programs: the plug-in's stored jobs, pset.exe as a process, and modal dialogs.
    /// </summary>
    static class TestEnvironment
    {
        public static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("SFTP_PORT") ?? "2222");
        static readonly string ServerFolder = Environment.GetEnvironmentVariable("SFTP_TEST_DIR") ?? "/tmp/sftp-test";
        public static readonly string User = File.ReadAllText(Path.Combine(ServerFolder, "user")).Trim();
        public static readonly string Password = File.ReadAllText(Path.Combine(ServerFolder, "password")).Trim();
        public static readonly string KeyFile = Path.Combine(ServerFolder, "id_rsa");
        public static readonly string ServerUrl = $"127.0.0.1:{Port}";
        public static string SettingsFile => Path.Combine(SftpPluginSettings.PluginDataFolder(), "SftpPluginSettings.xml");

        static string m_fingerprint;

        /// <summary>
        /// Read from the server the way the dialog's Verify does.
        /// </summary>
        public static string Fingerprint
        {
            get
            {
                if (m_fingerprint == null)
                {
                    var item = new SftpPluginItem { AuthMethod = AuthenticationMethod.Password };
                    item.SetServerUrlAndPort(ServerUrl);
                    using (var sftp = SftpControl.SftpClientToGetFingerprint(item, (o, args) =>
                    {
                        args.CanTrust = false;
                        m_fingerprint = SftpControl.ConvertFingerprintToString(args.FingerPrint);
                    }))
                    {
                        Assert.ThrowsAny<Exception>(() => sftp.Connect());
                    }
                }
                return m_fingerprint;
            }
        }

        /// <summary>
        /// A new job made by the plug-in, filled in for the tests' server and saved.
        /// </summary>
        public static Guid NewJob(string authMethod, string password, string outputDirectory = "")
        {
            var id = Guid.Empty;
            Assert.Equal(0, new SFTCOTPlugin.SFTCOTPlugin().CreateID(ref id));
            var item = SftpPluginSettings.GetSettingsForGuid(id);
            item.SetServerUrlAndPort(ServerUrl);
            item.AuthMethod = authMethod;
            item.Username = User;
            item.KeyFile = KeyFile;
            item.Fingerprint = Fingerprint;
            item.OutputDirectory = outputDirectory;
            item.SetPassword(password);
            SftpPluginSettings.SaveCurrent();
            return id;
        }

        public static SftpPluginItem Job(Guid id)
        {
            SftpPluginSettings.Load();
            return SftpPluginSettings.GetSettingsForGuid(id);
        }

        /// <summary>
        /// Logs in with the job's stored settings; throws when it can't.
        /// </summary>
        public static SftpClient Connect(Guid id)
        {
            var sftp = SftpControl.SftpClientFromSettings(Job(id), null);
            sftp.Connect();
            return sftp;
        }

        public static string Pset(params string[] args)
        {
            var start = new ProcessStartInfo("mono", string.Join(" ", new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pset.exe") }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        /// <summary>
        /// Runs show, which opens a modal dialog of type T (other than the one already open), and
        /// once the dialog is on screen hands it to drive, which must close it. A failure inside
        /// drive closes the dialog and is thrown here.
        /// </summary>
        public static void Drive<T>(Action show, Action<T> drive, Form alreadyOpen = null) where T : Form
        {
            Exception failure = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (o, e) =>
                {
                    var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f != alreadyOpen);
                    if (form == null)
                        return;
                    timer.Stop();
                    try
                    {
                        drive(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        form.Close();
                    }
                };
                timer.Start();
                show();
            }
            if (failure != null)
                throw new Exception("Driving the dialog failed", failure);
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "sftp-plugin-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
