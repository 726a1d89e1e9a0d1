/*
 * Edits the SFTP settings item stored under one Guid. Load copies any stored item into the
 * controls. Save validates the input, writes it back and persists it. Verify and the directory
 * button each build a temporary item from the controls and do their network work on a thread-pool
 * thread, disabling the form until a UI-thread callback re-enables it. The constructor binds the
 * method list before Load runs, so that Load can select a stored method, and m_keyFile is the
 * state shared between the key-file link, validation and saving.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using Telveren.COT.SftpPluginLib;
using Renci.SshNet;
using Renci.SshNet.Common;
using Renci.SshNet.Messages.Transport;
using AuthenticationMethod = Telveren.COT.SftpPluginLib.AuthenticationMethod;

namespace SFTCOTPlugin
{
    public partial class SftpConfigurationDialog : Form
    {
        /// <summary>
        /// Key into SftpPluginSettings for loading and saving; also copied into every temporary
        /// item this dialog builds.
        /// </summary>
        private readonly Guid m_id;
        /// <summary>
        /// Chosen key path, set only by Load or a confirmed file dialog; null or empty until then.
        /// The link label's text shows a placeholder instead when this is empty.
        /// </summary>
        private string m_keyFile;

        /// <summary>
        /// Binding the data source here, ahead of Load, means the list already holds the
        /// AuthenticationMethod items when Load assigns SelectedItem.
        /// </summary>
        public SftpConfigurationDialog(Guid id)
        {
            m_id = id;
            InitializeComponent();

            dlMethod.DataSource = AuthenticationMethod.List;
            // nameof keeps the value and display bindings tied to the property names of
            // AuthenticationMethod.
            dlMethod.ValueMember = nameof(AuthenticationMethod.Value);
            dlMethod.DisplayMember = nameof(AuthenticationMethod.Text);
        }

        /// <summary>
        /// Falls back to Invalid when nothing is selected or the item is not an
        /// AuthenticationMethod, so callers can read .Value without a null check.
        /// </summary>
        private AuthenticationMethod SelectedAuthenticationMethod => (dlMethod.SelectedItem as AuthenticationMethod) ?? AuthenticationMethod.Invalid;

        private void dlMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Key-file controls show only for "privatekey". The passphrase and password labels
            // share one text box and swap visibility. The value is kept rather than read back from
            // Visible, which reads false while the form is not yet shown.
            var isPrivateKey = SelectedAuthenticationMethod.Value == AuthenticationMethod.PrivateKey;
            // Chained assignment: all three get the same bool, so the key-file row is hidden and
            // disabled together.
            pnlKeyFile.Visible = llKeyFile.Enabled = lblKeyFile.Enabled = isPrivateKey;
            lblPassphrase.Visible = isPrivateKey;
            lblPassword.Visible = !isPrivateKey;
        }

        /// <summary>
        /// m_keyFile and the link text change only on OK; cancelling the file dialog keeps the
        /// previous choice.
        /// </summary>
        private void keyFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (openKeyFile.ShowDialog(this) == DialogResult.OK)
            {
                m_keyFile = openKeyFile.FileName;
                llKeyFile.Text = openKeyFile.FileName;
            }
        }

        /// <summary>
        /// With no stored item the controls keep their designer defaults and the method list keeps
        /// its first entry.
        /// </summary>
        private void SftpConfigurationDialog_Load(object sender, EventArgs e)
        {
            var dlgData = SftpPluginSettings.GetSettingsForGuid(m_id);
            if (dlgData != null)
            {
                dlMethod.SelectedItem = AuthenticationMethod.GetFromValue(dlgData.AuthMethod);
                tbServerFingerprint.Text = dlgData.Fingerprint;
                tbServerUrl.Text = dlgData.GetServerUrlAndPort();
                tbPassword.Text = dlgData.GetPassword();
                tbUsername.Text = dlgData.Username;
                m_keyFile = dlgData.KeyFile;
                // Same placeholder text as the designer uses, so a stored empty key path looks
                // like a fresh dialog.
                llKeyFile.Text = string.IsNullOrEmpty(m_keyFile) ? "<Select a key file>" : m_keyFile;
                tbOutputDirectory.Text = dlgData.OutputDirectory;
                cbCreateIfDoesntExist.Checked = dlgData.CreateOutputOnUpload;
            }
            // Called directly so the key-file row and the password/passphrase labels match the
            // current method even when no selection change was raised, for example when nothing
            // was stored.
            dlMethod_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Collects every problem into one message box instead of stopping at the first. With
        /// forFingerprintVerification only the method and hostname are checked, because fetching
        /// the host key needs no credentials. Example: method Password, empty hostname and
        /// username, flag false gives two lines, "Enter a Server Hostname" and "Enter a Username",
        /// and returns false.
        /// </summary>
        private bool ValidateSettings(bool forFingerprintVerification = false)
        {
            var error = new System.Text.StringBuilder();

            // An unselected method skips every other check, so the user sees only that one
            // message.
            if (SelectedAuthenticationMethod.Value == AuthenticationMethod.Invalid.Value)
                error.AppendLine("Select an authentication method");
            else
            {
                if (string.IsNullOrEmpty(tbServerUrl.Text))
                    error.AppendLine("Enter a Server Hostname");

                if (!forFingerprintVerification && string.IsNullOrEmpty(tbUsername.Text))
                    error.AppendLine("Enter a Username");

                switch (SelectedAuthenticationMethod.Value)
                {
                    case AuthenticationMethod.PrivateKey:
                        if (!forFingerprintVerification)
                        {
                            // The existence check happens only here; the file is not opened until
                            // a connection is made.
                            if (string.IsNullOrEmpty(m_keyFile))
                                error.AppendLine("Select a key file");
                            else if (!System.IO.File.Exists(m_keyFile))
                                error.AppendLine($"Key file not found at {m_keyFile}");
                        }
                        break;
                    case AuthenticationMethod.Password:
                        if (!forFingerprintVerification && string.IsNullOrEmpty(tbPassword.Text))
                            error.AppendLine("Enter a Password");
                        break;
                }
            }

            if (error.Length > 0)
            {
                MessageBox.Show(this, error.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a client built from the current, unsaved input, or null after an error has
        /// already been shown. The item uses IsClearText with the typed password and is never added
        /// to the settings. The caller connects the client and disposes it.
        /// </summary>
        private SftpClient SftpClientFromForm()
        {
            if (!ValidateSettings())
                return null;

            var dlgData = new SftpPluginItem
            {
                Guid = m_id,
                AuthMethod = SelectedAuthenticationMethod.Value,
                KeyFile = llKeyFile.Text,
                Fingerprint = tbServerFingerprint.Text,
                OutputDirectory = tbOutputDirectory.Text,
                Username = tbUsername.Text,
                Password = tbPassword.Text ?? "",
                IsClearText = true
            };
            dlgData.SetServerUrlAndPort(tbServerUrl.Text);
            try
            {
                // The callback receives the server's host key during connection and decides trust
                // by comparing it with the fingerprint text box.
                return SftpControl.SftpClientFromSettings(dlgData, (o, args) =>
                {
                    // Normalises the typed fingerprint: lower case, with colons and spaces each
                    // replaced by a '\0' character. For example "AB:CD" becomes "ab\0cd".
                    var uiFingerprint = string.IsNullOrEmpty(tbServerFingerprint.Text) ? "" : tbServerFingerprint.Text.ToLower().Replace(':', '\0').Replace(' ', '\0');

                    var formatted = new System.Text.StringBuilder();
                    // Builds lower-case two-digit hex bytes joined by colons: bytes 0xAB,0xCD give
                    // "ab:cd", and the colon replacement below turns that into "ab\0cd", the same
                    // shape as the typed value.
                    foreach (var b in args.FingerPrint)
                    {
                        formatted.Append(formatted.Length > 0 ? ":" : "");
                        formatted.Append(b.ToString("x2"));
                    }

                    // Case-insensitive comparison. An empty text box matches only an empty
                    // fingerprint, so a blank field refuses any server that sends key bytes.
                    args.CanTrust = string.Compare(formatted.Replace(':', '\0').ToString(), uiFingerprint, StringComparison.CurrentCultureIgnoreCase) == 0;
                    if (!args.CanTrust)
                    {
                        var msg = "The fingerprints don't match. Cancelling operation";
                        Logger.LogError("{0}: {1}", GetType(), "SftpClientFromForm", msg);
                        // Invoke runs the message box on the UI thread whichever thread raised the
                        // callback.
                        Invoke((MethodInvoker)(() =>
                        {
                            MessageBox.Show(this, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }));
                    }
                }, false);
            }
            catch (FormatException fe)
            {
                // A FormatException is reported as a bad hostname rather than with its own message
                // text.
                Logger.LogError("{0}: {1}", GetType(), "SftpClientFromForm", fe.Message);
                Invoke((MethodInvoker)(() =>
                {
                    MessageBox.Show(this, $"The server hostname is invalid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
            catch (Exception ex)
            {
                Logger.LogError("{0}: {1}", GetType(), "SftpClientFromForm", ex.Message);
                Invoke((MethodInvoker)(() =>
                {
                    MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }

            return null;
        }

        /// <summary>
        /// Starts a connection whose host-key callback always refuses the key, so the exchange
        /// stops after the server's fingerprint is known. The fingerprint is then compared with, or
        /// offered as, the text box value. Only the hostname and method need to be valid for this.
        /// </summary>
        private void btnVerifyFingerprint_Click(object sender, EventArgs e)
        {
            if (!ValidateSettings(true))
                return;

            var dlgData = new SftpPluginItem
            {
                Guid = m_id,
                AuthMethod = SelectedAuthenticationMethod.Value,
                KeyFile = llKeyFile.Text,
                Fingerprint = tbServerFingerprint.Text,
                OutputDirectory = tbOutputDirectory.Text,
                Username = tbUsername.Text,
                Password = tbPassword.Text ?? "",
                IsClearText = true
            };
            dlgData.SetServerUrlAndPort(tbServerUrl.Text);
            // The whole form stays disabled while the worker runs. Every exit path sets Enabled
            // back to true on the UI thread: the callback, an SSH error other than the key
            // exchange that the callback ended, and the general catch.
            Enabled = false;
            // Set by the callback and read in the catch below to tell a refused key apart from a
            // failure that happened before any key arrived.
            var hostKeyReceived = false;
            System.Threading.ThreadPool.QueueUserWorkItem(state =>
                {
                    try
                    {
                        using (var sftp = SftpControl.SftpClientToGetFingerprint(dlgData, (o, args) =>
                        {
                            // Refusing trust ends the key exchange. Connect then fails, which is
                            // the expected outcome here.
                            args.CanTrust = false;
                            hostKeyReceived = true;

                            // Comparison and dialogs are queued on another pool thread and
                            // marshalled through Invoke, so the host-key callback returns without
                            // waiting for the user.
                            System.Threading.ThreadPool.QueueUserWorkItem(callbackState =>
                            {
                                var strFingerPrint = SftpControl.ConvertFingerprintToString(args.FingerPrint);
                                Invoke((MethodInvoker)(() =>
                                {
                                    // Three outcomes: a typed value that matches shows success; a
                                    // mismatch offers to replace it with the server's; an empty
                                    // box offers to fill it in.
                                    if (!string.IsNullOrEmpty(tbServerFingerprint.Text))
                                    {
                                        if (SftpControl.VerifyServerFingerprint(tbServerFingerprint.Text, args.FingerPrint))
                                        {
                                            MessageBox.Show(this, "The fingerprints match.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            if (MessageBox.Show(this, $"The server's {args.HostKeyName} fingerprint:\r\n\r\n\t{strFingerPrint}\r\n\r\ndoes not match the one supplied by you:\r\n\r\n\t{tbServerFingerprint.Text}\r\n\r\nPlease verify that the server's fingerprint is valid.\r\n\r\nWould you like to use the server's fingerprint?\r\n\r\n*Please note that any attempt to connect to the server will fail if the fingerprint you supply does not match the server fingerprint.", "Please verify the server's fingerprint",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                                            {
                                                tbServerFingerprint.Text = strFingerPrint;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (MessageBox.Show(this, $"The {args.HostKeyName} fingerprint is: {strFingerPrint}.\r\n\r\nVerify that the fingerprint is correct.\r\n\r\nWould you like to use this fingerprint?", "Please verify",
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                        {
                                            tbServerFingerprint.Text = strFingerPrint;
                                        }
                                    }

                                    Enabled = true;
                                }));

                            });
                        }))
                        {
                            try
                            {
                                // The finally runs Disconnect even when Connect throws, before the
                                // exception reaches the catches below.
                                sftp.Connect();
                            }
                            finally
                            {
                                sftp.Disconnect();
                            }
                        }
                    }
                    catch (SshConnectionException sce)
                    {
                        switch (sce.DisconnectReason)
                        {
                            // KeyExchangeFailed is the expected result of refusing the key. The
                            // fingerprint callback has already shown the result and will re-enable
                            // the form, so nothing is shown here. A key exchange that failed before
                            // the host key arrived is reported below like any other error.
                            case DisconnectReason.KeyExchangeFailed when hostKeyReceived:
                                break;

                            default:
                                Invoke((MethodInvoker)(() =>
                                {
                                    MessageBox.Show(this, sce.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    Enabled = true;
                                }));
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Invoke((MethodInvoker)(() =>
                        {
                            MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Enabled = true;
                        }));
                    }
                }
            );
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The OK button has no DialogResult (Mono closes a dialog on it before this handler
            // runs), so the dialog closes only through Close() below and stays open, with the
            // input, when validation fails.
            if (!ValidateSettings())
            {
                return;
            }

            // An existing item is updated in place; otherwise a new one carrying only the Guid is
            // added to the settings list, then filled below.
            var dlgData = SftpPluginSettings.GetSettingsForGuid(m_id);
            if (dlgData == null)
            {
                dlgData = new SftpPluginItem
                {
                    Guid = m_id
                };
                SftpPluginSettings.AddItem(dlgData);
            }

            try
            {
                dlgData.SetServerUrlAndPort(tbServerUrl.Text);
                dlgData.AuthMethod = SelectedAuthenticationMethod.Value;
                dlgData.Fingerprint = tbServerFingerprint.Text;
                // Stored through SetPassword, unlike the temporary items, which set Password
                // directly with IsClearText.
                dlgData.SetPassword(tbPassword.Text);
                dlgData.Username = tbUsername.Text;
                // m_keyFile is saved rather than the link text, so the placeholder string is never
                // stored as a path.
                dlgData.KeyFile = m_keyFile;
                dlgData.OutputDirectory = tbOutputDirectory.Text;
                dlgData.CreateOutputOnUpload = cbCreateIfDoesntExist.Checked;
                // Persisting comes before Close, and Close is reached only when no step above has
                // thrown.
                SftpPluginSettings.SaveCurrent();
                Close();
            }
            catch (FormatException fe)
            {
                // The dialog stays open so the user can correct the hostname.
                Invoke((MethodInvoker)(() =>
                {
                    MessageBox.Show(this, fe.Message, "Invalid Server Hostname", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }

        private void btnSelectDirectory_Click(object sender, EventArgs e)
        {
            // Built on the UI thread because validation and error reporting show message boxes; a
            // null result means the user has already been told why.
            var sftp = SftpClientFromForm();
            if (sftp == null)
                return;

            Enabled = false;
            // Read on the UI thread before queuing, because the worker must not touch controls
            // directly.
            var path = tbOutputDirectory.Text;
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                // Invoke blocks until the delegate finishes, so the client stays connected while
                // the directory dialog is open and is disposed only after it closes.
                using (sftp)
                {
                    try
                    {
                        sftp.Connect();

                        // The browser starts from the session's working directory and is given the
                        // current output path.
                        var selectDlg = new SelectSftpDirectory(sftp, sftp.WorkingDirectory, path);
                        Invoke((MethodInvoker)(() =>
                        {
                            if (selectDlg.ShowDialog(this) == DialogResult.OK)
                            {
                                tbOutputDirectory.Text = selectDlg.SelectedDirectory;
                            }
                            selectDlg.Dispose();
                            Enabled = true;
                        }));
                    }
                    catch (Exception ex)
                    {
                        Invoke((MethodInvoker)(() =>
                        {
                            MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Enabled = true;
                        }));
                    }
                }
            });
        }

        private void tbCustomFileNameFormat_TextChanged(object sender, EventArgs e)
        {
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Looks for the help file in the directory named by the executing assembly's CodeBase
            // and opens its index.
            var fn = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase) + @"\SFTPPluginHelp.chm";
            Help.ShowHelpIndex(this, fn);
        }
    }
}
