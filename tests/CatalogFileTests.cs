/*
 * Tests how the main window handles catalog files: opening the catalog named in the settings,
 * creating and switching catalogs, clearing and compacting the database, hiding and resetting
 * panes, and keeping the catalog on exit. Each test starts from a fresh TestCatalog and a shown
 * FormMain and calls the form's private handlers by name through TestCatalog.Call. It then checks
 * the window title, private controls read through Field, table counts and files on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Easy_Disk_Catalog_Maker;
using Easy_Disk_Catalog_Maker.Properties;
using Xunit;

namespace Tests
{
    public class CatalogFileTests : IDisposable
    {
        private readonly TestCatalog _catalog = new TestCatalog();
        private readonly FormMain _form;

        public CatalogFileTests()
        {
            _form = _catalog.ShowForm();
        }

        public void Dispose()
        {
            _form.Dispose();
            _catalog.Dispose();
        }

        private T Field<T>(string name) => TestCatalog.Field<T>(_form, name);

        /// <summary>
        /// COUNT(*) is read as a long; the table name is spliced into the SQL text.
        /// </summary>
        private static long Count(string table) =>
            (long) new SQLiteDatabase(false).GetDataTable($"SELECT COUNT(*) FROM {table}").Rows[0][0];

        [Fact]
        public void StartOpensTheCatalogOfTheSettingsWithEveryPane()
        {
            // The title carries the open catalog's path.
            Assert.Contains(_catalog.Path, _form.Text);
            // An empty catalog: both root nodes report 0.
            Assert.Equal("All Categories (0)", Field<TreeView>("treeViewCategories").Nodes[0].Text);
            Assert.Equal("All Contacts (0)", Field<TreeView>("treeViewContacts").Nodes[0].Text);
            Assert.NotEmpty(Field<ToolStripComboBox>("toolStripComboBoxDrives").Items);
            // Each pane's container (its Parent) is visible at start.
            Assert.All(new[] {"objectListViewDisks", "treeViewLocations", "splitContainerExplorer", "panelPreview"},
                name => Assert.True(Field<Control>(name).Parent.Visible));
        }

        [Fact]
        public void NewCatalogGetsTheSchemaAPreviewsFolderAndARecentEntry()
        {
            var path = Path.Combine(_catalog.Folder, "Second.edcdb");
            // The file is created first, then ClearControls switches the form to it.
            HelperMethods.CreateApplicationDB(path);
            TestCatalog.Call(_form, "ClearControls", path);

            Assert.Contains(path, _form.Text);
            // The previews folder is named after the catalog file, so Second.edcdb gets Second
            // Previews beside it.
            Assert.True(Directory.Exists(Path.Combine(_catalog.Folder, "Second Previews")));
            Assert.Equal(0, Count("Disks") + Count("Folders") + Count("Files") + Count("Loan"));
            var recent = Field<ToolStripMenuItem>("openRecentToolStripMenuItem").DropDownItems;
            // The catalog just opened heads Open Recent.
            Assert.Equal(path, recent[0].Text);

            // Open Recent switches back to the first catalog, whose disk is listed again.
            TestCatalog.Call(_form, "openRecentToolStripMenuItem_DropDownItemClicked", null,
                new ToolStripItemClickedEventArgs(recent.Cast<ToolStripItem>().First(i => i.Text == _catalog.Path)));
            Assert.Contains(_catalog.Path, _form.Text);
        }

        [Fact]
        public void ClearDatabaseEmptiesTheTablesAndRemovesThePreviews()
        {
            TestCatalog.AddDisk("Backup");
            File.WriteAllText(Path.Combine(SQLiteDatabase.PreviewsDirectory, "a.txt"), "x");
            // The DoWork handler runs directly on the test thread, with null sender and args.
            TestCatalog.Call(_form, "BackgroundWorkerClearDBDoWork", null, null);

            Assert.Equal(0, Count("Disks"));
            // The whole previews folder is removed, not only its files.
            Assert.False(Directory.Exists(SQLiteDatabase.PreviewsDirectory));
        }

        [Fact]
        public void CompactDatabaseShrinksTheFile()
        {
            var db = new SQLiteDatabase(true);
            // 2000 rows of 500-character comments, about a million characters, in one transaction
            // committed once, then deleted so there is space for compaction to give back.
            for (var i = 0; i < 2000; i++)
                db.ExecuteNonQuery("INSERT INTO Contacts (Name, Comment) VALUES ('n', @c)", new System.Collections.Generic.Dictionary<string, object> {{"@c", new string('x', 500)}});
            db.CommitTransaction();
            new SQLiteDatabase(false).ExecuteNonQuery("DELETE FROM Contacts");
            var before = new FileInfo(_catalog.Path).Length;
            TestCatalog.Call(_form, "BackgroundWorkerCompactDBDoWork", null, null);

            Assert.True(new FileInfo(_catalog.Path).Length < before);
        }

        [Fact]
        public void PanesHideAndResetLayoutShowsThemAll()
        {
            // Hiding Categories and Preview leaves other panes, such as Locations, visible.
            TestCatalog.Call(_form, "CategoriesToolStripMenuItemClick", null, EventArgs.Empty);
            TestCatalog.Call(_form, "previewToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.False(Field<Control>("treeViewCategories").Parent.Visible);
            Assert.False(Field<ToolStripMenuItem>("previewToolStripMenuItem").Checked);
            Assert.True(Field<Control>("treeViewLocations").Parent.Visible);

            TestCatalog.Call(_form, "ResetLayoutToolStripMenuItemClick", null, EventArgs.Empty);
            Assert.True(Field<Control>("treeViewCategories").Parent.Visible);
            Assert.True(Field<Control>("panelPreview").Parent.Visible);
        }

        [Fact]
        public void ExitKeepsTheCurrentCatalogForTheNextStart()
        {
            TestCatalog.AddDisk("Photos");
            // Reload rereads the stored settings, so the next form starts from what Exit saved,
            // not from values held in memory.
            TestCatalog.Call(_form, "ExitToolStripMenuItemClick", null, EventArgs.Empty);
            Settings.Default.Reload();

            // A second FormMain must open the same catalog and find the Photos disk.
            using (var next = new FormMain())
            {
                next.Show();
                Assert.Contains(_catalog.Path, next.Text);
                Assert.Equal("Photos", Disk.Disks.Single().Name);
            }
        }
    }
}
