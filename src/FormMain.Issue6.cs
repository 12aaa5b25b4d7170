using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        private void ToolStripButtonSearchClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 6");
        }

        private void SearchDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 6");
        }

        private void SearchFolderToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
