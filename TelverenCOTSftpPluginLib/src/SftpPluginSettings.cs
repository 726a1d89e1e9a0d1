using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Telveren.COT.SftpPluginLib
{
    /// <summary>
    /// The plug-in's stored settings: every job, each job's random entropy for ProtectedData, the
    /// protected export and import passwords and the log level, kept as one XML file in
    /// PluginDataFolder().
    /// </summary>
    [XmlRoot("SftpPluginSettings")]
    public class SftpPluginSettings
    {
        private const string SettingsFileName = "SftpPluginSettings.xml";
        private const string ExportFileName = "SftpPluginExport.xml";

        /// <summary>
        /// The names under which the export and import passwords keep their entropy among the
        /// job keys.
        /// </summary>
        private const string ExportPasswordKey = "ExportPassword";
        private const string ImportPasswordKey = "ImportPassword";

        private static SftpPluginSettings m_settings;

        /// <summary>
        /// Read from the file the first time it is used, so a caller that never calls Load works
        /// on the stored jobs too.
        /// </summary>
        public static SftpPluginSettings Settings => m_settings ?? (m_settings = ReadFile(SettingsFilePath));

        private static string SettingsFilePath => Path.Combine(PluginDataFolder(), SettingsFileName);

        /// <summary>
        /// A Logger.LogLevel value; 0 when none is stored.
        /// </summary>
        [XmlElement("LogLevel")]
        public int LogLevel { get; set; }

        [XmlElement("ExportPassword")]
        public string ExportPassword { get; set; }

        [XmlElement("ImportPassword")]
        public string ImportPassword { get; set; }

        [XmlArray("Items"), XmlArrayItem("Item")]
        public List<SftpPluginItem> Items { get; set; } = new List<SftpPluginItem>();

        /// <summary>
        /// In an export file a job's key is the IV that its password was encrypted with.
        /// </summary>
        [XmlArray("Keys"), XmlArrayItem("Key")]
        public List<GuidKey> Keys { get; set; } = new List<GuidKey>();

        public class GuidKey
        {
            [XmlAttribute("Guid")]
            public string Guid { get; set; }

            [XmlElement("Value")]
            public byte[] Value { get; set; }
        }

        /// <summary>
        /// Neither loads nor logs, because Logger's static constructor calls it.
        /// </summary>
        public static string PluginDataFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Telveren", "SFTCOTPlugin");
        }

        public static void Load()
        {
            m_settings = ReadFile(SettingsFilePath);
        }

        public static void SaveCurrent()
        {
            Directory.CreateDirectory(PluginDataFolder());
            WriteFile(SettingsFilePath, Settings);
        }

        private static SftpPluginSettings ReadFile(string path)
        {
            if (!File.Exists(path))
            {
                return new SftpPluginSettings();
            }
            using (var stream = File.OpenRead(path))
            {
                return (SftpPluginSettings)new XmlSerializer(typeof(SftpPluginSettings)).Deserialize(stream);
            }
        }

        private static void WriteFile(string path, SftpPluginSettings settings)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(SftpPluginSettings)).Serialize(stream, settings);
            }
        }

        public static int GetLogLevel()
        {
            return Settings.LogLevel != 0 ? Settings.LogLevel : (int)Logger.LogLevel.Error;
        }

        public static Guid NewItem()
        {
            var item = SftpPluginItem.NewItem();
            AddItem(item);
            return item.Guid;
        }

        public static void AddItem(SftpPluginItem item)
        {
            Settings.Items.Add(item);
        }

        public static void DeleteItem(Guid guid)
        {
            Settings.Items.RemoveAll(item => item.Guid == guid);
            Settings.Keys.RemoveAll(key => key.Guid == guid.ToString());
        }

        public static void CopyItem(Guid src, ref Guid dst)
        {
            var source = GetSettingsForGuid(src);
            var copy = SftpPluginItem.NewItemFromExisting(source);
            AddItem(copy);
            dst = copy.Guid;
            // The copied password is bound to the source's key, so it is protected again with the
            // copy's own.
            copy.SetPassword(source.GetPassword());
        }

        public static SftpPluginItem GetSettingsForGuid(Guid guid)
        {
            return Settings.Items.Find(item => item.Guid == guid);
        }

        /// <summary>
        /// Stops at the first item for which the function returns false.
        /// </summary>
        public static void IteratePluginItems(Func<SftpPluginItem, bool> function)
        {
            foreach (var item in Settings.Items)
            {
                if (!function(item))
                {
                    break;
                }
            }
        }

        public static byte[] GetKeyForGuid(string guid)
        {
            return Settings.Keys.Find(key => key.Guid == guid)?.Value;
        }

        /// <summary>
        /// The reverse of SftpPluginItem.GetPassword; the key is made on first use.
        /// </summary>
        public static string EncryptPasswordForGuid(string guid, string password)
        {
            var entropy = GetKeyForGuid(guid);
            if (entropy == null)
            {
                entropy = new byte[32];
                using (var rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(entropy);
                }
                Settings.Keys.Add(new GuidKey { Guid = guid, Value = entropy });
            }
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), entropy, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The reverse of EncryptPasswordForGuid; null when nothing is stored.
        /// </summary>
        private static string DecryptPasswordForGuid(string guid, string protectedPassword)
        {
            if (string.IsNullOrEmpty(protectedPassword))
            {
                return null;
            }
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(protectedPassword), GetKeyForGuid(guid), DataProtectionScope.CurrentUser));
        }

        public void SetExportPassword(string password)
        {
            ExportPassword = EncryptPasswordForGuid(ExportPasswordKey, password);
        }

        public static void SetImportPassword(string password)
        {
            Settings.ImportPassword = EncryptPasswordForGuid(ImportPasswordKey, password);
            SaveCurrent();
        }

        public static void ClearImportPassword()
        {
            Settings.ImportPassword = null;
            SaveCurrent();
        }

        /// <summary>
        /// Writes every job into one file in the folder, each password encrypted with the export
        /// password; with no export password the passwords are left out.
        /// </summary>
        public static void Export(string folderPath)
        {
            Load();
            var exportPassword = DecryptPasswordForGuid(ExportPasswordKey, Settings.ExportPassword);
            var export = new SftpPluginSettings();
            foreach (var item in Settings.Items)
            {
                var exported = SftpPluginItem.NewItemFromExisting(item);
                exported.Guid = item.Guid;
                exported.Password = null;
                var password = item.GetPassword();
                if (exportPassword != null && password != null)
                {
                    using (var aes = new AESEncryption(exportPassword, null, null))
                    {
                        exported.Password = aes.Encrypt(password);
                        export.Keys.Add(new GuidKey { Guid = item.Guid.ToString(), Value = aes.IV });
                    }
                }
                export.Items.Add(exported);
            }
            WriteFile(Path.Combine(folderPath, ExportFileName), export);
        }

        /// <summary>
        /// Adds every job of an export file, replacing a job with the same Guid, and protects each
        /// password again for this user. A password that the import password does not decrypt is
        /// left out and logged.
        /// </summary>
        public static void Import(string folderPath)
        {
            Load();
            var importPassword = DecryptPasswordForGuid(ImportPasswordKey, Settings.ImportPassword);
            var import = ReadFile(Path.Combine(folderPath, ExportFileName));
            foreach (var item in import.Items)
            {
                var encryptedPassword = item.Password;
                item.Password = null;
                DeleteItem(item.Guid);
                AddItem(item);
                if (string.IsNullOrEmpty(encryptedPassword))
                {
                    continue;
                }
                if (importPassword == null)
                {
                    Logger.LogError("Import: no import password is set, so the password of {0} was not imported", typeof(SftpPluginSettings), item.Guid);
                    continue;
                }
                try
                {
                    using (var aes = new AESEncryption(importPassword, null, import.Keys.Find(key => key.Guid == item.Guid.ToString())?.Value))
                    {
                        item.SetPassword(aes.Decrypt(encryptedPassword));
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("Import: the password of {0} was not imported: {1}", typeof(SftpPluginSettings), item.Guid, ex.Message);
                }
            }
            SaveCurrent();
        }
    }
}
