using System;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    public class ScanDialog : Form
    {
        public static ScanDialog CurrentInstance;
    }
}
