/*
 * Tests the main window's browse panes against a throwaway catalog. Each test gets a fresh
 * TestCatalog holding one disk named Backup, with a Photos folder and three files, and opens the
 * form on it. Instead of clicking, the tests call the form's own handlers by name through
 * TestCatalog.Call and read its private controls by name through Field, so renaming a control or
 * handler breaks them. Assertions check both what the disk list, folder tree and file list show
 * and what the SQLite tables hold afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Easy_Disk_Catalog_Maker;
using Xunit;

namespace Tests
{
    public class BrowseTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor, so the catalog already exists when
        /// AddDisk and ShowForm use it.
        /// </summary>
        private readonly TestCatalog _catalog = new TestCatalog();
        private readonly FormMain _form;
        /// <summary>
        /// ID of the Backup disk; every row Add writes carries it as DiskID.
        /// </summary>
        private readonly long _diskID;

        public BrowseTests()
        {
            // The drive letter is the catalog's temporary folder, so the Explorer test can put a
            // real file9.txt there; the counts 1 and 3 match the one folder and three files added
            // next.
            _diskID = TestCatalog.AddDisk("Backup", new Dictionary<string, string>
            {
                {"Label", "BK"}, {"DriveLetter", _catalog.Folder}, {"Folders", "1"}, {"Files", "3"}
            });
            // ParentID 0 puts a row at the disk root; the ID returned for Photos becomes the
            // parent of a.jpg, so the root lists Photos, file10.txt and file9.txt while a.jpg
            // appears only inside Photos.
            var photos = Add("Folders", 0, "Photos", "File Folder");
            // file10.txt goes in before file9.txt so the unsorted order differs from the natural
            // sort checked later, which puts file9.txt first.
            Add("Files", 0, "file10.txt", ".txt");
            Add("Files", 0, "file9.txt", ".txt");
            Add("Files", photos, "a.jpg", ".jpg");
            _form = _catalog.ShowForm();
            // Processes pending window messages so the form's initial selection and list filling
            // are done before a test inspects them.
            Application.DoEvents();
        }

        public void Dispose()
        {
            _form.Dispose();
            _catalog.Dispose();
        }

        /// <summary>
        /// Inserts one Folders or Files row for the Backup disk and returns its new ID; Path equals
        /// the name and all three timestamps share one fixed value. A preview names a file under
        /// SQLiteDatabase.PreviewsDirectory, which the calling test writes itself, and comes with a
        /// Metadata text.
        /// </summary>
        private long Add(string table, long parentID, string name, string type, string preview = null)
        {
            var row = new Dictionary<string, string>
            {
                {"ParentID", parentID.ToString()}, {"DiskID", _diskID.ToString()}, {"Name", name}, {"Type", type}, {"Path", name},
                {"Created", "2026-01-01 10:00:00"}, {"Modified", "2026-01-01 10:00:00"}, {"Accessed", "2026-01-01 10:00:00"}
            };
            if (preview != null)
            {
                row.Add("Preview", preview);
                row.Add("Metadata", "Codec: none");
            }

            // Unlike SQLiteDatabase(true), which the compaction test must commit, this write needs
            // no commit step before later reads see it.
            return new SQLiteDatabase(false).Insert(table, row);
        }

        private T Field<T>(string name) => TestCatalog.Field<T>(_form, name);

        private void Call(string handler, object sender = null) => TestCatalog.Call(_form, handler, sender, EventArgs.Empty);

        private TreeListView Tree => Field<TreeListView>("treeListViewFolders");
        private ObjectListView Files => Field<ObjectListView>("listViewFiles");
        /// <summary>
        /// Aliases of the rows as displayed, after any filter and sort, which is what the ordering
        /// asserts compare.
        /// </summary>
        private string[] Names => Files.Items.Cast<OLVListItem>().Select(i => ((FileSystemObject) i.RowObject).Alias).ToArray();
        /// <summary>
        /// Searches all objects by Alias, not only the visible rows, and throws if none matches.
        /// </summary>
        private FileSystemObject Entry(string alias) => Files.Objects.Cast<FileSystemObject>().First(f => f.Alias == alias);

        /// <summary>
        /// First column of the first row; throws when the query returns no rows.
        /// </summary>
        private static object Row(string sql) => new SQLiteDatabase(false).GetDataTable(sql).Rows[0][0];

        // Types into the cell editor that a rename opened on the list's rows (Mono's item_control), and ends the edit.
        private static void Type(ObjectListView list, string text)
        {
            // Single() requires exactly one TextBox in the editor; the field is declared on
            // ListView, hence the third argument.
            TestCatalog.Field<Control>(list, "item_control", typeof(ListView)).Controls.OfType<TextBox>().Single().Text = text;
            list.FinishCellEdit(true);
        }

        [Fact]
        public void SelectingADiskShowsItsTreeAndFoldersListTheirEntries()
        {
            var root = (FileSystemObject) Tree.SelectedObject;
            // The tree's root is the disk itself: ID 0 (a long, hence 0L), the disk's name, and
            // the Fixed image key.
            Assert.Equal(new object[] {0L, "Backup", "Fixed"}, new object[] {root.ID, root.Alias, Tree.Items[0].ImageKey});
            // Before any sort the folder comes first, then the files in insertion order.
            Assert.Equal(new[] {"Photos", "file10.txt", "file9.txt"}, Names);
            Assert.True(Field<ToolStripButton>("toolStripButtonRemove").Enabled && Field<ToolStripButton>("toolStripButtonProperties").Enabled);
            var up = Field<ToolStripButton>("toolStripButtonUp");
            // At the disk root there is nothing to go up to.
            Assert.False(up.Enabled);

            // Opening a folder from the list selects it in the tree; Up goes back to the root.
            Files.SelectObject(Entry("Photos"));
            TestCatalog.Call(_form, "ListViewFilesDoubleClick", null, EventArgs.Empty);
            // Only a.jpg has the Photos row as its parent.
            Assert.Equal(new[] {"a.jpg"}, Names);
            Assert.True(up.Enabled);
            Call("toolStripButtonUp_Click");
            Assert.Same(root, Tree.SelectedObject);
            Assert.False(up.Enabled);

            // The disk shown is not loaded again when selected again.
            Call("ObjectListViewDisksSelectionChanged");
            // Assert.Same on the root object shows the tree was kept, not rebuilt, when the same
            // disk was selected again.
            Assert.Same(root, Tree.Objects.Cast<object>().Single());
        }

        [Fact]
        public void FilterAndSortWorkOnTheFileList()
        {
            var filter = Field<ToolStripFilterTextBox>("toolStripFilterTextBoxFiles");
            // Upper-case FILE still matches file10.txt and file9.txt but not Photos, so matching
            // ignores case.
            filter.Text = "FILE";
            // The handler is called directly so the filtering does not depend on the event being
            // raised.
            Call("ToolStripFilterTextBoxFiles_TextChanged");
            Assert.Equal(2, Files.Items.Count);
            filter.Text = "";
            Call("ToolStripFilterTextBoxFiles_TextChanged");
            // Clearing the text brings back all three rows.
            Assert.Equal(3, Files.Items.Count);

            // Natural order: file9 before file10.
            Files.Sort(Field<OLVColumn>("olvColumnName"), SortOrder.Ascending);
            // Compared case-insensitively, f sorts before P, so both files come before Photos.
            Assert.Equal(new[] {"file9.txt", "file10.txt", "Photos"}, Names);

            // A column dragged to another place still sorts by its own text.
            Field<OLVColumn>("olvColumnName").DisplayIndex = 2;
            Files.Sort(Field<OLVColumn>("olvColumnName"), SortOrder.Ascending);
            // The same order as before, so sorting follows the column and not its display
            // position.
            Assert.Equal(new[] {"file9.txt", "file10.txt", "Photos"}, Names);

            // Text set before a filter box is created shows its clear button once it is.
            var box = new FilterTextBox {Text = "file"};
            _form.Controls.Add(box);
            // The clear button is the box's only Button child.
            Assert.True(box.Controls.OfType<Button>().Single().Visible);
        }

        [Fact]
        public void RenameSavesDiskAndFolderNamesAndRefusesAnEmptyOne()
        {
            var disks = Field<ObjectListView>("objectListViewDisks");
            // Opens the in-place editor on the selected disk row; Type then ends the edit with the
            // new text.
            Call("RenameDiskToolStripMenuItemClick");
            Type(disks, "Archive");
            // The new name reaches both the Disks table and the tree root's Alias.
            Assert.Equal("Archive", Row("SELECT Name FROM Disks"));
            Assert.Equal("Archive", ((FileSystemObject) Tree.Objects.Cast<object>().Single()).Alias);

            Call("RenameDiskToolStripMenuItemClick");
            // Whitespace only counts as empty: neither the table nor the Disk object changes.
            Type(disks, "  ");
            Assert.Equal("Archive", Row("SELECT Name FROM Disks"));
            Assert.Equal("Archive", ((Disk) disks.SelectedObject).Name);

            Files.SelectObject(Entry("file9.txt"));
            Call("RenameToolStripMenuItemClick");
            Type(Files, "notes.txt");
            // A file rename writes Alias, while Name keeps the catalogued file9.txt, which is how
            // the row is found.
            Assert.Equal("notes.txt", Row("SELECT Alias FROM Files WHERE Name = 'file9.txt'"));

            // The root's only child is Photos, so the folder is selected before the folder rename.
            Tree.SelectObject(Tree.GetChildren(Tree.SelectedObject).Cast<object>().Single());
            Call("RenameFolderToolStripMenuItemClick");
            Type(Tree, "Pictures");
            Assert.Equal("Pictures", Row("SELECT Alias FROM Folders"));
        }

        [Fact]
        public void RemoveDeletesTheDiskWithItsContentAndPreviews()
        {
            // A real preview file, named by the extra Files row added next, so removal has to
            // delete it from disk.
            var preview = Path.Combine(SQLiteDatabase.PreviewsDirectory, "p.txt");
            File.WriteAllText(preview, "x");
            Add("Files", 0, "notes.txt", ".txt", "p.txt");
            // Passing every disk empties the catalog.
            TestCatalog.Call(_form, "RemoveDisks", Disk.Disks.ToList());
            Application.DoEvents();

            // One query sums the rows of all three tables.
            Assert.Equal(0L, Row("SELECT (SELECT COUNT(*) FROM Disks) + (SELECT COUNT(*) FROM Folders) + (SELECT COUNT(*) FROM Files)"));
            Assert.False(File.Exists(preview));
            Assert.Equal(0, Field<ObjectListView>("objectListViewDisks").Items.Count + Tree.Items.Count + Files.Items.Count);
            // With no disk left to select, Remove is disabled.
            Assert.False(Field<ToolStripButton>("toolStripButtonRemove").Enabled);
        }

        [Fact]
        public void DiskPropertiesSavesNameCategoryLocationAndComment()
        {
            // Insert returns the new category's ID, compared with the disk's CategoryID at the
            // end.
            var category = new SQLiteDatabase(false).Insert("Categories", new Dictionary<string, string> {{"Name", "Music"}, {"ParentID", "0"}});
            // Group.Categories is static; it is reset after the insert so the dialog is not shown
            // a list without Music.
            Group.Categories = null;
            var disk = Disk.Disks.Single();
            using (var dialog = new DiskProperties(disk))
            {
                // The dialog's controls are private fields, read through the local Control helper.
                var controls = typeof(DiskProperties).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                T Control<T>(string name) => (T) controls.First(f => f.Name == name).GetValue(dialog);
                Control<TextBox>("textBoxName").Text = "";
                // An empty name disables OK.
                Assert.False(Control<Button>("buttonOK").Enabled);
                // The angle brackets show the encoding: the table stores Songs &lt;1&gt; while the
                // Disk object keeps the plain text.
                Control<TextBox>("textBoxName").Text = "Songs <1>";
                Control<TextBox>("textBoxComment").Text = "blue box";
                var categories = Control<ComboTreeBox>("comboTreeBoxCategories");
                categories.SelectedNode = categories.Items.Cast<ComboTreeNode>().First(n => n.Text == "Music");
                TestCatalog.Call(dialog, "ButtonOkClick", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            // LocationID stays 0 as no location was chosen; Convert.ToString turns every column,
            // the long IDs included, into text for one comparison.
            Assert.Equal(new[] {"Songs &lt;1&gt;", category.ToString(), "0", "blue box"}, new SQLiteDatabase(false)
                .GetDataTable("SELECT Name, CategoryID, LocationID, Comment FROM Disks").Rows[0].ItemArray.Select(Convert.ToString));
            Assert.Equal(new object[] {"Songs <1>", category}, new object[] {disk.Name, disk.CategoryID});
        }

        [Fact]
        public void PropertiesDialogShowsThePreviewAndSavesAliasAndComment()
        {
            // The dialog must show this text in its preview box.
            File.WriteAllText(Path.Combine(SQLiteDatabase.PreviewsDirectory, "p.txt"), "hello");
            Add("Files", 0, "notes.txt", ".txt", "p.txt");
            // Reloads the file list so the new notes.txt row is there for Entry to find.
            Call("TreeListViewFoldersSelectedIndexChanged");
            var file = Entry("notes.txt");
            using (var dialog = new PropertiesDialog(file))
            {
                var controls = typeof(PropertiesDialog).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                T Control<T>(string name) => (T) controls.First(f => f.Name == name).GetValue(dialog);
                // Three tabs when the file has a preview.
                Assert.Equal(3, Control<TabControl>("tabControl").TabPages.Count);
                Assert.Equal("hello", Control<RichTextBox>("richTextBoxPreview").Text);
                Control<TextBox>("textBoxName").Text = "Notes";
                Control<TextBox>("textBoxComment").Text = "read me";
                TestCatalog.Call(dialog, "ButtonOkClick", null, EventArgs.Empty);
            }

            // Alias and Comment change while Name still finds the row.
            Assert.Equal(new object[] {"Notes", "read me"},
                new SQLiteDatabase(false).GetDataTable("SELECT Alias, Comment FROM Files WHERE Name = 'notes.txt'").Rows[0].ItemArray);
        }

        [Fact]
        public void ShowInExplorerReachesExplorerWithTheCataloguedPathAndPreviewWithThePreviewFile()
        {
            File.WriteAllText(Path.Combine(_catalog.Folder, "file9.txt"), "");
            Files.SelectObject(Entry("file9.txt"));
            // Explorer runs the action and gives back the path that reached Explorer: the disk's
            // drive letter joined to the catalogued path.
            Assert.Equal(Path.Combine(_catalog.Folder, "file9.txt"), _catalog.Explorer(() =>
                Call("ShowInExplorerToolStripMenuItem_Click", Field<ToolStripMenuItem>("showInExplorerToolStripMenuItem"))));

            var preview = Path.Combine(SQLiteDatabase.PreviewsDirectory, "p.png");
            File.WriteAllText(preview, "");
            Add("Files", 0, "photo.png", ".png", "p.png");
            Call("TreeListViewFoldersSelectedIndexChanged");
            Files.SelectObject(Entry("photo.png"));
            // For a file with a preview, Preview in Explorer targets the preview file under
            // PreviewsDirectory instead.
            Assert.Equal(preview, _catalog.Explorer(() => Call("previewInExplorerToolStripMenuItem_Click")));
        }

        [Fact]
        public void ContextMenusEnableOnlyWhatApplies()
        {
            // With the disk root selected in the tree, Rename Folder is off but Properties is on;
            // these handlers are given null event args.
            TestCatalog.Call(_form, "ContextMenuStripFoldersOpening", null, null);
            Assert.False(Field<ToolStripMenuItem>("renameFolderToolStripMenuItem").Enabled);
            Assert.True(Field<ToolStripMenuItem>("propertiesToolStripMenuItem").Enabled);

            TestCatalog.Call(_form, "ContextMenuStripFilesOpening", null, null);
            // No file is selected yet, so file Properties is off.
            Assert.False(Field<ToolStripMenuItem>("toolStripMenuItemFileProperties").Enabled);
            Files.SelectObject(Entry("file9.txt"));
            TestCatalog.Call(_form, "ContextMenuStripFilesOpening", null, null);
            Assert.True(Field<ToolStripMenuItem>("renameToolStripMenuItem").Enabled);
            // file9.txt has no preview, so Preview in Explorer stays off.
            Assert.False(Field<ToolStripMenuItem>("previewInExplorerToolStripMenuItem").Enabled);

            // Several disks take Remove, but Export writes one disk.
            TestCatalog.AddDisk("Second");
            // Reloads the disk list so the second disk is there to select along with the first.
            TestCatalog.Call(_form, "PopulateDisks");
            foreach (ListViewItem item in Field<ObjectListView>("objectListViewDisks").Items) item.Selected = true;
            TestCatalog.Call(_form, "ContextMenuStripOpening", null, null);
            Assert.True(Field<ToolStripMenuItem>("removeToolStripMenuItem").Enabled);
            Assert.False(Field<ToolStripMenuItem>("exportToolStripMenuItem").Enabled);
        }
    }
}
