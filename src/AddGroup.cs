using System;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    public class AddGroup : Form
    {
        public Group Group { get; private set; }

        public AddGroup(Group group)
        {
            throw new NotImplementedException("issue 5");
        }

        public AddGroup(long parentID, Group.GroupBy groupBy)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
