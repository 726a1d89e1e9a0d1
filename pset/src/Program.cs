using Telveren.COT.SftpPluginLib;
using System;

namespace pset
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Usage();
                return;
            }
            string guid = null;
            string elementValue = null;
            string elementName = null;
            // Switches are read left to right and later ones overwrite earlier ones, so "-p"
            // followed by "-e" sets only ExportPassword.
            foreach (string s in args)
            {
                // Arguments that are not a dash followed by a letter are skipped rather than
                // rejected.
                if (s.Length < 2 || s[0] != '-' || s[1] == ' ')
                    continue;
                switch (s[1])
                {
                    case 'p':
                        elementName = "Password";
                        elementValue = GetArgValue(s);
                        break;
                    case 'i':
                        // An "-i" switch is handled at once and ends the program, so any switch
                        // after it is never read and nothing else is set.
                        SetImportPassword(GetArgValue(s));
                        return;
                    case 'e':
                        elementName = "ExportPassword";
                        elementValue = GetArgValue(s);
                        break;
                    case 'g':
                        guid = GetArgValue(s);
                        break;
                    default:
                        Console.WriteLine("Unknown switch " + s);
                        return;
                }
            }
            // An empty value such as a bare "-p" falls through to the usage text, so only the
            // import password can be cleared this way.
            if (String.IsNullOrEmpty(elementName) || String.IsNullOrEmpty(elementValue))
            {
                Usage();
                return;
            }
            SetElementValue(elementName, elementValue, guid);
        }
        static string GetArgValue(string arg)
        {
            if (String.IsNullOrEmpty(arg))
                return null;

            // Drops the two-character switch prefix and every double quote, so "-pab\"c" gives
            // "abc".
            return arg.Substring(2).Replace("\"", "");
        }

        /// <summary>
        /// Update the element within the appropriate Plugin or SFTP section with passed value.
        /// To set password on a plugin section, pass elementName of "Password".
        /// To set ExportPassword, pass elementName of "ExportPassword".
        /// </summary>
        /// <param name="elementName">Name of element within section to update</param>
        /// <param name="newValue">New value</param>
        /// <param name="guid">Which section, as identified by GUID string; all sections when empty</param>
        public static void SetElementValue(string elementName, string newValue, string guid = null)
        {
            bool needsSave = false;
            // The GUID is compared in the form Guid.ToString gives, so "{ABC...}" matches too.
            if (Guid.TryParse(guid, out var parsedGuid))
                guid = parsedGuid.ToString();
            if (elementName == "ExportPassword")
            {
                SftpPluginSettings.Settings.SetExportPassword(newValue);
                needsSave = true;
            }
            else
                SftpPluginSettings.IteratePluginItems(item =>
                {
                    var curGuid = item.Guid.ToString();
                    if (String.IsNullOrEmpty(guid) || curGuid == guid)
                    {
                        switch (elementName)
                        {
                            case "Password":
                                item.SetPassword(newValue);
                                needsSave = true;
                                break;
                        }

                        // Returning false stops the iteration once the requested entry has been
                        // updated.
                        if (curGuid == guid)
                            return false;
                    }
                    return true;
                });

            // Save the new settings.
            if (needsSave)
                SftpPluginSettings.SaveCurrent();
        }
        static void SetImportPassword(string password)
        {
            if (String.IsNullOrEmpty(password))
                // Remove any previous ImportPassword
                SftpPluginSettings.ClearImportPassword();
            else
                // Set import password
                SftpPluginSettings.SetImportPassword(password);
        }
        public static void Usage()
        {
            Console.WriteLine("pset [-eExportPassword] [-iImportPassword] [[-gGUID] -pPassword]");
        }
    }
}
