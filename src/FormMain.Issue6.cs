using System;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        private void ToolStripButtonSearchClick(object sender, EventArgs e)
        {
            var search = new SearchDialog();
            search.ShowDialog();
        }

        private void SearchDiskToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (objectListViewDisks.SelectedObject != null)
            {
                var search = new SearchDialog(objectListViewDisks.SelectedObject, FileSystemObject.SmallImageList);
                search.ShowDialog();
            }
        }

        private void SearchFolderToolStripMenuItemClick(object sender, EventArgs e)
        {
            if (treeListViewFolders.SelectedObject != null)
            {
                var search = new SearchDialog(treeListViewFolders.SelectedObject, FileSystemObject.SmallImageList);
                search.ShowDialog();
            }
        }
    }
}
