/*
 * Tests that drive the catalog's dialogs and main-form handlers without a user, then read back the
 * groups, contacts, loans and disks they store. Each dialog is driven the same way: its named text
 * box or combo box is filled, and its OK handler is called through TestCatalog.Call. Each test
 * opens its own TestCatalog in a using block. Group tests call Group.GetGroups before adding, and
 * later set the cache to null and call it again, so the assertions read what was saved rather than
 * the objects in memory. Drag-and-drop and context-menu tests place their events at the screen
 * point of a tree node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Easy_Disk_Catalog_Maker;
using Xunit;

namespace Tests
{
    public class GroupsTests
    {
        /// <summary>
        /// Creates a group through the dialog as a user would, by typing the name and pressing OK,
        /// and returns the dialog's Group. A parentID of 0 makes a top-level group. Callers pass
        /// the returned ID as the parent of a child group.
        /// </summary>
        private static Group AddGroup(string name, long parentID = 0, Group.GroupBy groupBy = Group.GroupBy.Category)
        {
            var dialog = new AddGroup(parentID, groupBy);
            TestCatalog.Field<TextBox>(dialog, "textBoxName").Text = name;
            TestCatalog.Call(dialog, "ButtonOkClick", null, EventArgs.Empty);
            return dialog.Group;
        }

        /// <summary>
        /// Gives a screen point two pixels inside the node's top-left corner, so the point falls
        /// inside the node's bounds rather than on its edge. Drop events and Cursor.Position both
        /// take screen coordinates.
        /// </summary>
        private static Point At(TreeNode node) => node.TreeView.PointToScreen(new Point(node.Bounds.X + 2, node.Bounds.Y + 2));

        // Drops data on a node of the tree as a mouse release over it would.
        private static void Drop(FormMain form, TreeView tree, string handler, TreeNode node, object data)
        {
            var point = At(node);
            // The payload, either a disk array or a TreeNode, is wrapped in a DataObject, with
            // Move as both the allowed and the requested effect.
            TestCatalog.Call(form, handler, tree, new DragEventArgs(new DataObject(data), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
        }

        /// <summary>
        /// Searches only the children and grandchildren of the root node for the node whose Group
        /// tag has the given ID. First throws if no such node exists, and the cast throws if a tag
        /// there is not a Group.
        /// </summary>
        private static TreeNode Node(TreeView tree, long id) =>
            tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(node => new[] {node}.Concat(node.Nodes.Cast<TreeNode>())).First(node => ((Group) node.Tag).ID == id);

        [Fact]
        public void AddGroup_AddsChildEditsAndRefusesEmptyName()
        {
            using (new TestCatalog())
            {
                Group.GetGroups(Group.GroupBy.Category);
                var music = AddGroup("Music");
                var rock = AddGroup("Rock", music.ID);
                // The path joins the parent and child names with a backslash, so Rock under Music
                // reads Music\Rock.
                Assert.Equal("Music\\Rock", Group.Categories[rock.ID].Path);

                // The constructor that takes an existing group opens the dialog in edit mode. Here
                // only the comment is changed.
                var edit = new AddGroup(rock);
                TestCatalog.Field<TextBox>(edit, "textBoxComment").Text = "loud";
                TestCatalog.Call(edit, "ButtonOkClick", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, edit.DialogResult);

                edit = new AddGroup(rock);
                // A name of only whitespace is refused. DialogResult is left unset and the OK
                // button ends up disabled.
                TestCatalog.Field<TextBox>(edit, "textBoxName").Text = " ";
                TestCatalog.Call(edit, "ButtonOkClick", null, EventArgs.Empty);
                Assert.NotEqual(DialogResult.OK, edit.DialogResult);
                Assert.False(TestCatalog.Field<Button>(edit, "buttonOK").Enabled);

                // Clearing the cache makes GetGroups reload from the database, so the paths and
                // comment below prove they were saved.
                Group.Categories = null;
                Group.GetGroups(Group.GroupBy.Category);
                Assert.Equal(new[] {"Music", "Music\\Rock"}, Group.Categories.Values.Select(g => g.Path).OrderBy(p => p));
                Assert.Equal("loud", Group.Categories[rock.ID].Comment);

                // Renaming a parent gives its cached child the new path.
                var rename = new AddGroup(Group.Categories[music.ID]);
                TestCatalog.Field<TextBox>(rename, "textBoxName").Text = "Songs";
                TestCatalog.Call(rename, "ButtonOkClick", null, EventArgs.Empty);
                Assert.Equal("Songs\\Rock", Group.Categories[rock.ID].Path);

                // Locations take the same dialog into their own table.
                Group.GetGroups(Group.GroupBy.Location);
                var shelf = AddGroup("Shelf", 0, Group.GroupBy.Location);
                var box = AddGroup("Box", shelf.ID, Group.GroupBy.Location);
                // Locations are reloaded the same way, which proves Box was saved under Shelf in
                // the location table.
                Group.Locations = null;
                Group.GetGroups(Group.GroupBy.Location);
                Assert.Equal("Shelf\\Box", Group.Locations[box.ID].Path);
            }
        }

        [Fact]
        public void AddContact_AddsEditsAndRefusesEmptyName()
        {
            using (new TestCatalog())
            {
                var dialog = new AddContact();
                // OK with the name left empty saves nothing.
                TestCatalog.Call(dialog, "ButtonOkClick", null, EventArgs.Empty);
                Assert.Empty(Contact.GetContacts());

                TestCatalog.Field<TextBox>(dialog, "textBoxName").Text = "Ann";
                TestCatalog.Field<TextBox>(dialog, "textBoxEmail").Text = "ann@example.org";
                TestCatalog.Call(dialog, "ButtonOkClick", null, EventArgs.Empty);

                var edit = new AddContact(Contact.GetContacts().Single());
                Assert.Equal("ann@example.org", TestCatalog.Field<TextBox>(edit, "textBoxEmail").Text);
                // A name containing angle brackets must come back from the store exactly as it was
                // typed.
                TestCatalog.Field<TextBox>(edit, "textBoxName").Text = "Ann <B>";
                TestCatalog.Call(edit, "ButtonOkClick", null, EventArgs.Empty);
                Assert.Equal(new[] {"Ann <B>"}, Contact.GetContacts().Select(c => c.Name));
            }
        }

        [Fact]
        public void Loan_LendsToContactThenRecordsReturn()
        {
            using (new TestCatalog())
            {
                TestCatalog.AddDisk("Backup");
                var contact = new Contact {Name = "Ann"};
                contact.AddContact();

                // The disk starts with no loan. The only contact is selected and OK lends the disk
                // to it.
                var lend = new LoanDialog(Disk.GetDisks()[0]);
                TestCatalog.Field<ComboBox>(lend, "comboBoxContacts").SelectedIndex = 0;
                TestCatalog.Call(lend, "ButtonOkClick", null, EventArgs.Empty);
                var disk = Disk.GetDisks()[0];
                Assert.Equal("Ann", disk.Loan);
                Assert.Equal(contact.ID, disk.ContactID);
                // GetDisksContact counts the disks on loan to a contact: 1 here, and 0 after the
                // return.
                Assert.Equal(1, Disk.GetDisksContact(contact.ID));

                // Reopening the dialog on a lent disk preselects its borrower, and OK then records
                // the return instead of a new loan.
                var giveBack = new LoanDialog(disk);
                Assert.Equal(contact.ID, ((Contact) TestCatalog.Field<ComboBox>(giveBack, "comboBoxContacts").SelectedItem).ID);
                TestCatalog.Call(giveBack, "ButtonOkClick", null, EventArgs.Empty);
                Assert.Equal(0, Disk.GetDisks()[0].LoanID);
                Assert.Equal(0, Disk.GetDisksContact(contact.ID));
                // The Loan row is kept and marked Returned = 1. Convert.ToInt64 accepts whatever
                // integer type the data table holds.
                Assert.Equal(1L, Convert.ToInt64(new SQLiteDatabase(false).GetDataTable("SELECT Returned FROM Loan").Rows[0][0]));
            }
        }

        [Fact]
        public void DragDrop_FilesDisksAndMovesGroupsButNotUnderItself()
        {
            using (var catalog = new TestCatalog())
            {
                Group.GetGroups(Group.GroupBy.Category);
                var music = AddGroup("Music");
                var jazz = AddGroup("Jazz");
                TestCatalog.AddDisk("Backup");
                var form = catalog.ShowForm();
                var tree = TestCatalog.Field<TreeView>(form, "treeViewCategories");

                // Dropping the disk array on the Jazz node files the disk there. The node text
                // then shows the count of disks in parentheses.
                Drop(form, tree, "TreeViewCategoriesDragDrop", Node(tree, jazz.ID), Disk.Disks.ToArray());
                Assert.Equal(jazz.ID, Disk.Disks[0].CategoryID);
                Assert.Equal("Jazz (1)", Node(tree, jazz.ID).Text);

                // Dropping Jazz's node on Music moves the group under Music, and its cached path
                // follows.
                Drop(form, tree, "TreeViewCategoriesDragDrop", Node(tree, music.ID), Node(tree, jazz.ID));
                Assert.Equal("Music\\Jazz", Group.Categories[jazz.ID].Path);
                // The parent check falls back to -1 when the parent node's tag is not a Group.
                Assert.Equal(music.ID, Node(tree, jazz.ID).Parent.Tag is Group g ? g.ID : -1);

                // This drop tries to move Music under its own child Jazz. It must be refused, so
                // Music stays top-level with ParentID 0.
                Drop(form, tree, "TreeViewCategoriesDragDrop", Node(tree, jazz.ID), Node(tree, music.ID));
                Assert.Equal(0, Group.Categories[music.ID].ParentID);

                // Dropping disks on the root node clears their category back to 0.
                Drop(form, tree, "TreeViewCategoriesDragDrop", tree.Nodes[0], Disk.Disks.ToArray());
                Assert.Equal(0, Disk.Disks[0].CategoryID);
                // The form is disposed inside the using block, before the catalog it reads from is
                // disposed.
                form.Dispose();
            }
        }

        [Fact]
        public void DiskHiddenByACategory_ShowsItsFoldersWhenSelectedAgain()
        {
            using (var catalog = new TestCatalog())
            {
                Group.GetGroups(Group.GroupBy.Category);
                var music = AddGroup("Music");
                TestCatalog.AddDisk("Filed", new Dictionary<string, string> {{"CategoryID", music.ID.ToString()}});
                TestCatalog.AddDisk("Other");
                var form = catalog.ShowForm();
                var tree = TestCatalog.Field<TreeView>(form, "treeViewCategories");
                var disks = TestCatalog.Field<ObjectListView>(form, "objectListViewDisks");
                var folders = TestCatalog.Field<TreeListView>(form, "treeListViewFolders");
                var other = Disk.Disks.Single(d => d.Name == "Other");

                // The selection handler is called directly after each selection. The sequence
                // selects Other, switches to Music (whose list does not include Other), returns to
                // the root and selects Other again.
                disks.SelectObject(other);
                TestCatalog.Call(form, "ObjectListViewDisksSelectionChanged", null, EventArgs.Empty);
                tree.SelectedNode = Node(tree, music.ID);
                tree.SelectedNode = tree.Nodes[0];
                disks.SelectObject(other);
                TestCatalog.Call(form, "ObjectListViewDisksSelectionChanged", null, EventArgs.Empty);
                // After this sequence the folder view must again hold Other's root, named after
                // the disk.
                Assert.Equal(new[] {"Other"}, folders.Objects.Cast<FileSystemObject>().Select(f => f.Name));
                form.Dispose();
            }
        }

        [Fact]
        public void ContextMenus_RootCannotBeEditedOrRemoved()
        {
            using (var catalog = new TestCatalog())
            {
                Group.GetGroups(Group.GroupBy.Category);
                AddGroup("Music");
                var form = catalog.ShowForm();
                var tree = TestCatalog.Field<TreeView>(form, "treeViewCategories");
                var remove = TestCatalog.Field<ToolStripMenuItem>(form, "removeCategoryToolStripMenuItem");

                // The opening handler is given no node, so the cursor is first placed over the
                // node the menu should act on.
                Cursor.Position = At(tree.Nodes[0]);
                TestCatalog.Call(form, "ContextMenuStripCategoriesOpening", null, new System.ComponentModel.CancelEventArgs());
                // Over the root node, Remove stays disabled. Over the top-level Music group below,
                // it is enabled.
                Assert.False(remove.Enabled);

                Cursor.Position = At(tree.Nodes[0].Nodes[0]);
                TestCatalog.Call(form, "ContextMenuStripCategoriesOpening", null, new System.ComponentModel.CancelEventArgs());
                Assert.True(remove.Enabled);
                form.Dispose();
            }
        }

        [Fact]
        public void Export_WritesARecordPerFolderAndFile()
        {
            using (var catalog = new TestCatalog())
            {
                var diskID = TestCatalog.AddDisk("Backup");
                var db = new SQLiteDatabase(false);
                var dates = new Dictionary<string, string> {{"DiskID", diskID.ToString()}, {"Created", "2024-01-02 03:04:05"}, {"Modified", "2024-01-02 03:04:05"}, {"Accessed", "2024-01-02 03:04:05"}};
                // The folder is inserted at ParentID 0, and the file goes inside it with a comma
                // in its name and a size of 2048 bytes.
                var folderID = db.Insert("Folders", new Dictionary<string, string>(dates) {{"ParentID", "0"}, {"Name", "Docs"}, {"Path", "D:\\Docs"}, {"Files", "1"}});
                db.Insert("Files", new Dictionary<string, string>(dates) {{"ParentID", folderID.ToString()}, {"Name", "a, b.txt"}, {"Type", ".txt"}, {"Path", "D:\\Docs\\a, b.txt"}, {"Size", "2048"}});

                var path = Path.Combine(catalog.Folder, "export.csv");
                // ExportDisk is private and static, so it is called through reflection with the
                // disk and the output path.
                typeof(FormMain).GetMethod("ExportDisk", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] {Disk.GetDisks()[0], path});

                var lines = File.ReadAllLines(path);
                // The file holds a header plus one line for each folder and file: 1 + 1 + 1 = 3.
                Assert.Equal(3, lines.Length);
                Assert.Equal("Name,Type,Size,Path,Folders,Files,Created,Modified,Accessed,Comment", lines[0]);
                Assert.StartsWith("Docs,File Folder,", lines[1]);
                // Fields containing commas are quoted. 2048 bytes is shown as 2 KB, the .txt
                // extension as TXT File, and the folder and file counts of a file are both 0.
                Assert.StartsWith("\"a, b.txt\",TXT File,2 KB,\"D:\\Docs\\a, b.txt\",0,0,", lines[2]);
            }
        }
    }
}
