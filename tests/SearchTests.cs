/*
 * Tests of SearchDialog.Search across scopes: all disks, a group with its subgroups, a contact's
 * loaned disks, one disk and a folder. The constructor writes rows straight into the catalog:
 * Music with Rock beneath it, Films, one contact, Disk A in Rock on loan to that contact, and Disk
 * B in Films. Each disk has folders and files whose names and paths are stored escaped. Results
 * are reduced by Names to sorted disk:name strings, so their order does not matter. xUnit builds a
 * new instance for each test, and Dispose removes the catalog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Easy_Disk_Catalog_Maker;
using Xunit;

namespace Tests
{
    public class SearchTests : IDisposable
    {
        private readonly TestCatalog _catalog = new TestCatalog();
        /// <summary>
        /// These fields hold the inserted row IDs that the scope tests build their scope objects
        /// from.
        /// </summary>
        private readonly long _music, _rock, _ann, _diskA, _diskB;

        public SearchTests()
        {
            _music = Insert("Categories", new() { { "Name", "Music" } });
            _rock = Insert("Categories", new() { { "Name", "Rock" }, { "ParentID", _music.ToString() } });
            var films = Insert("Categories", new() { { "Name", "Films" } });
            _ann = Insert("Contacts", new() { { "Name", "Ann" } });
            _diskA = AddDisk("Disk A", _rock);
            _diskB = AddDisk("Disk B", films);
            var loan = Insert("Loan", new() { { "ContactID", _ann.ToString() }, { "DiskID", _diskA.ToString() },
                { "StartDate", "2024-01-01" }, { "ReturnDate", "2024-02-01" }, { "Lent", "1" } });
            // Disk A points to the loan through LoanID. This link is what the contact scope
            // follows.
            new SQLiteDatabase(false).Update("Disks", new() { { "LoanID", loan.ToString() } }, $"id = {_diskA}");

            AddRow("Folders", _diskA, "Docs", @"A:\Docs", "File Folder");
            AddRow("Folders", _diskA, "Docs2", @"A:\Docs2", "File Folder");
            AddRow("Files", _diskA, "read me.txt", @"A:\Docs\read me.txt", ".txt",
                new() { { "Preview", "p1.txt" }, { "Metadata", SecurityElement.Escape("Title: <read>") } });
            AddRow("Files", _diskA, "x.txt", @"A:\Docs2\x.txt", ".txt");
            // Top.TXT's path lies in the catalog folder, where a real file is written below. Its
            // upper-case extension checks that matching ignores case.
            AddRow("Files", _diskA, "Top.TXT", Path.Combine(_catalog.Folder, "Top.TXT"), ".TXT");
            AddRow("Folders", _diskB, "Docs", @"B:\Docs", "File Folder");
            AddRow("Files", _diskB, "notes.txt", @"B:\Docs\notes.txt", ".txt");
            // These three PDFs differ only where the % and _ characters stand, so a search can
            // show that both are matched literally rather than as wildcards.
            AddRow("Files", _diskB, "50%_off & more.pdf", @"B:\50%_off & more.pdf", ".pdf");
            AddRow("Files", _diskB, "50xx_off & more.pdf", @"B:\50xx_off & more.pdf", ".pdf");
            AddRow("Files", _diskB, "50%xoff & more.pdf", @"B:\50%xoff & more.pdf", ".pdf");
            // A real preview file is written only for read me.txt, which also has metadata, while
            // x.txt has neither.
            File.WriteAllText(Path.Combine(SQLiteDatabase.PreviewsDirectory, "p1.txt"), "preview");
            File.WriteAllText(Path.Combine(_catalog.Folder, "Top.TXT"), "top");
        }

        private static long Insert(string table, Dictionary<string, string> row) => new SQLiteDatabase(false).Insert(table, row);

        /// <summary>
        /// DriveLetter is set to the catalog folder for both disks.
        /// </summary>
        private long AddDisk(string name, long category) => TestCatalog.AddDisk(name, new()
        {
            { "CategoryID", category.ToString() }, { "DriveLetter", _catalog.Folder }
        });

        // Names and paths are stored escaped, as the scanner stores them.
        private static void AddRow(string table, long disk, string name, string path, string type, Dictionary<string, string> extra = null)
        {
            var row = new Dictionary<string, string>
            {
                { "DiskID", disk.ToString() }, { "Name", SecurityElement.Escape(name) }, { "Path", SecurityElement.Escape(path) },
                { "Type", type }, { "Size", "2048" }, { "Created", "2024-01-01 10:00:00" },
                { "Modified", "2024-01-02 10:00:00" }, { "Accessed", "2024-01-03 10:00:00" }
            };
            // The extra values override the defaults, and a null argument adds nothing.
            foreach (var pair in extra ?? new()) row[pair.Key] = pair.Value;
            Insert(table, row);
        }

        private static string[] Names(List<SearchResults> results) => results.Select(r => r.DiskName + ":" + r.Name).OrderBy(n => n).ToArray();

        [Fact]
        public void WildcardsMatchNamesOfFilesAndFoldersInAllDisks()
        {
            var dialog = new SearchDialog();
            // *.txt matches both .txt and .TXT on both disks, and no folders.
            Assert.Equal(new[] { "Disk A:read me.txt", "Disk A:Top.TXT", "Disk A:x.txt", "Disk B:notes.txt" }, Names(dialog.Search("*.txt")));
            // ? stands for the space, and matching ignores case, so only read me.txt matches.
            Assert.Equal(new[] { "Disk A:read me.txt" }, Names(dialog.Search("READ?ME.*")));
            // doc? needs exactly four characters, so it matches the two Docs folders but not
            // Docs2.
            var folders = dialog.Search("doc?");
            Assert.Equal(new[] { "Disk A:Docs", "Disk B:Docs" }, Names(folders));
            Assert.All(folders, f => Assert.True(f.IsFolder && f.Type == "File Folder"));
        }

        [Fact]
        public void GroupScopeTakesItsSubgroupsDisks()
        {
            // The Music scope includes its subgroup Rock and so reaches Disk A. Disk B, in Films,
            // is left out.
            var results = new SearchDialog(new Group(Group.GroupBy.Category) { ID = _music }).Search("*");
            Assert.NotEmpty(results);
            Assert.All(results, r => Assert.Equal(_diskA, r.DiskID));
        }

        [Fact]
        public void ContactScopeTakesTheDisksLentToIt()
        {
            // The contact scope reaches only Disk A, the disk lent to that contact.
            var results = new SearchDialog(new Contact { ID = _ann }, null).Search("*.txt");
            Assert.Equal(new[] { "Disk A:read me.txt", "Disk A:Top.TXT", "Disk A:x.txt" }, Names(results));
        }

        [Fact]
        public void DiskScopeTakesOneDisk()
        {
            Assert.Equal(new[] { "Disk B:notes.txt" }, Names(new SearchDialog(new Disk { ID = _diskB }, null).Search("*.txt")));
        }

        [Fact]
        public void FolderScopeTakesWhatLiesUnderIt()
        {
            // Docs2 and x.txt are left out even though their paths start with A:\Docs, so the
            // folder scope must respect the path separator. Only Docs itself and read me.txt
            // match.
            var folder = new FileSystemObject { ID = 1, IsFolder = true, DiskID = _diskA, Path = @"A:\Docs" };
            Assert.Equal(new[] { "Disk A:Docs", "Disk A:read me.txt" }, Names(new SearchDialog(folder, null).Search("*")));
            // The folder tree's root, as selecting a disk builds it: ID 0 and no Path.
            var root = new FileSystemObject { ID = 0, DiskID = _diskB, IsFolder = true, Alias = "Disk B", Name = "Disk B", Type = "Fixed" };
            var dialog = new SearchDialog(root, null);
            // The title uses the root's alias.
            Assert.Equal("Search in Disk B", dialog.Controls.Find("labelTitle", true)[0].Text);
            // A root with ID 0 and no path covers everything on Disk B.
            Assert.Equal(new[] { "Disk B:50%_off & more.pdf", "Disk B:50%xoff & more.pdf", "Disk B:50xx_off & more.pdf", "Disk B:Docs", "Disk B:notes.txt" },
                Names(dialog.Search("*")));
        }

        [Fact]
        public void EmptyTextIsRefused()
        {
            // Whitespace-only text is refused with null.
            Assert.Null(new SearchDialog().Search(" "));
        }

        [Fact]
        public void PercentUnderscoreAndAmpersandAreMatchedLiterally()
        {
            // Only the name with a real % and _ matches, not the two PDFs that have x in those
            // places.
            Assert.Equal(new[] { "Disk B:50%_off & more.pdf" }, Names(new SearchDialog().Search("50%_off & *")));
        }

        [Fact]
        public void ResultsListShowsCountIconsAndEnablesPreviewAndMetadata()
        {
            using var dialog = new SearchDialog();
            dialog.Show();
            dialog.Controls.Find("textBoxSearch", true)[0].Text = "*.txt";
            TestCatalog.Call(dialog, "ButtonSearchClick", null, EventArgs.Empty);
            var list = (ObjectListView)dialog.Controls.Find("objectListViewResults", true)[0];
            // The four *.txt results fill the list, and the count label starts with 4.
            Assert.Equal(4, list.Items.Count);
            Assert.StartsWith("4 ", dialog.Controls.Find("labelCount", true)[0].Text);
            var item = list.Items.Cast<ListViewItem>().First(i => i.Text == "read me.txt");
            // The first five columns are name, unescaped path, disk, size (2048 bytes as 2 KB) and
            // type.
            Assert.Equal(new[] { "read me.txt", @"A:\Docs\read me.txt", "Disk A", "2 KB", "TXT File" },
                item.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text));
            Assert.True(list.SmallImageList.Images.ContainsKey(item.ImageKey));

            var menu = list.ContextMenuStrip;
            // The preview and metadata items are enabled only for a result that has them: disabled
            // for x.txt, enabled for read me.txt.
            foreach (var (name, enabled) in new[] { ("x.txt", false), ("read me.txt", true) })
            {
                list.SelectedItems.Clear();
                list.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true;
                TestCatalog.Call(dialog, "ContextMenuStripResultsOpening", menu, new System.ComponentModel.CancelEventArgs());
                Assert.Equal(enabled, menu.Items["previewToolStripMenuItem"].Enabled);
                Assert.Equal(enabled, menu.Items["metadataToolStripMenuItem"].Enabled);
            }
            // The stored metadata was escaped, and it comes back unescaped.
            Assert.Equal("Title: <read>", ((SearchResults)list.SelectedObject).Metadata);
        }

        [Fact]
        public void ShowInExplorerReachesTheShellWithTheResultsDisk()
        {
            using var dialog = new SearchDialog();
            dialog.Show();
            dialog.Controls.Find("textBoxSearch", true)[0].Text = "top.txt";
            TestCatalog.Call(dialog, "ButtonSearchClick", null, EventArgs.Empty);
            var list = (ObjectListView)dialog.Controls.Find("objectListViewResults", true)[0];
            list.Items[0].Selected = true;
            // The lower-case search found Top.TXT, and Explorer must receive its full path in the
            // catalog folder.
            Assert.Equal(Path.Combine(_catalog.Folder, "Top.TXT"),
                _catalog.Explorer(() => TestCatalog.Call(dialog, "ShowInExplorerToolStripMenuItemClick", null, EventArgs.Empty)));
        }

        public void Dispose() => _catalog.Dispose();
    }
}
