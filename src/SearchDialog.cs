using System;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    public class SearchDialog : Form
    {
        public SearchDialog()
        {
            throw new NotImplementedException("issue 6");
        }

        public SearchDialog(Group group)
        {
            throw new NotImplementedException("issue 6");
        }

        public SearchDialog(object scope, ImageList imageList)
        {
            throw new NotImplementedException("issue 6");
        }
    }
}
