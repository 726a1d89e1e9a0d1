/*
 * Signals missing or invalid SFTP settings, with a fixed Title shown alongside the message.
 */
using System;

namespace Telveren.COT.SftpPluginLib
{
    public class SftpConfigurationSettingsException : Exception
    {
        public string Title = "Check the SFTP configuration settings.";

        public SftpConfigurationSettingsException(string msg = "") : base(msg)
        {
        }
    }
}
