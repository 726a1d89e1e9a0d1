using System;
using System.Linq;
using System.Windows.Forms;
using Renci.SshNet;

namespace SFTCOTPlugin
{
    /// <summary>
    /// Lists the folders of one server directory through the connected client it is given. A
    /// double-click opens a folder, ".." goes up, and OK returns the absolute path shown.
    /// </summary>
    public partial class SelectSftpDirectory : Form
    {
        private readonly SftpClient m_sftp;

        public string SelectedDirectory { get; private set; }

        public SelectSftpDirectory(SftpClient sftp, string workingDirectory, string path)
        {
            m_sftp = sftp;
            InitializeComponent();

            ShowDirectory(!string.IsNullOrEmpty(path) && sftp.Exists(path) ? path : workingDirectory);
        }

        /// <summary>
        /// The server resolves the path, so a relative one or one ending in ".." shows as the
        /// absolute directory it names.
        /// </summary>
        private void ShowDirectory(string path)
        {
            var directory = m_sftp.Get(path).FullName;

            lbDirectories.Items.Clear();
            if (directory != "/")
            {
                lbDirectories.Items.Add("..");
            }
            foreach (var folder in m_sftp.ListDirectory(directory).Where(f => f.IsDirectory && f.Name != "." && f.Name != "..").OrderBy(f => f.Name))
            {
                lbDirectories.Items.Add(folder.Name);
            }
            lblDirectory.Text = directory;
        }

        private void lbDirectories_DoubleClick(object sender, EventArgs e)
        {
            if (lbDirectories.SelectedItem != null)
            {
                ShowDirectory(lblDirectory.Text.TrimEnd('/') + "/" + lbDirectories.SelectedItem);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SelectedDirectory = lblDirectory.Text;
        }
    }
}
