using System;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    public class PropertiesDialog : Form
    {
        public PropertiesDialog(FileSystemObject fileSystemObject)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
