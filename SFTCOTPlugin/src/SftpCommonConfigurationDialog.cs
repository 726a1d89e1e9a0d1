using System;
using System.Windows.Forms;
using Telveren.COT.SftpPluginLib;

namespace SFTCOTPlugin
{
    /// <summary>
    /// Edits the settings common to every job: the log level that Logger filters by.
    /// </summary>
    public partial class SftpCommonConfigurationDialog : Form
    {
        public SftpCommonConfigurationDialog()
        {
            InitializeComponent();

            dlLogLevel.DataSource = Enum.GetValues(typeof(Logger.LogLevel));
        }

        private void SftpCommonConfigurationDialog_Load(object sender, EventArgs e)
        {
            // Settings are reloaded so the dialog shows what was last saved.
            SftpPluginSettings.Load();
            dlLogLevel.SelectedItem = (Logger.LogLevel)SftpPluginSettings.GetLogLevel();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SftpPluginSettings.Settings.LogLevel = (int)(Logger.LogLevel)dlLogLevel.SelectedItem;
            SftpPluginSettings.SaveCurrent();
        }
    }
}
