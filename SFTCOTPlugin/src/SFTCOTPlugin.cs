/*
 * Implements a COM plug-in that the host calls to manage per-job SFTP settings and to upload
 * finished files to an SFTP server. The ID methods each follow the same order: Load the shared
 * static settings store, change it, then SaveCurrent, so every change is made against freshly
 * loaded data. Execute reads a list of local paths, uploads them on a thread-pool thread while the
 * calling thread waits on an event, and can delete the local files afterwards. The settings
 * dialogs are modal and owned by the host window, which is passed in as a raw handle and wrapped.
 * The remaining members return fixed values that tell the host which buttons and features to show.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Telveren.COT.SftpPluginLib;

using Renci.SshNet;
using Renci.SshNet.Common;
using AuthenticationMethod = Telveren.COT.SftpPluginLib.AuthenticationMethod;


namespace SFTCOTPlugin
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM clients reach these members
    /// only through the implemented interface. ProgId and Guid fix the identity under which the
    /// class is registered and created.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SFTCOTPlugin")]
    [Guid("D93477C1-A065-4EF5-9443-77FF4DB07088")]
    public class SFTCOTPlugin : COTPluginIF.ICOTPlugin2
    {
        #region COTPlugin Interface Members
        /// <summary>
        /// No connection is held here: Connect and Disconnect only log and report success. Each
        /// Execute call opens and disposes its own SFTP connection.
        /// </summary>
        public int Connect()
        {
            Logger.LogInformation($"Connect()", GetType());

            return COTPluginUtility.S_OK;
        }

        public int Disconnect()
        {
            Logger.LogInformation($"Disconnect()", GetType());

            return COTPluginUtility.S_OK;
        }

        /// <summary>
        /// The language ID is only logged; none of the shown code changes its text or dialogs
        /// because of it.
        /// </summary>
        public int SetLanguageID(ushort LanguageID)
        {
            Logger.LogInformation($"SetLanguageID({LanguageID})", GetType());

            return COTPluginUtility.S_OK;
        }

        public int CreateID(ref Guid newid)
        {
            SftpPluginSettings.Load();

            newid = SftpPluginSettings.NewItem();

            SftpPluginSettings.SaveCurrent();

            Logger.LogInformation($"CreateID({newid})", GetType());

            return COTPluginUtility.S_OK;
        }

        public int DeleteID(Guid id)
        {
            SftpPluginSettings.Load();

            SftpPluginSettings.DeleteItem(id);

            SftpPluginSettings.SaveCurrent();

            Logger.LogInformation($"DeleteID({id})", GetType());

            return COTPluginUtility.S_OK;
        }

        /// <summary>
        /// dstid is passed by ref, so CopyItem fills in the caller's Guid. Logging after the copy
        /// lets the log show the destination ID that was produced.
        /// </summary>
        public int CopyID(Guid srcid, ref Guid dstid)
        {
            SftpPluginSettings.Load();

            SftpPluginSettings.CopyItem(srcid, ref dstid);

            SftpPluginSettings.SaveCurrent();

            Logger.LogInformation($"CopyID({srcid}->{dstid})", GetType());

            return COTPluginUtility.S_OK;
        }

        /// <summary>
        /// Each field holds the last dialog of its kind; every ShowSetting or ShowCommonSetting
        /// call replaces it with a new instance.
        /// </summary>
        SftpConfigurationDialog m_sftpConfigDialog;
        SftpCommonConfigurationDialog m_sftpCommonConfigDialog;

        /// <summary>
        /// Settings are loaded before the dialog is built for this id. ShowDialog is modal, so the
        /// method returns only after the user closes the dialog.
        /// </summary>
        public int ShowSetting(Guid id, IntPtr hWindow)
        {
            SftpPluginSettings.Load();

            m_sftpConfigDialog = new SftpConfigurationDialog(id);
            m_sftpConfigDialog.ShowDialog(new WindowWrapper(hWindow));

            Logger.LogInformation("ShowSetting()", GetType());

            return COTPluginUtility.S_OK;
        }

        /// <summary>
        /// Unlike ShowSetting, this does not call Load before showing the dialog.
        /// </summary>
        public int ShowCommonSetting(IntPtr hWindow)
        {
            m_sftpCommonConfigDialog = new SftpCommonConfigurationDialog();
            m_sftpCommonConfigDialog.ShowDialog(new WindowWrapper(hWindow));

            Logger.LogInformation("ShowCommonSetting()", GetType());

            return COTPluginUtility.S_OK;
        }

        /// <summary>
        /// Every extension is accepted, because bEnable is always set to true.
        /// </summary>
        public int IsSupportedFileType(string Extention, ref bool bEnable)
        {
            bEnable = true;

            Logger.LogInformation($"IsSupportedFileType({Extention}) {bEnable.ToString()}", GetType());

            return COTPluginUtility.S_OK;
        }

        /// <summary>
        /// Returns true when the directory already exists or the walk completes. Returns false with
        /// ex set only when a CreateDirectory call throws. If Exists throws, the directory is
        /// treated as missing and the walk runs. Exceptions from Exists or ChangeDirectory inside
        /// the walk are not caught and reach the caller.
        /// </summary>
        private bool CreateOutputDirectoryIfNeeded(SftpClient sftp, string outputDir, out Exception ex)
        {
            ex = null;
            bool needToChangeWorkingDirectory = false;

            try
            {
                needToChangeWorkingDirectory = !sftp.Exists(outputDir);
            }
            catch(Exception)
            {
                needToChangeWorkingDirectory = true;
            }

            if(needToChangeWorkingDirectory == false)
            {
                return true;
            }

            // Walks the path one segment at a time, creating and entering each, because each
            // Exists and CreateDirectory call uses a bare segment name relative to the current
            // working directory. A leading "/" yields an empty first segment, which moves to the
            // root; the trailing "/" added by Execute yields an empty last segment, which also
            // moves to the root. The walk then returns to the directory it started in, so the
            // caller's destination path means what it meant before.
            var startDirectory = sftp.WorkingDirectory;
            // Example: "/data/in/" splits into "", "data", "in", "". The walk enters "/", creates
            // or enters "data", then "in", and ends at "/".
            var directoryParts = outputDir.Split(new char[] { '/' });

            foreach(var directoryPart in directoryParts)
            {
                if(!string.IsNullOrEmpty(directoryPart ))
                {
                    if(sftp.Exists(directoryPart) == false)
                    {
                        try
                        {
                            sftp.CreateDirectory(directoryPart);
                        }
                        catch(Exception e)
                        {
                            ex = e;
                            return false;
                        }
                    }
                }

                // Enters the segment that was just checked or created, so the next segment is
                // tested relative to it.
                sftp.ChangeDirectory(String.IsNullOrEmpty(directoryPart) ? "/" : directoryPart);
            }

            sftp.ChangeDirectory(startDirectory);

            return true;
        }

        /// <summary>
        /// Returns S_OK when there is nothing to upload or every step succeeds; otherwise it
        /// returns PLUGIN_ERROR_EXECUTE. executeResult is captured by the worker lambda, written
        /// there, and read only after WaitOne, which makes the call synchronous for the host.
        /// </summary>
        public int Execute(Guid id, string filelist, bool bfiledelete, IntPtr hWindow)
        {
            int executeResult = COTPluginUtility.S_OK;

            Logger.LogDebug($"BEGIN Execute({id},{filelist},{bfiledelete})", GetType());

            SftpPluginSettings.Load();
            SftpPluginItem settings = SftpPluginSettings.GetSettingsForGuid(id);

            // A missing list file throws here, on the caller's thread, before any upload starts.
            StreamReader fileReader = File.OpenText(filelist);
            List<string> files = new List<string>();
            string lfile;

            // Each line, including an empty one, becomes one entry to upload.
            while((lfile = fileReader.ReadLine()) != null)
            {
                files.Add(lfile);
            }
            fileReader.Close();

            if(files.Count > 0) 
            {
                Logger.LogDebug($"Processing {files.Count} files", GetType());

                // The event starts unsignaled, so WaitOne below blocks until the worker's finally
                // block calls Set.
                var evt = new AutoResetEvent(false);

                ThreadPool.QueueUserWorkItem(state =>
                {
                    Logger.LogDebug($"BEGIN Execute THREAD({id},{filelist},{bfiledelete})", GetType());

                    try
                    {
                        // The using block disposes the client after the loop ends, before the
                        // finally block deletes any local files.
                        using(var sftpClient = SftpControl.SftpClientFromSettings(settings, null, false))
                        {
                            sftpClient.Connect();

                            Logger.LogDebug($"Connected to SFTP server: {settings.ServerUrl}", GetType());

                            // A trailing slash is added so a file name can simply be appended. For
                            // example, "/upload" becomes "/upload/", and scan.pdf is sent to
                            // "/upload/scan.pdf".
                            var outputDir = settings.OutputDirectory + (settings.OutputDirectory.EndsWith("/") ? "" : "/");

                            if(settings.CreateOutputOnUpload)
                            {
                                // The boolean result is ignored; failure is detected through the
                                // out exception instead.
                                CreateOutputDirectoryIfNeeded(sftpClient, outputDir, out Exception createOutputDirEx);

                                if(createOutputDirEx != null)
                                {
                                    Logger.LogError($"Secure File Transfer Error: {createOutputDirEx.Message}", GetType());

                                    // The message box runs on the worker thread and is owned by
                                    // the host window. Until it is dismissed, both the worker and
                                    // the host's Execute call stay blocked.
                                    MessageBox.Show(
                                        new WindowWrapper(hWindow),
                                        $"Error creating output directory: {createOutputDirEx.Message}",
                                        "Secure File Transfer Error",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);

                                    executeResult = COTPluginUtility.PLUGIN_ERROR_EXECUTE;
                                    // This returns from the worker lambda; the finally block still
                                    // signals the event.
                                    return;
                                }
                            }

                            // Files are sent in list order. An upload error is reported and
                            // recorded, and the remaining files are still tried. A local file that
                            // cannot be opened throws outside the inner try and ends the whole
                            // loop through the general catch below.
                            foreach(var lfullpath in files)
                            {
                                using(var fileStream = File.OpenRead(lfullpath))
                                {
                                    var filename = Path.GetFileName(lfullpath);
                                    // Only the file name is kept, so the local folder structure is
                                    // dropped. Because the overwrite flag passed to UploadFile is
                                    // true, an existing remote file with the same name is
                                    // replaced.
                                    var destPath = outputDir + filename;

                                    try
                                    {
                                        sftpClient.UploadFile(fileStream, destPath, true, (bytesUploaded) =>
                                        {
                                            // The callback receives the running total of bytes
                                            // uploaded so far and fires repeatedly during one
                                            // transfer.
                                            Logger.LogDebug("Uploaded {0:#,###} bytes to {1}", GetType(), bytesUploaded, destPath);
                                        });
                                    }
                                    catch(Exception e)
                                    {
                                        Logger.LogError($"Error uploading file '{destPath}': {e.Message}", null);

                                        MessageBox.Show(
                                            new WindowWrapper(hWindow),
                                            $"An error occurred uploading file {destPath}.\r\n\r\n{e.Message}",
                                            "Secure File Transfer Error",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);

                                        executeResult = COTPluginUtility.PLUGIN_ERROR_EXECUTE;
                                    }
                                }
                            }
                        }
                    }
                    catch(SftpConfigurationSettingsException e)
                    {
                        // The configuration exception's message and Title are shown together,
                        // separately from the generic connection message.
                        Logger.LogError($"Execute: Configuration Error: {e.Message}", GetType());

                        MessageBox.Show(
                            new WindowWrapper(hWindow),
                            $"{e.Message}\r\n{e.Title}",
                            "Configuration Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        executeResult = COTPluginUtility.PLUGIN_ERROR_EXECUTE;
                    }
                    catch(Exception ex)
                    {
                        // Catches connection failures and any other exception, including ones
                        // thrown during the directory walk or when opening a local file.
                        Logger.LogError($"Secure File Transfer Error: {ex.Message}", GetType());

                        MessageBox.Show(
                            new WindowWrapper(hWindow),
                            $"An error occurred attempting to connect to the SFTP server\r\n\r\n{ex.Message}",
                            "Secure File Transfer Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        executeResult = COTPluginUtility.PLUGIN_ERROR_EXECUTE;
                    }
                    finally
                    {
                        // Local files are deleted only when deletion was requested and every
                        // file reached the server, so a failed send loses no scanned data.
                        if(bfiledelete == true && executeResult == COTPluginUtility.S_OK)
                        {
                            foreach(var lfullpath in files)
                            {
                                File.Delete(lfullpath);
                            }
                        }

                        // Because this is in finally, Set runs on the success path, after an early
                        // return, and after either catch, so WaitOne is released.
                        evt.Set();
                    }

                    Logger.LogDebug($"EXIT Execute THREAD({id},{filelist},{bfiledelete})", GetType());
                });

                evt.WaitOne();
            }

            Logger.LogDebug($"EXIT Execute({id},{filelist},{bfiledelete})", GetType());

            return executeResult;
        }

        /// <summary>
        /// Reads the store without calling Load first. When no settings exist for the id, Text
        /// keeps whatever value the caller passed in. Each setting takes one line, and the key file
        /// line is added only for private-key authentication.
        /// </summary>
        public int SettingsSummary(Guid id, ref string Text)
        {
            SftpPluginItem itemSettings = SftpPluginSettings.GetSettingsForGuid(id);

            if(itemSettings != null)
            { 
                var workingSummary = new StringBuilder();

                workingSummary.AppendLine($"Auth Method: {itemSettings.AuthMethod}");
                workingSummary.AppendLine($"Server: {itemSettings.GetServerUrlAndPort()}");
                workingSummary.AppendLine($"Output Directory: {itemSettings.OutputDirectory}");
                workingSummary.AppendLine($"Username: {itemSettings.Username}");
                workingSummary.AppendLine($"Fingerprint: {itemSettings.Fingerprint}");

                if(itemSettings.AuthMethod == AuthenticationMethod.PrivateKey)
                {
                    workingSummary.AppendLine($"Key File: {itemSettings.KeyFile}");
                }

                Text = workingSummary.ToString();
            }

            Logger.LogInformation($"{Text}: SettingsSummary", GetType());

            return COTPluginUtility.S_OK;
        }

        /// <summary>
        /// Import and Export hand the folder straight to the settings store and report S_OK
        /// whenever the call returns normally.
        /// </summary>
        public int Import(string folderPath)
        {
            SftpPluginSettings.Import(folderPath);

            Logger.LogInformation($"Import: Imported settings from \"{folderPath}\"", GetType());

            return COTPluginUtility.S_OK;
        }

        public int Export(string folderPath)
        {
            SftpPluginSettings.Export(folderPath);

            Logger.LogInformation($"Export: Exported settings to \"{folderPath}\"", GetType());

            return COTPluginUtility.S_OK;
        }

        /// <summary>
        /// The link button is hidden, so LinkLabel's fixed text and the empty click handler are not
        /// reached through that button.
        /// </summary>
        public int ShowLinkButton(Guid id, ref bool bShow)
        {
            bShow = false;

            return COTPluginUtility.S_OK;
        }

        public int LinkLabel(Guid id, ref string Text)
        {
            Text = "Link Test";

            return COTPluginUtility.S_OK;
        }

        public int ClickedLinkButton(Guid id)
        {
            return COTPluginUtility.S_OK;
        }

        /// <summary>
        /// Name, Title, Description and Version are fixed strings that the host displays. Icon
        /// returns null.
        /// </summary>
        public string Name
        {
            get
            {
                return "CaptureOnTouch plug-in for SFTP";
            }
        }

        public string Title
        {
            get
            {
                return "Send to SFTP Server";
            }
        }

        public string Description
        {
            get
            {
                return "Function to link SFTP and CaptureOnTouch";
            }
        }

        public string Version
        {
            get
            {
                return "1.1.0.3";
            }
        }

        public string Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// These fixed flags tell the host to offer both settings buttons, the summary, the file
        /// name and file type settings, and to treat the plug-in as executable.
        /// </summary>
        public bool ShowSettingButton
        {
            get
            {
                return true;
            }
        }

        public bool ShowCommonSettingButton
        {
            get
            {
                return true;
            }
        }

        public bool IsExecutable
        {
            get
            {
                return true;
            }
        }

        public bool ShowSettingsSummary
        {
            get
            {
                return true;
            }
        }

        public bool ShowFileNameSetting
        {
            get
            {
                return true;
            }
        }

        public bool ShowFileTypeSetting
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
