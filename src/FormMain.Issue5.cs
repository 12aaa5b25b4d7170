using System;
using System.ComponentModel;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace Easy_Disk_Catalog_Maker
{
    public partial class FormMain
    {
        private void ObjectListViewDisksItemDrag(object sender, ItemDragEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void TreeViewCategoriesItemDrag(object sender, ItemDragEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void TreeViewCategoriesDragEnter(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void TreeViewCategoriesDragDrop(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void TreeViewLocationsItemDrag(object sender, ItemDragEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void TreeViewLocationsDragEnter(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void TreeViewLocationsDragDrop(object sender, DragEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void LoanToolStripMenuItemClick(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void ContextMenuStripCategoriesOpening(object sender, CancelEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void ContextMenuStripLocationsOpening(object sender, CancelEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }

        private void ContextMenuStripContactsOpening(object sender, CancelEventArgs e)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
