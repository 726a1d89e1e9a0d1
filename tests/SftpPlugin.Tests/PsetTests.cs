/*
 * Runs pset.exe as a separate process and checks its effect on the stored jobs. -p sets a password
 * for the job named with -g, or for every job when none is named. Usage text and unknown switches
 * leave the settings file byte for byte unchanged.
 */
using System.IO;
using Telveren.COT.SftpPluginLib;
using Xunit;
using static SftpPlugin.Tests.TestEnvironment;

namespace SftpPlugin.Tests
{
    public class PsetTests
    {
        [Fact]
        public void PasswordForOneJobThenForEveryJob_AndTheJobLogsIn()
        {
            var first = NewJob(AuthenticationMethod.Password, "old");
            var second = NewJob(AuthenticationMethod.Password, "old");

            // Only the job given with -g changes; the other keeps "old".
            Pset("-p" + Password, "-g" + first);

            Assert.Equal(Password, Job(first).GetPassword());
            Assert.Equal("old", Job(second).GetPassword());
            using (var sftp = Connect(first))
            {
                Assert.True(sftp.IsConnected);
            }

            Pset("-pevery");

            Assert.Equal("every", Job(first).GetPassword());
            Assert.Equal("every", Job(second).GetPassword());
        }

        [Fact]
        public void UsageOrUnknownSwitch_ChangeNothing()
        {
            NewJob(AuthenticationMethod.Password, "unchanged");
            var before = File.ReadAllBytes(SettingsFile);

            Assert.StartsWith("pset [-eExportPassword]", Pset());
            Assert.StartsWith("pset [-eExportPassword]", Pset("-p"));
            // Even with a valid -p before it, an unknown switch stops everything.
            Assert.Equal("Unknown switch -x", Pset("-pnew", "-x").Trim());

            Assert.Equal(before, File.ReadAllBytes(SettingsFile));
        }
    }
}
