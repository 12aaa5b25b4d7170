/*
 * Tests of the main form's menus and of dialogs opened from them: statistics, options, printing,
 * help links, tray, registration and the update-notification check. xUnit builds a new instance
 * for each test, so each test gets its own TestCatalog and a shown FormMain, and Dispose releases
 * both afterwards. Private handlers are called by name through TestCatalog.Call. Tests that change
 * Settings.Default record the original values first and restore and save them in a finally block,
 * because those settings persist outside the test. Assertions read new Settings() so that they
 * check saved values, not the in-memory default instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Easy_Disk_Catalog_Maker;
using Easy_Disk_Catalog_Maker.Properties;
using Xunit;

namespace Tests
{
    public class MenuTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the catalog already exists when
        /// ShowForm is called.
        /// </summary>
        private readonly TestCatalog _catalog = new TestCatalog();
        private readonly FormMain _form;

        public MenuTests()
        {
            _form = _catalog.ShowForm();
        }

        public void Dispose()
        {
            // The form is disposed before the catalog it reads from.
            _form.Dispose();
            _catalog.Dispose();
        }

        /// <summary>
        /// Each disk uses its type as its name and gets the given folder and file counts.
        /// </summary>
        private static void AddDisk(string type, int folders, int files) => TestCatalog.AddDisk(type, new Dictionary<string, string>
        {
            {"DiskType", type}, {"Folders", folders.ToString()}, {"Files", files.ToString()}
        });

        [Fact]
        public void StatisticsShowEachDiskTypeAndTheTotal()
        {
            // The expected rows follow from these counts. CD/DVD gives 1 + 2 = 3 folders and 10 +
            // 20 = 30 files, USB gives 4 and 40, and the total is 7 and 70.
            AddDisk("CD/DVD", 1, 10);
            AddDisk("CD/DVD", 2, 20);
            AddDisk("USB", 4, 40);
            using (var statistics = new Statistics())
            {
                statistics.Show();
                var rows = TestCatalog.Field<ObjectListView>(statistics, "objectListView").Items.Cast<ListViewItem>()
                    .Select(item => $"{item.Text} {item.SubItems[1].Text} {item.SubItems[2].Text}");
                Assert.Equal(new[] {"CD/DVD 3 30", "USB 4 40", "Total 7 70"}, rows);
            }
        }

        [Fact]
        public void OptionsOkSavesAndApplies()
        {
            var font = Settings.Default.Font;
            var large = Settings.Default.FoldersIconLarge;
            var extensions = Settings.Default.PreviewFileExtensions;
            try
            {
                var dialog = new OptionsDialog();
                dialog.Values.Font = new Font("Arial", 14F);
                dialog.Values.FoldersIconLarge = !large;
                // The doubled separator leaves an empty entry, which the saved list must drop,
                // keeping only .jpg and .png.
                dialog.Values.PreviewFileExtensions = ".jpg;;.png";
                TestCatalog.Call(dialog, "ButtonOkClick", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal(!large, new Settings().FoldersIconLarge);
                Assert.Equal(new[] {".jpg", ".png"}, new Settings().PreviewFileExtensions.Cast<string>());

                // ApplyOptions pushes the saved settings onto the form's controls.
                TestCatalog.Call(_form, "ApplyOptions");
                Assert.Equal(14F, TestCatalog.Field<Control>(_form, "listViewFiles").Font.Size);
                // FoldersIconLarge was flipped. If it started true, small 16-pixel icons are now
                // expected; if it started false, 32-pixel icons are.
                Assert.Equal(large ? 16 : 32, TestCatalog.Field<TreeListView>(_form, "treeListViewFolders").SmallImageList.ImageSize.Width);
            }
            finally
            {
                Settings.Default.Font = font;
                Settings.Default.FoldersIconLarge = large;
                Settings.Default.PreviewFileExtensions = extensions;
                Settings.Default.Save();
            }
        }

        [Fact]
        public void PrintSpreadsTheDiskListOverPages()
        {
            // 200 disks cannot fit on one page. The loop calls the page handler with new arguments
            // on the same graphics, a 1000 by 750 margin inside an 1100 by 850 page, until
            // HasMorePages is false.
            TestCatalog.Field<ObjectListView>(_form, "objectListViewDisks").SetObjects(Enumerable.Range(1, 200)
                .Select(i => new Disk {Name = "Disk " + i, ScanDate = DateTime.Now}).ToList());
            var pages = 0;
            using (var bitmap = new Bitmap(1100, 850))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                PrintPageEventArgs page;
                do
                {
                    page = new PrintPageEventArgs(graphics, new Rectangle(50, 50, 1000, 750), new Rectangle(0, 0, 1100, 850), null);
                    TestCatalog.Call(_form, "PrintDisksPage", null, page);
                    pages++;
                } while (page.HasMorePages);
            }

            Assert.True(pages > 1);
            // _printRow reaching 200 shows that every row was printed once across the pages.
            Assert.Equal(200, TestCatalog.Field<int>(_form, "_printRow"));
        }

        [Fact]
        public void HelpLinksAndOrderOnlineReachTheShellWithTheirAddresses()
        {
            foreach (var (handler, address) in new[]
                     {
                         ("HelpToolStripMenuItemClick", "http://vendor.example/help/easy-disk-catalog-maker"),
                         ("WebsiteToolStripMenuItemClick", "http://vendor.example/"), ("SupportToolStripMenuItemClick", "mailto:support@vendor.example"),
                         ("OrderOnlineToolStripMenuItem_Click", "http://vendor.example/downloads/easy-disk-catalog-maker")
                     })
            {
                // Explorer returns the address the handler passed to the shell. Each of the four
                // handlers must pass its own address.
                Assert.Equal(address, _catalog.Explorer(() => TestCatalog.Call(_form, handler, null, EventArgs.Empty)));
            }
        }

        [Fact]
        public void TrayFailureIsReportedWithoutThrowing()
        {
            // MoveTray is called directly with true and must report failure by returning false,
            // without throwing.
            Assert.False((bool) TestCatalog.Call(_form, "MoveTray", true));
        }

        [Fact]
        public void RegistrationRefusesTheKeyAndStoresNothing()
        {
            // The license key is read before the refused registration and compared afterwards, so
            // a failed attempt must leave it unchanged.
            var key = HelperMethods.GetLicense()["Key"];
            Assert.False(RegistrationDialog.Register("Tester", "ABCDE-FGHIJ-KLMNO-PQRST"));
            Assert.Equal(key, HelperMethods.GetLicense()["Key"]);
        }

        [Fact]
        public void UpdateNotificationsCheckIsSaved()
        {
            var shown = Settings.Default.ShowUpdateNotifications;
            try
            {
                // PerformClick toggles the check as a user click would, and the new value must
                // already be saved.
                TestCatalog.Field<ToolStripMenuItem>(_form, "showUpdateNotificationsToolStripMenuItem").PerformClick();
                Assert.Equal(!shown, new Settings().ShowUpdateNotifications);
            }
            finally
            {
                Settings.Default.ShowUpdateNotifications = shown;
                Settings.Default.Save();
            }
        }
    }
}
