using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        private void OptionsToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void StatisticsToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void HelpToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void WebsiteToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void SupportToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void AboutToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void OrderOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void RegistrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void ShowUpdateNotificationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void ToolStripButtonPrintClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void ToolStripButtonEjectTrayClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }

        private void ToolStripButtonCloseTrayClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 7");
        }
    }
}
