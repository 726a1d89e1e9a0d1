/*
 * Builds SSH.NET SftpClient instances from a stored SftpPluginItem after validating it, and
 * compares server host keys against a stored fingerprint. A client is built in one of two modes:
 * with credentials for a real session, or with no authentication method just to receive the
 * server's host key. Validation errors are logged and thrown as
 * SftpConfigurationSettingsException. Nothing here connects the client; its HostKeyReceived
 * handler decides trust once it does.
 */
using System;
using System.Text;
using Renci.SshNet;
using Renci.SshNet.Common;


namespace Telveren.COT.SftpPluginLib
{
    public class SftpControl
    {
        public static SftpClient SftpClientToGetFingerprint(SftpPluginItem settings, EventHandler<HostKeyEventArgs> hostKeyReceivedHandler)
        {
            return (SftpClientFromSettings(settings, hostKeyReceivedHandler, true));
        }

        public static SftpClient SftpClientFromSettings(SftpPluginItem settings, EventHandler<HostKeyEventArgs> hostKeyReceivedHandler, bool forFingerprintVerification = false)
        {
            if (settings == null)
            {
                string msg = "The settings for the SFTP server are missing";
                Logger.LogError("{0}: {1}", typeof(SftpControl), new object[] { "SftpClientFromSettings", msg });
                // The trailing line break matches the messages from ValidateSettings, which end
                // each error with AppendLine.
                throw new SftpConfigurationSettingsException(msg + "\r\n");
            }
            else
            {
                string errorMessage = null;
                if (!ValidateSettings(settings, ref errorMessage, forFingerprintVerification))
                {
                    Logger.LogError("{0}: SftpClient creation failed: {1}", typeof(SftpControl), new object[] { "SftpClientFromSettings", errorMessage });
                    throw new SftpConfigurationSettingsException(errorMessage);
                }
            }
            Renci.SshNet.AuthenticationMethod authMethod = null;
            // In fingerprint mode authMethod stays null and no credential is read, so a missing
            // password or key file does not stop the host key being fetched.
            if (!forFingerprintVerification)
            {
                try
                {
                    switch (settings.AuthMethod)
                    {
                        case AuthenticationMethod.PrivateKey:
                            // GetPassword serves as the key file passphrase here and as the login
                            // password in the next case.
                            PrivateKeyFile privateKeyFile = new PrivateKeyFile(settings.KeyFile, settings.GetPassword());
                            authMethod = new PrivateKeyAuthenticationMethod(settings.Username, privateKeyFile);
                            break;
                        case AuthenticationMethod.Password:
                            authMethod = new PasswordAuthenticationMethod(settings.Username, settings.GetPassword());
                            break;
                        default:
                            {
                                // An AuthMethod other than the two known values passes
                                // ValidateSettings unless it is empty, and it reaches this branch,
                                // so callers can get null instead of a client.
                                return null;
                            }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("{0}: {1}", typeof(SftpControl), new object[] { "SftpClientFromSettings", ex.Message });
                    // Exceptions from SSH.NET are rethrown unchanged. Any other failure, such as
                    // not being able to read the key file, is replaced by a generic message after
                    // the original is logged.
                    if (!(ex is SshException))
                    {
                        throw new Exception("Incorrect passphrase or password or invalid private key.");
                    }
                    throw;
                }
            }
            else if (string.IsNullOrEmpty(settings.Username))
            {
                // This writes into the caller's settings object, so the placeholder user name
                // stays on it afterwards.
                settings.Username = "guest";
            }

            // A negative Port, including the default -1, means the standard SSH port 22.
            SftpClient client = new SftpClient(new ConnectionInfo(settings.ServerUrl, (settings.Port >= 0) ? settings.Port : 22, settings.Username, authMethod));

            if (hostKeyReceivedHandler != null)
            {
                client.HostKeyReceived += hostKeyReceivedHandler;
            }
            else
            {
                // The default handler captures settings, so trust is decided against whatever
                // Fingerprint the object holds when the host key arrives, not when the client was
                // built.
                client.HostKeyReceived +=
                    (object sender, HostKeyEventArgs args) =>
                    {
                        args.CanTrust = SftpControl.VerifyServerFingerprint(settings, args.FingerPrint);
                        Logger.LogDebug("{0}: CanTrust Server: {1}", typeof(SftpControl), new object[] { "HostKeyReceived", args.CanTrust.ToString() });
                    };
            }
            return client;
        }

        public static bool ValidateSettings(SftpPluginItem settings, ref string errorMessage, bool forFingerprintVerification)
        {
            StringBuilder sb = new StringBuilder();
            // The do/while(false) lets an invalid authentication method break out at once and
            // report only that error. Otherwise every remaining problem is collected, one per
            // line.
            do
            {
                if (settings.AuthMethod == AuthenticationMethod.Invalid.Value)
                {
                    sb.AppendLine("Invalid Authentication Method");
                    break;
                }
                if (string.IsNullOrEmpty(settings.ServerUrl))
                {
                    sb.AppendLine("Missing Server Hostname");
                }
                if (!forFingerprintVerification)
                {
                    if (string.IsNullOrEmpty(settings.Username))
                    {
                        sb.AppendLine("Missing Username");
                    }
                    switch (settings.AuthMethod)
                    {
                        case AuthenticationMethod.PrivateKey:
                            if (string.IsNullOrEmpty(settings.KeyFile))
                            {
                                sb.AppendLine("Key file not specified");
                            }
                            break;
                        case AuthenticationMethod.Password:
                            // This checks the stored Password text, which may be encrypted, not
                            // the result of GetPassword.
                            if (string.IsNullOrEmpty(settings.Password))
                            {
                                sb.AppendLine("Missing Password");
                            }
                            break;
                    }
                }
            } while (false);

            if (sb.Length > 0)
            {
                errorMessage = sb.ToString();
                Logger.LogError("{0}: {1}", typeof(SftpControl), new object[] { "ValidateSettings", errorMessage });
                return false;
            }
            return true;
        }
        public static bool VerifyServerFingerprint(SftpPluginItem settings, byte[] serverFingerprint)
        {
            return (VerifyServerFingerprint(settings.Fingerprint, serverFingerprint));
        }

        public static bool VerifyServerFingerprint(string fingerprintToCheck, byte[] serverFingerprint)
        {
            // Both sides are reduced to bare lowercase hex before an ordinal comparison. For
            // example, a stored "AB:cd:01" matches server bytes {0xAB, 0xCD, 0x01}, which read as
            // "abcd01".
            string fingerprintToCompare = string.IsNullOrEmpty(fingerprintToCheck) ? "" : fingerprintToCheck.ToLower().Replace(":", "").Replace(" ", "");
            StringBuilder sb = new StringBuilder();
            foreach (byte b in serverFingerprint)
            {
                sb.Append((b.ToString("x2")));
            }
            int compare = string.Compare(sb.ToString(), fingerprintToCompare, StringComparison.OrdinalIgnoreCase);

            Logger.LogDebug("{0}: Compare fingerprint {1} -> {2} = {3}", typeof(SftpControl),
                new object[] { "VerifyServerFingerprint", fingerprintToCheck, fingerprintToCompare, compare.ToString() });

            return compare == 0;
        }

        public static string ConvertFingerprintToString(byte[] serverFingerprint)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in serverFingerprint)
            {
                // Produces the colon-separated form, for example "ab:cd:01", which
                // VerifyServerFingerprint accepts back because it strips the colons.
                if (sb.Length > 0)
                {
                    sb.Append(":");
                }
                sb.Append((b.ToString("x2")));
            }
            string fp = sb.ToString();
            Logger.LogDebug("{0}: {1}", typeof(SftpControl), new object[] { "ConvertFingerprintToString", fp });
            return fp;
        }
    }
}
