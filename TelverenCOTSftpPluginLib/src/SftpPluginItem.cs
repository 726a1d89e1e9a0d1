/*
 * Holds one SFTP connection's settings as an XML-serializable record. It parses a host:port string
 * into ServerUrl and Port. It decrypts the stored password with Windows data protection in
 * current-user scope, using entropy that SftpPluginSettings supplies for the item's Guid. Because
 * that Guid selects the entropy, it has to be set before SetPassword and stay the same for
 * GetPassword to succeed.
 */
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System;

namespace Telveren.COT.SftpPluginLib
{
    public class SftpPluginItem
    {
        public SftpPluginItem()
        {
            // Port -1 means no explicit port: GetServerUrlAndPort leaves it out and SftpControl
            // connects on 22.
            Port = -1;
        }

        [XmlElement("TestElement")]
        public string TestElement { get; set; }

        [XmlElement("Guid")]
        public System.Guid Guid { get; set; }

        [XmlElement("ServerUrl")]
        public string ServerUrl { get; set; }

        [XmlElement("Port")]
        public int Port { get; set; }

        [XmlElement("AuthenticationMethod")]
        public string AuthMethod { get; set; }

        [XmlElement("Username")]
        public string Username { get; set; }

        public void SetServerUrlAndPort(string url)
        {
            int port = -1;
            // For example, "host:2222" gives ServerUrl "host" and Port 2222, and plain "host"
            // gives Port -1.
            ParseUrl(ref url, ref port);
            ServerUrl = url;
            Port = port;
        }
        public string GetServerUrlAndPort()
        {
            return (string.Format("{0}{1}", ServerUrl, (Port>=0) ? string.Format(":{0}", Port): ""));
        }

        public string GetPassword()
        {
            // IsClearText is never serialized, so an item read from XML treats Password as
            // encrypted Base64.
            if (IsClearText)
            {
                return (Password);
            }
            else if (!string.IsNullOrEmpty(Password))
            {
                // Invalid Base64 throws here, outside the try. Missing entropy or a failed
                // Unprotect, as happens under a different Windows user, yields null instead.
                byte[] encryptedData = Convert.FromBase64String(Password);
                Byte[] entropy = SftpPluginSettings.GetKeyForGuid(Guid.ToString());
                if (entropy != null)
                {
                    try
                    {
                        byte[] decryptedData = ProtectedData.Unprotect(encryptedData, entropy, DataProtectionScope.CurrentUser);
                        return Encoding.UTF8.GetString(decryptedData);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("GetPassword: {0}", GetType(), new object[] { ex.Message });
                    }
                }
            }
            return (null);
        }

        public void SetPassword(string password)
        {
            Password = password == null ? null : SftpPluginSettings.EncryptPasswordForGuid(Guid.ToString(), password);
            // The stored value is the encrypted text, so IsClearText is reset; a null password
            // stays null.
            IsClearText = false;
        }

        [XmlElement("Password")]
        public string Password { get; set; }

        [XmlElement("Fingerprint")]
        public string Fingerprint { get; set; }

        [XmlElement("KeyFile")]
        public string KeyFile { get; set; }

        [XmlElement("OutputDirectory")]
        public string OutputDirectory { get; set; }

        [XmlElement("CreateOutputOnUpload")]
        public bool CreateOutputOnUpload { get; set; }

        public static SftpPluginItem NewItem()
        {
            return new SftpPluginItem() { Guid = System.Guid.NewGuid() };
        }
        public static SftpPluginItem NewItemFromExisting(SftpPluginItem item)
        {
            return new SftpPluginItem()
            {
                Guid = System.Guid.NewGuid(),
                AuthMethod = item.AuthMethod,
                KeyFile = item.KeyFile,
                Password = item.Password,
                Username = item.Username,
                ServerUrl = item.ServerUrl,
                Port = item.Port,
                Fingerprint = item.Fingerprint,
                OutputDirectory = item.OutputDirectory,
                CreateOutputOnUpload = item.CreateOutputOnUpload
            };
        }

        [XmlIgnore]
        public bool IsClearText { get; set; }

        private void ParseUrl(ref string url, ref int port)
        {
            port = -1;
            // The pattern takes a colon and optional signed digits at the end. "host:-5" and
            // "host:70000" fail the range check, and a bare trailing colon leaves an empty number
            // that makes int.Parse throw FormatException.
            foreach (Match match in Regex.Matches(url, @":([-]?\d+)*$"))
            {
                string portValue = match.ToString();
                url = url.Replace(portValue, "");
                port = int.Parse(portValue.Substring(1));
                if ((port < 0) || (port > 65535))
                {
                    throw new FormatException("Port is out of range (0-65535)");
                }
            }
            // Any colon left after the port is removed, as in "a:b:22", is rejected.
            if (url.Contains(":"))
            {
                throw new FormatException("The server hostname is invalid.");
            }
        }
    }
}
