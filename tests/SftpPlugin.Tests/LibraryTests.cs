/*
 * Checks the plug-in library's static helpers against the tests' SFTP server: reading the server's
 * host key fingerprint through a client that refuses the key, formatting and matching that
 * fingerprint, validating job settings, and the logger's level filtering and message formatting.
 * The logger checks read back the newest log file in the plug-in data folder. Each logger check
 * tags its lines with a fresh GUID, so text left by earlier runs in the same file can't make an
 * assertion pass.
 */
using System;
using System.IO;
using System.Linq;
using Renci.SshNet.Common;
using Renci.SshNet.Messages.Transport;
using Telveren.COT.SftpPluginLib;
using Xunit;
using static SftpPlugin.Tests.TestEnvironment;

namespace SftpPlugin.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// The calls that the dialog's Verify makes.
        /// </summary>
        [Fact]
        public void Verify_ReadsTheHostKeyFingerprintAndMatchesTheEnteredOne()
        {
            var item = new SftpPluginItem { AuthMethod = AuthenticationMethod.Password };
            item.SetServerUrlAndPort(ServerUrl);
            byte[] fingerprint = null;

            // The handler refuses the key by setting CanTrust to false, but it first keeps the
            // fingerprint, so the failing Connect below still yields it.
            using (var sftp = SftpControl.SftpClientToGetFingerprint(item, (o, args) =>
            {
                args.CanTrust = false;
                fingerprint = args.FingerPrint;
            }))
            {
                // Refusing the host key ends the key exchange, so Connect throws with
                // KeyExchangeFailed rather than a login error.
                var refused = Assert.Throws<SshConnectionException>(() => sftp.Connect());
                Assert.Equal(DisconnectReason.KeyExchangeFailed, refused.DisconnectReason);
            }

            var text = SftpControl.ConvertFingerprintToString(fingerprint);
            // The string is lowercase hex bytes joined by colons, at least two bytes long.
            Assert.Matches("^[0-9a-f]{2}(:[0-9a-f]{2})+$", text);
            Assert.True(SftpControl.VerifyServerFingerprint(text, fingerprint));
            // Matching ignores case and accepts spaces where the colons were.
            Assert.True(SftpControl.VerifyServerFingerprint(text.ToUpper().Replace(':', ' '), fingerprint));
            // Substring(3) drops the first byte and its colon, so a fingerprint one byte short
            // does not match.
            Assert.False(SftpControl.VerifyServerFingerprint(text.Substring(3), fingerprint));
            Assert.False(SftpControl.VerifyServerFingerprint("", fingerprint));
        }

        /// <summary>
        /// The rules that the Detail Settings dialog and Execute check the input by.
        /// </summary>
        [Fact]
        public void ValidateSettings_ReportsEveryMissingFieldOrOnlyTheMethod()
        {
            string error = null;

            // With an unknown method, only the method error is reported, not the empty host, user
            // and password.
            Assert.False(SftpControl.ValidateSettings(new SftpPluginItem { AuthMethod = "" }, ref error, false));
            Assert.Equal("Invalid Authentication Method", error.Trim());

            Assert.False(SftpControl.ValidateSettings(new SftpPluginItem { AuthMethod = AuthenticationMethod.Password }, ref error, false));
            // Each missing field is reported on its own line, in this order. RemoveEmptyEntries
            // discards the empty piece after a trailing newline.
            Assert.Equal(new[] { "Missing Server Hostname", "Missing Username", "Missing Password" }, error.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));

            // For a private key, only the key file is missing here, and no password is asked for.
            Assert.False(SftpControl.ValidateSettings(new SftpPluginItem { AuthMethod = AuthenticationMethod.PrivateKey, ServerUrl = "h", Username = "u" }, ref error, false));
            Assert.Equal("Key file not specified", error.Trim());

            // With the last argument true, the same private-key job passes even without a username
            // or key file.
            Assert.True(SftpControl.ValidateSettings(new SftpPluginItem { AuthMethod = AuthenticationMethod.PrivateKey, ServerUrl = "h" }, ref error, true));
            Assert.Throws<SftpConfigurationSettingsException>(() => SftpControl.SftpClientFromSettings(null, null));
        }

        /// <summary>
        /// Picks the log file written to most recently. FileShare.ReadWrite lets it be opened even
        /// while another handle still has it open for writing.
        /// </summary>
        static string LogText()
        {
            var log = Directory.GetFiles(Path.Combine(SftpPluginSettings.PluginDataFolder(), "log"), "*.log").OrderBy(File.GetLastWriteTimeUtc).Last();
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void Logger_WritesAtTheStoredLevelAndDebugLetsEveryLevelThrough()
        {
            var mark = Guid.NewGuid();
            // With the stored level at Error, the information and debug lines below must not reach
            // the log.
            SftpPluginSettings.Settings.LogLevel = (int)Logger.LogLevel.Error;
            Logger.LogInformation($"hidden information {mark}");
            Logger.LogDebug($"hidden debug {mark}");
            Logger.LogError($"shown error {mark}", GetType());

            SftpPluginSettings.Settings.LogLevel = (int)Logger.LogLevel.Debug;
            Logger.LogInformation($"shown information {mark}");
            Logger.LogDebug($"shown debug {mark}");
            Logger.LogError($"shown error again {mark}");

            var log = LogText();
            Assert.DoesNotContain($"hidden information {mark}", log);
            Assert.DoesNotContain($"hidden debug {mark}", log);
            // An error logged with a type ends with that type's full name after a comma.
            Assert.Contains($", ERROR, shown error {mark}, {GetType().FullName}", log);
            Assert.Contains($", INFO, shown information {mark}", log);
            Assert.Contains($", DEBUG, shown debug {mark}", log);
            Assert.Contains($", ERROR, shown error again {mark}", log);
        }

        [Fact]
        public void Logger_FormatsGivenParametersAndWritesAMessageWithoutThemUnchanged()
        {
            var mark = Guid.NewGuid();
            SftpPluginSettings.Settings.LogLevel = (int)Logger.LogLevel.Error;

            // "{0}: {1}" is filled from the parameters. The two-line value appears on one line in
            // the log, "line one line two".
            Logger.LogError("{0}: {1} " + mark, GetType(), "Caller", "line one" + Environment.NewLine + "line two");
            // An object array passed as the parameters is spread into the placeholders, just as
            // separate arguments are.
            Logger.LogError("{0}: {1} " + mark, GetType(), new object[] { "Array", "given" });
            // Without parameters, the message is written as given, so the braces are not read as a
            // placeholder and cause no format error.
            Logger.LogError("literal {braces} " + mark, GetType());

            var log = LogText();
            Assert.Contains($"Caller: line one line two {mark}", log);
            Assert.Contains($"Array: given {mark}", log);
            Assert.Contains($"literal {{braces}} {mark}", log);
        }
    }
}
