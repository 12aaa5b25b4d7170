using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        private void ToolStripButtonScanDiskClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 3");
        }

        private void ScanInsertedDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 3");
        }

        private void ScanRepeatedlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 3");
        }

        private void ObjectListViewDisksDragEnter(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("issue 3");
        }

        private void ObjectListViewDisksDragDrop(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
