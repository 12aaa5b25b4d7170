using System;
using System.Windows.Forms;

namespace Easy_Disk_Catalog_Maker
{
    public class AddContact : Form
    {
        public Contact Contact { get; private set; }

        public AddContact()
        {
            throw new NotImplementedException("issue 5");
        }

        public AddContact(Contact contact)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
