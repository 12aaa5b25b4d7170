using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        private void ObjectListViewDisksSelectionChanged(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void ObjectListViewDisksCellEditFinishing(object sender, CellEditEventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void TreeListViewFoldersSelectedIndexChanged(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void TreeListViewFoldersMouseDoubleClick(object sender, MouseEventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void TreeListViewFoldersCellEditValidating(object sender, CellEditEventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void ListViewFilesAboutToCreateGroups(object sender, CreateGroupsEventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void ToolStripFilterTextBoxFiles_TextChanged(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void RenameDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void RemoveToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void PropertiesDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void RenameFolderToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void PropertiesToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void ContextMenuStripOpening(object sender, CancelEventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void ContextMenuStripFoldersOpening(object sender, CancelEventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }

        private void ContextMenuStripFilesOpening(object sender, CancelEventArgs e)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
