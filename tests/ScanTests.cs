/*
 * Tests that scan a small folder tree into the catalog and read it back. MakeDisk builds the
 * folder inside the catalog's own folder, and ScanDialog.Scan records it. Scan is given null for a
 * new disk, or a record from GetDuplicates to update an existing disk. The results are read
 * through Disk.GetDisks and a FileSystemObject root filled by GetStructure. The video test needs
 * ffmpeg to be runnable by name, and it changes the thread culture, restoring it afterwards.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Easy_Disk_Catalog_Maker;
using SharpCompress.Common;
using SharpCompress.Writers;
using Xunit;

namespace Tests
{
    public class ScanTests
    {
        // A folder with an image, a text file in a subfolder, a zip and an excluded file.
        private static string MakeDisk(TestCatalog catalog)
        {
            // The disk gets a 64 by 48 PNG, docs\notes.txt, the excluded Thumbs.db, and pack.zip,
            // whose one entry, inner/readme.txt, holds three bytes.
            var folder = Directory.CreateDirectory(Path.Combine(catalog.Folder, "Disk")).FullName;
            using (var bitmap = new Bitmap(64, 48)) bitmap.Save(Path.Combine(folder, "photo.png"));
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "docs")).FullName, "notes.txt"), "hello");
            File.WriteAllText(Path.Combine(folder, "Thumbs.db"), "excluded");
            using (var stream = File.Create(Path.Combine(folder, "pack.zip")))
            using (var writer = WriterFactory.Open(stream, ArchiveType.Zip, new WriterOptions(CompressionType.Deflate)))
            {
                writer.Write("inner/readme.txt", new MemoryStream(new byte[] { 65, 66, 67 }), DateTime.Now);
            }

            return folder;
        }

        private static FileSystemObject Tree(Disk disk)
        {
            // A root carrying only the disk's ID. GetStructure loads its folders and files from
            // the catalog.
            var tree = new FileSystemObject { DiskID = disk.ID };
            tree.GetStructure();
            return tree;
        }

        /// <summary>
        /// Returns null when no direct child has that name, which lets later checks assert that an
        /// entry is absent.
        /// </summary>
        private static FileSystemObject Find(FileSystemObject folder, string name) =>
            folder.SubFolders.Concat(folder.SubFiles).FirstOrDefault(item => item.Name == name);

        [Fact]
        public void ScanRecordsFoldersFilesArchiveEntriesAndPreviews()
        {
            using (var catalog = new TestCatalog())
            {
                var folder = MakeDisk(catalog);
                // Passing null makes the scan record a new disk instead of updating one.
                new ScanDialog(folder).Scan(null);

                var disk = Disk.GetDisks().Single();
                // The disk is named after the scanned folder, and DriveLetter holds the full
                // folder path. The 3 folders are docs, pack.zip and inner; the 3 files are
                // photo.png, notes.txt and pack.zip. Thumbs.db is not counted.
                Assert.Equal(("Disk", folder, 3, 3), (disk.Name, disk.DriveLetter, disk.TotalFolders, disk.TotalFiles));
                // The size is the byte total of the three counted files only. The zip's entry is
                // not added again.
                Assert.Equal(new[] { "photo.png", "notes.txt", "pack.zip" }.Sum(name => new FileInfo(Directory.GetFiles(folder, name, SearchOption.AllDirectories)[0]).Length), disk.Size);
                var tree = Tree(disk);
                Assert.Equal(new[] { "docs", "pack.zip", "photo.png" }, tree.SubFolders.Concat(tree.SubFiles).Select(item => item.Name).OrderBy(name => name));
                var photo = Find(tree, "photo.png");
                Assert.False(photo.Hidden || photo.ReadOnly);
                Assert.True(File.Exists(photo.Preview));
                Assert.NotEmpty(photo.Metadata);
                Assert.Equal("hello", File.ReadAllText(Find(Find(tree, "docs"), "notes.txt").Preview));
                var zip = Find(tree, "pack.zip");
                // The zip is listed with its extension and also acts as a folder, holding 1
                // subfolder, inner, and no direct files.
                Assert.Equal((".zip", 1, 0), (zip.Extension, zip.TotalFolders, zip.TotalFiles));
                var readme = Find(Find(zip, "inner"), "readme.txt");
                Assert.Equal((3L, "ABC"), (readme.Size, File.ReadAllText(readme.Preview)));
                Assert.NotEqual(0u, readme.CRC);
            }
        }

        [Fact]
        public void ScanAfterClearingTheDatabaseMakesThePreviewsFolderAgain()
        {
            using (var catalog = new TestCatalog())
            {
                var folder = MakeDisk(catalog);
                // With the previews directory gone, the scan must create it again before writing
                // the photo's preview.
                Directory.Delete(SQLiteDatabase.PreviewsDirectory, true);
                new ScanDialog(folder).Scan(null);

                Assert.True(File.Exists(Find(Tree(Disk.GetDisks().Single()), "photo.png").Preview));
            }
        }

        [Fact]
        public void UpdateKeepsUnchangedEntriesAndWritesTheChanges()
        {
            using (var catalog = new TestCatalog())
            {
                var folder = MakeDisk(catalog);
                new ScanDialog(folder).Scan(null);
                var before = Tree(Disk.GetDisks().Single());
                var notes = Find(Find(before, "docs"), "notes.txt");
                // The comment is saved before the rescan so it can be checked as kept afterwards.
                notes.Comment = "kept";
                notes.UpdateFileSystemObject();
                var photo = Find(before, "photo.png");
                var readmePreview = Find(Find(Find(before, "pack.zip"), "inner"), "readme.txt").Preview;

                using (var bitmap = new Bitmap(80, 60)) bitmap.Save(Path.Combine(folder, "photo.png"));
                // The photo is rewritten at 80 by 60 and its write time moved a day ahead, so the
                // rescan sees it as changed.
                File.SetLastWriteTime(Path.Combine(folder, "photo.png"), DateTime.Now.AddDays(1));
                File.Delete(Path.Combine(folder, "pack.zip"));
                File.WriteAllText(Path.Combine(folder, "new.txt"), "added");
                var dialog = new ScanDialog(folder);
                // GetDuplicates finds the existing record for the same folder. Passing that one
                // match to Scan updates the disk instead of adding a second.
                var duplicates = dialog.GetDuplicates();
                Assert.Single(duplicates);
                dialog.Scan(duplicates[0]);

                var disk = Disk.GetDisks().Single();
                // The zip is deleted and new.txt added, leaving 1 folder (docs) and 3 files
                // (photo.png, notes.txt, new.txt).
                Assert.Equal((1, 3), (disk.TotalFolders, disk.TotalFiles));
                var after = Tree(disk);
                var keptNotes = Find(Find(after, "docs"), "notes.txt");
                // The unchanged file keeps its ID, its comment and its preview.
                Assert.Equal((notes.ID, "kept", notes.Preview), (keptNotes.ID, keptNotes.Comment, keptNotes.Preview));
                var newPhoto = Find(after, "photo.png");
                // The changed photo keeps its ID but takes the new size.
                Assert.Equal((photo.ID, new FileInfo(Path.Combine(folder, "photo.png")).Length), (newPhoto.ID, newPhoto.Size));
                Assert.True(File.Exists(newPhoto.Preview));
                // The replaced photo's old preview and the deleted zip entry's preview are both
                // removed.
                Assert.False(File.Exists(photo.Preview) || File.Exists(readmePreview));
                Assert.Null(Find(after, "pack.zip"));
                Assert.NotNull(Find(after, "new.txt"));
                // Removing the zip also removes the rows of the folders inside it.
                Assert.Equal(0, new SQLiteDatabase(false).GetDataTable("SELECT * FROM Folders WHERE Name = 'inner'").Rows.Count);

                // A disk rescanned under another drive letter finds its files' metadata under their new paths.
                Disk.PreviousFilesWithMetadata.Clear();
                var moved = new FileSystemObject();
                moved.SubFiles.Add(new FileSystemObject {Path = @"D:\docs\notes.txt", Metadata = "Codec: none"});
                // GetFilesWithContent is given the new root, so the entry stored under D:\ is
                // keyed under E:\ instead.
                moved.GetFilesWithContent(@"E:\");
                Assert.Equal(new[] {@"E:\docs\notes.txt"}, Disk.PreviousFilesWithMetadata.Keys);
            }
        }

        [Fact]
        public void VideoPreviewsAreMadeWhereTheDecimalSeparatorIsAComma()
        {
            // The culture is saved here and restored in finally, since it stays set on the thread
            // after the test.
            var culture = Thread.CurrentThread.CurrentCulture;
            using (var catalog = new TestCatalog())
            {
                var folder = Directory.CreateDirectory(Path.Combine(catalog.Folder, "Videos")).FullName;
                // MediaInfo gives the mkv's duration as "2000.000000" ms and none for the ogv, whose
                // duration is then ffprobe's "2.000000" s.
                foreach (var name in new[] {"clip.mkv", "clip.ogv"})
                {
                    // Each clip is a 2-second, 25-frame-per-second, 64 by 48 test pattern, and the
                    // test waits for each ffmpeg run to end.
                    Process.Start("ffmpeg", $"-loglevel error -f lavfi -i testsrc=duration=2:size=64x48:rate=25 -pix_fmt yuv420p \"{Path.Combine(folder, name)}\"")
                        .WaitForExit();
                }

                // de-DE uses a comma as its decimal separator, so a dotted duration such as
                // 2.000000 would be misread if it were parsed with the current culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    new ScanDialog(folder).Scan(null);
                    Assert.EndsWith(".png", Find(Tree(Disk.GetDisks().Single()), "clip.mkv").Preview);
                    // The ogv's duration must come out as 2.0 seconds under the comma culture.
                    Assert.Equal(2.0, HelperMethods.GetVideoDuration(Path.Combine(folder, "clip.ogv")));
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        [Fact]
        public void CancelledScanWritesNothing()
        {
            using (var catalog = new TestCatalog())
            {
                // The worker must both report progress and allow cancellation for the handler
                // below to cancel it.
                var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                // Cancelled when the last entry is read, after the previews are made.
                worker.ProgressChanged += (sender, e) =>
                {
                    if (e.ProgressPercentage == 100) worker.CancelAsync();
                };
                // The cancelled scan throws, and it must leave no disk record and no preview files
                // behind, including previews already made.
                Assert.Throws<OperationCanceledException>(() => new ScanDialog(MakeDisk(catalog)).Scan(null, worker));
                Assert.Empty(Disk.GetDisks());
                Assert.Empty(Directory.GetFiles(SQLiteDatabase.PreviewsDirectory));
            }
        }
    }
}
