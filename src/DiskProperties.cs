using System;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    public class DiskProperties : Form
    {
        public DiskProperties(Disk disk)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
