/*
 * Reads a drive or folder into an in-memory tree and merges it into the SQLite catalog as one
 * disk. The constructor fills ScannedDisk from the drive. The Scan button checks for duplicate
 * disks and passes the disk to update, if any, to the background worker, whose DoWork runs Scan.
 * Scan counts the entries, then builds the tree with Read, which opens archives with SevenZip and
 * gets previews and metadata through GetExtras. Totals then sums sizes and counts, and Write
 * merges the tree into the stored one inside a single transaction. Progress flows from Read
 * through ReportProgress to the bar. Cancellation is checked per entry and once more before the
 * commit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Easy_Disk_Catalog_Maker.Properties;
using SevenZip;

namespace Easy_Disk_Catalog_Maker
{
    /// <summary>
    /// Scans a drive or folder into the catalog: the disk's name, category, location and comment
    /// are asked, Scan reads it in a background worker and writes it in one transaction.
    /// </summary>
    public class ScanDialog : Form
    {
        /// <summary>
        /// Set on Load and cleared on FormClosed, so other code can reach the open dialog; being
        /// static, it holds at most one dialog at a time.
        /// </summary>
        public static ScanDialog CurrentInstance;

        /// <summary>
        /// The columns all four insert and update commands share; each command in Scan appends its
        /// own table's columns to this list.
        /// </summary>
        private const string Columns = "Hidden,Archive,ReadOnly,Compressed,System,Encrypted,Size,Path,Created,Modified,Accessed";
        /// <summary>
        /// Paths of preview files added during this scan; Scan deletes them all if the scan fails
        /// or is cancelled.
        /// </summary>
        private readonly List<string> _previews = new List<string>();
        /// <summary>
        /// Built per scan on the open connection: index 0 inserts a file, 1 inserts a folder, 2
        /// updates a file and 3 updates a folder, and Write passes them in those pairs.
        /// </summary>
        private SQLiteCommand[] _commands;
        /// <summary>
        /// Null when Scan is called without a worker; then nothing is reported and cancellation is
        /// never checked.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// _total is the entry count from Count, _done the number of entries Read has handled, and
        /// _progress the last percent reported.
        /// </summary>
        private int _total;
        private int _done;
        private int _progress;

        private TextBox textBoxName;
        private ComboTreeBox comboTreeBoxCategories;
        private ComboTreeBox comboTreeBoxLocations;
        private TextBox textBoxComment;
        private Label labelDrive;
        private ProgressBar progressBar;
        private Label labelProgress;
        private Button buttonScan;
        private Button buttonCancel;
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Reads the drive holding the path: the disk is named after the volume label when the
        /// path is the drive's root, after the folder otherwise.
        /// </summary>
        public ScanDialog(string path)
        {
            // Fails before any drive or WMI query is made.
            if (!Directory.Exists(path)) throw new DirectoryNotFoundException(path);
            var separator = Path.DirectorySeparatorChar;
            // Full path with exactly one trailing separator, so C:\Data and C:\Data\ both become
            // C:\Data\, and prefix and equality tests against drive names line up.
            var root = Path.GetFullPath(path).TrimEnd(separator) + separator;
            // The drive is the longest mount point (or drive root) the path lies under.
            var drive = DriveInfo.GetDrives().Where(d => root.StartsWith(d.Name.TrimEnd(separator) + separator, StringComparison.OrdinalIgnoreCase))
                .OrderBy(d => d.Name.Length).Last();
            // True only when the path is the drive's root itself, such as D:\ on drive D:\, and
            // false for D:\Photos.
            var isDrive = root.Equals(drive.Name.TrimEnd(separator) + separator, StringComparison.OrdinalIgnoreCase);
            // Stays empty unless a drive root's serial number is read; GetDuplicates then matches
            // by label and capacity instead.
            var serialNumber = "";
            try
            {
                // The WMI key is the two-character device ID taken from the start of the drive
                // name, such as C: from C:\.
                if (isDrive) serialNumber = new ManagementObject($"Win32_LogicalDisk.DeviceID=\"{drive.Name.Substring(0, 2)}\"")["VolumeSerialNumber"].ToString();
            }
            catch (Exception)
            {
                // no serial number here
            }

            // DriveLetter holds the scanned path itself, which may be a folder, and Scan reads the
            // tree from it.
            ScannedDisk = new Disk
            {
                Label = isDrive ? drive.VolumeLabel : new DirectoryInfo(path).Name,
                DiskType = drive.DriveType.ToString(),
                FileSystem = drive.DriveFormat,
                Capacity = drive.TotalSize,
                FreeSpace = drive.AvailableFreeSpace,
                SerialNumber = serialNumber,
                DriveLetter = path,
                ComputerName = Environment.MachineName
            };
            // A drive with an empty volume label is named after the scanned path's directory name
            // instead.
            ScannedDisk.Name = string.IsNullOrEmpty(ScannedDisk.Label) ? new DirectoryInfo(path).Name : ScannedDisk.Label;

            // The controls must exist before the lines below fill them.
            InitializeComponent();
            HelperMethods.FixFonts(this);
            textBoxName.Text = ScannedDisk.Name;
            HelperMethods.GenerateComboBoxCategories(comboTreeBoxCategories);
            HelperMethods.GenerateComboBoxLocations(comboTreeBoxLocations);
            labelDrive.Text = $"Label: {ScannedDisk.Label}\nType: {ScannedDisk.DiskType}\nFile System: {ScannedDisk.FileSystem}\n" +
                              $"Capacity: {HelperMethods.GetSize(ScannedDisk.Capacity)}\nFree Space: {HelperMethods.GetSize(ScannedDisk.FreeSpace)}";
        }

        /// <summary>
        /// The disk being scanned; after a scan its ID is the catalog row written.
        /// </summary>
        public Disk ScannedDisk { get; }

        /// <summary>
        /// Catalog disks with the same serial number, or where there is none the same label and capacity.
        /// </summary>
        public Disk[] GetDuplicates()
        {
            // Reads every catalog disk on each call. If a serial number was read, only disks with
            // that serial match, whatever their label. Otherwise a disk labelled Backup matches
            // only catalog disks labelled Backup whose capacity is exactly the same.
            return Disk.GetDisks().Where(disk => ScannedDisk.SerialNumber != ""
                ? disk.SerialNumber == ScannedDisk.SerialNumber
                : disk.Label == ScannedDisk.Label && disk.Capacity == ScannedDisk.Capacity).ToArray();
        }

        /// <summary>
        /// Scans the disk's root into the catalog in one transaction: a new disk, or update (a catalog
        /// disk) in place. A cancelled worker throws OperationCanceledException and nothing is written.
        /// </summary>
        public void Scan(Disk update, BackgroundWorker worker = null)
        {
            // Kept in a field so Read can report progress and check for cancellation without a
            // parameter.
            _worker = worker;
            // These static collections are emptied so entries left by an earlier scan can't match
            // this scan's files.
            Disk.PreviousFilesWithPreview.Clear();
            Disk.PreviousFilesWithMetadata.Clear();
            Disk.PreviewsToKeep.Clear();
            // Clear Database removes the previews folder: it is made again for this scan's previews.
            Directory.CreateDirectory(SQLiteDatabase.PreviewsDirectory);
            // Previews generated during this scan are written under this folder.
            Disk.PreviewDirectory = SQLiteDatabase.PreviewsDirectory;
            // The stored tree of the disk being updated. For a new disk it stays empty with DiskID
            // 0, so Write inserts every entry.
            var previous = new FileSystemObject { DiskID = update?.ID ?? 0 };
            if (update != null)
            {
                // Loads the stored tree first, then the files that already have a preview or
                // metadata. GetExtras looks these up by path so it can reuse them.
                previous.GetStructure();
                previous.GetFilesWithContent(Path.GetPathRoot(ScannedDisk.DriveLetter));
            }

            var directory = new DirectoryInfo(ScannedDisk.DriveLetter);
            // Marked as a plain folder so Totals gives the root the summed size of its content.
            var root = new FileSystemObject { Extension = "File Folder" };
            try
            {
                // Counted first so Read can turn entries done into a percent. Count skips ignored
                // entries and links as Read does, but archive contents are neither counted nor
                // reported as progress.
                _total = Count(directory);
                Read(directory, root);
                // Sizes and counts must be in place before Save so the disk row holds them.
                ScannedDisk.Size = Totals(root);
                ScannedDisk.ScanDate = DateTime.Now;
                // An update keeps the catalog disk's ID and a new disk starts at 0. Write stamps
                // ScannedDisk.ID on every entry, so the disk is saved before the entries are
                // written.
                ScannedDisk.ID = update?.ID ?? 0;
                using (var connection = new SQLiteConnection(SQLiteDatabase.DBConnection))
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // The flag makes Save update the existing disk row instead of inserting a
                        // new one.
                        ScannedDisk.Save(connection, update != null);
                        // Created on the transaction's connection and reused for every entry of
                        // the tree.
                        _commands = new[]
                        {
                            Disk.Command(connection, "Files", Columns + ",Name,Type,DiskID,ParentID,Preview,Metadata,CRC,Comment", false),
                            Disk.Command(connection, "Folders", Columns + ",Name,Type,DiskID,ParentID,Folders,Files", false),
                            Disk.Command(connection, "Files", Columns + ",CRC,Preview,Metadata,Comment", true),
                            Disk.Command(connection, "Folders", Columns + ",Folders,Files", true)
                        };
                        // Top-level entries get parent ID 0.
                        Write(previous, root, 0, connection);
                        // A cancel requested after Read has finished is still honoured before the
                        // commit. Disposing the uncommitted transaction rolls back everything
                        // written.
                        if (_worker?.CancellationPending == true) throw new OperationCanceledException();
                        transaction.Commit();
                    }
                }
            }
            catch (Exception)
            {
                // Deletes this scan's new previews on a cancel and on any error alike, then
                // rethrows so the worker reports the exception as e.Error.
                _previews.ForEach(File.Delete);
                throw;
            }
        }

        /// <summary>
        /// Counts entries recursively: each entry counts 1, and a subfolder that isn't a link adds
        /// its own count. A folder with 2 files and a subfolder of 3 files gives 2 + (1 + 3) = 6.
        /// An unreadable folder counts 0; Read caps the percent at 100 if it handles more entries
        /// than were counted.
        /// </summary>
        private static int Count(DirectoryInfo directory)
        {
            try
            {
                return directory.GetFileSystemInfos().Where(entry => !FileSystemObject.IsIgnored(entry.Name))
                    .Sum(entry => entry is DirectoryInfo subDirectory && !IsLink(entry) ? 1 + Count(subDirectory) : 1);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // A link (junction or symbolic link) is recorded but not followed, so a link to a parent can't loop.
        private static bool IsLink(FileSystemInfo entry) => entry.Attributes.HasFlag(FileAttributes.ReparsePoint);

        /// <summary>
        /// Copies the attribute flags and times onto item and returns it, so it can wrap an object
        /// initializer for both disk entries and archive entries.
        /// </summary>
        private static FileSystemObject Set(FileSystemObject item, FileAttributes attributes, DateTime created, DateTime modified, DateTime accessed)
        {
            item.Hidden = attributes.HasFlag(FileAttributes.Hidden);
            item.SystemFile = attributes.HasFlag(FileAttributes.System);
            item.ReadOnly = attributes.HasFlag(FileAttributes.ReadOnly);
            item.Archive = attributes.HasFlag(FileAttributes.Archive);
            item.Compressed = attributes.HasFlag(FileAttributes.Compressed);
            item.Encrypted = attributes.HasFlag(FileAttributes.Encrypted);
            item.Created = created;
            item.Modified = modified;
            item.Accessed = accessed;
            return item;
        }

        /// <summary>
        /// Reads the directory's entries into the folder, except the ignored ones; an archive
        /// becomes a folder whose Type is its extension, holding its entries.
        /// </summary>
        private void Read(DirectoryInfo directory, FileSystemObject folder)
        {
            FileSystemInfo[] entries;
            try
            {
                // A folder that can't be listed is kept with no content instead of failing the
                // scan.
                entries = directory.GetFileSystemInfos();
            }
            catch (Exception)
            {
                return;
            }

            foreach (var entry in entries.Where(entry => !FileSystemObject.IsIgnored(entry.Name)))
            {
                // Checked per entry so a cancel stops a long scan quickly; the exception unwinds
                // through Scan.
                if (_worker?.CancellationPending == true) throw new OperationCanceledException();
                // The extension is lowercased before it is compared with the Settings lists and
                // the Disk extension lists.
                var item = Set(new FileSystemObject { Name = entry.Name, Path = entry.FullName, Extension = entry.Extension.ToLower() },
                    entry.Attributes, entry.CreationTime, entry.LastWriteTime, entry.LastAccessTime);
                if (entry is DirectoryInfo subDirectory)
                {
                    item.IsFolder = true;
                    item.Extension = "File Folder";
                    // A link folder is added but stays empty.
                    if (!IsLink(entry)) Read(subDirectory, item);
                    folder.SubFolders.Add(item);
                }
                else if (Settings.Default.Archives.Split(';').Contains(item.Extension))
                {
                    // An archive is a folder in the tree, but it keeps its extension as Type and
                    // its file's length as Size, which Totals leaves unchanged.
                    item.IsFolder = true;
                    item.Size = ((FileInfo) entry).Length;
                    folder.SubFolders.Add(item);
                    // An ExternalException is rethrown and ends the scan; the completion handler
                    // closes the dialog for it without a message.
                    try
                    {
                        ReadArchive(item);
                    }
                    catch (Exception ex) when (!(ex is ExternalException))
                    {
                        // an archive that can't be read is kept as an empty folder
                    }
                }
                else
                {
                    item.Size = ((FileInfo) entry).Length;
                    folder.SubFiles.Add(item);
                    // A plain file's preview and metadata are read from its own path.
                    GetExtras(item, entry.FullName, false);
                }

                // Reported at each percent, so the dialog isn't flooded on a big disk.
                var progress = _total > 0 ? Math.Min(100, ++_done * 100 / _total) : 0;
                // With _total 200, the 3rd entry gives 3 * 100 / 200 = 1 and is reported. The 4th
                // gives 2, so a new report goes out only when the whole percent changes.
                if (progress != _progress) _worker?.ReportProgress(_progress = progress);
            }
        }

        /// <summary>
        /// Builds the archive's content from its entry names split on backslashes. A directory
        /// entry finds or makes its folder and takes that entry's attributes and times. A file
        /// entry goes under a parent chain made as needed, then is extracted to a temp file for
        /// GetExtras; the temp file is deleted afterwards.
        /// </summary>
        private void ReadArchive(FileSystemObject archive)
        {
            using (var extractor = new SevenZipExtractor(archive.Path))
            {
                foreach (var info in extractor.ArchiveFileData)
                {
                    var names = info.FileName.Split('\\');
                    if (info.IsDirectory)
                    {
                        Set(Folder(archive, names), (FileAttributes) info.Attributes, info.CreationTime, info.LastWriteTime, info.LastAccessTime);
                        continue;
                    }

                    var parent = Folder(archive, names.Take(names.Length - 1));
                    var file = Set(new FileSystemObject
                    {
                        Name = names.Last(), Path = Path.Combine(parent.Path, names.Last()), Extension = Path.GetExtension(names.Last()).ToLower(),
                        Size = (long) info.Size, CRC = info.Crc
                    }, (FileAttributes) info.Attributes, info.CreationTime, info.LastWriteTime, info.LastAccessTime);
                    // The entry's own encrypted flag is added to the one taken from its
                    // attributes.
                    file.Encrypted |= info.Encrypted;
                    parent.SubFiles.Add(file);
                    // A null result means GetExtras can only reuse extras stored by an earlier
                    // scan.
                    var tempFile = file.GetTempFile(extractor, info.FileName);
                    GetExtras(file, tempFile, true);
                    if (tempFile != null) File.Delete(tempFile);
                }
            }
        }

        /// <summary>
        /// The folder at the names under parent, made with parent's times where the archive lists none.
        /// </summary>
        private static FileSystemObject Folder(FileSystemObject parent, IEnumerable<string> names)
        {
            foreach (var name in names)
            {
                // The names are compared exactly, with case, so names that differ only in case
                // become separate folders.
                var folder = parent.SubFolders.FirstOrDefault(subFolder => subFolder.Name == name);
                if (folder == null)
                {
                    folder = new FileSystemObject
                    {
                        Name = name, Path = Path.Combine(parent.Path, name), Extension = "File Folder", IsFolder = true,
                        Created = parent.Created, Modified = parent.Modified, Accessed = parent.Accessed
                    };
                    parent.SubFolders.Add(folder);
                }

                parent = folder;
            }

            return parent;
        }

        /// <summary>
        /// The file's preview and metadata, read from filePath (a temp file for an archive's entry, or
        /// null); an unchanged file of the updated disk keeps its own.
        /// </summary>
        private void GetExtras(FileSystemObject file, string filePath, bool inArchive)
        {
            // The preview and the metadata are each reused by path when the file matches a stored
            // one. Otherwise they are generated only when there is a path to read, the settings
            // allow it for this extension and, for archive entries, the archive setting allows it
            // too.
            try
            {
                if (file.InCollection(Disk.PreviousFilesWithPreview))
                {
                    file.Preview = Disk.PreviousFilesWithPreview[file.Path].Preview;
                    Disk.PreviewsToKeep.Add(Disk.PreviousFilesWithPreview[file.Path].Path);
                }
                else if (filePath != null && Settings.Default.PreviewFileExtensions.Contains(file.Extension) &&
                         (!inArchive || Settings.Default.PreviewsFromSelectedArchives))
                {
                    var preview = file.GeneratePreview(filePath);
                    if (preview != null)
                    {
                        _previews.Add(file.Preview);
                        file.SavePreview(preview);
                    }
                }

                if (file.InCollection(Disk.PreviousFilesWithMetadata))
                {
                    file.Metadata = Disk.PreviousFilesWithMetadata[file.Path].Metadata;
                }
                else if (filePath != null && Settings.Default.ScanMetadata && (!inArchive || Settings.Default.MetadataFromSelectedArchives) &&
                         (Disk.MediaFiles.Contains(file.Extension) || Disk.Images.Contains(file.Extension)))
                {
                    // Metadata is read only for extensions in Disk's media or image lists.
                    file.Metadata = HelperMethods.GetMediaInfo(filePath);
                }
            }
            catch (Exception ex) when (!(ex is ExternalException))
            {
                // a file that can't be read gets no preview or metadata
            }
        }

        /// <summary>
        /// Each folder's own folders and files, and the disk's totals; a folder's size is its content's,
        /// an archive's is its file's.
        /// </summary>
        private long Totals(FileSystemObject folder)
        {
            // Each folder stores only its direct children counts, but these are added to the
            // disk's totals at every level. A root with 1 folder and 2 files, whose folder holds 3
            // files, gives root 1/2, folder 0/3 and a disk with 1 folder and 5 files. Archive
            // contents are counted too, but an archive returns its own file size.
            folder.TotalFolders = folder.SubFolders.Count;
            folder.TotalFiles = folder.SubFiles.Count;
            ScannedDisk.TotalFolders += folder.TotalFolders;
            ScannedDisk.TotalFiles += folder.TotalFiles;
            var size = folder.SubFolders.Sum(Totals) + folder.SubFiles.Sum(file => file.Size);
            return folder.Extension == "File Folder" ? folder.Size = size : folder.Size;
        }

        /// <summary>
        /// Writes the scanned folder over the catalog's: new entries are inserted, changed ones updated
        /// (keeping id and comment), unchanged files with their preview and metadata as before left as
        /// they are, and gone ones removed.
        /// </summary>
        private void Write(FileSystemObject previous, FileSystemObject folder, long parentID, SQLiteConnection connection)
        {
            // The old entries are indexed by path, and each match is removed from its dictionary.
            // Whatever remains after the loop is no longer on the disk.
            var folders = previous.SubFolders.ToDictionary(subFolder => subFolder.Path);
            var files = previous.SubFiles.ToDictionary(file => file.Path);
            foreach (var item in folder.SubFolders.Concat(folder.SubFiles))
            {
                item.DiskID = ScannedDisk.ID;
                item.ParentID = parentID;
                // Only files can count as unchanged; InCollection checks them against the old
                // files of this folder.
                var unchanged = !item.IsFolder && item.InCollection(files);
                var entries = item.IsFolder ? folders : files;
                // An entry the old tree lacks is inserted as new.
                if (!entries.TryGetValue(item.Path, out var old))
                {
                    item.InsertFilesFolders(_commands[0], _commands[1], ScannedDisk);
                    continue;
                }

                entries.Remove(item.Path);
                // Skipped only if the file is unchanged and its preview and metadata are the same.
                // A null metadata counts as equal to an empty stored value.
                if (unchanged && item.Preview == old.Preview && (item.Metadata ?? "") == old.Metadata) continue;
                // The old row's ID makes the update target that row, and for a folder it becomes
                // the parent ID of its children.
                item.ID = old.ID;
                item.Comment = old.Comment;
                item.UpdateFilesFolders(_commands[2], _commands[3], ScannedDisk);
                // Folders are always updated and then recursed with their old subtrees. A changed
                // file whose preview file differs has its old preview file deleted.
                if (item.IsFolder) Write(old, item, item.ID, connection);
                else if (old.Preview != null && old.Preview != item.Preview) File.Delete(old.Preview);
            }

            // These catalog entries were not found on the disk and are removed.
            foreach (var old in folders.Values.Concat(files.Values))
            {
                old.Remove(connection, ScannedDisk);
            }
        }

        private void ScanDialogLoad(object sender, EventArgs e)
        {
            CurrentInstance = this;
        }

        private void ScanDialogFormClosed(object sender, FormClosedEventArgs e)
        {
            CurrentInstance = null;
        }

        private void ButtonScanClick(object sender, EventArgs e)
        {
            ScannedDisk.Name = textBoxName.Text.Trim();
            // With no category or location selected, 0 is stored.
            ScannedDisk.CategoryID = Convert.ToInt64(comboTreeBoxCategories.SelectedNode?.Tag ?? 0);
            ScannedDisk.LocationID = Convert.ToInt64(comboTreeBoxLocations.SelectedNode?.Tag ?? 0);
            ScannedDisk.Comment = textBoxComment.Text;
            Disk update = null;
            // In the duplicate dialog, Cancel aborts the scan and OK picks a catalog disk to
            // update. Any other result scans the disk as a new one.
            var duplicates = GetDuplicates();
            if (duplicates.Length > 0)
            {
                using (var duplicateDisk = new DuplicateDisk(duplicates))
                {
                    var result = duplicateDisk.ShowDialog(this);
                    if (result == DialogResult.Cancel) return;
                    if (result == DialogResult.OK) update = duplicateDisk.SelectedDisk;
                }
            }

            // Disabled so a second run can't start while the worker is busy.
            buttonScan.Enabled = false;
            labelProgress.Text = Resources.Counting;
            // The disk to update travels to DoWork as the worker's argument.
            backgroundWorker.RunWorkerAsync(update);
        }

        private void ButtonCancelClick(object sender, EventArgs e)
        {
            // While a scan runs, Cancel only requests cancellation. The dialog closes in the
            // completion handler once Scan has unwound.
            if (backgroundWorker.IsBusy)
            {
                backgroundWorker.CancelAsync();
                return;
            }

            DialogResult = DialogResult.Cancel;
        }

        private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs Scan off the UI thread; any exception it throws reaches RunWorkerCompleted as
            // e.Error.
            Scan((Disk) e.Argument, (BackgroundWorker) sender);
        }

        private void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the controls can be set here; _done and _total are read as
            // they stand at that moment.
            progressBar.Value = e.ProgressPercentage;
            labelProgress.Text = $"{_done:n0} / {_total:n0}";
        }

        private void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancel, and Abort in the helpers' error dialogs, close the dialog with nothing written.
            if (e.Error != null && !(e.Error is OperationCanceledException) && !(e.Error is ExternalException))
            {
                MessageBox.Show(this, e.Error.Message, e.Error.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Any error, a cancel included, closes the dialog with Cancel; only a finished scan
            // returns OK.
            DialogResult = e.Error == null ? DialogResult.OK : DialogResult.Cancel;
        }

        /// <summary>
        /// Builds the layout in code and wires the buttons, the worker events and the form's Load
        /// and FormClosed handlers.
        /// </summary>
        private void InitializeComponent()
        {
            textBoxName = new TextBox { Location = new Point(100, 12), Size = new Size(300, 23) };
            comboTreeBoxCategories = new ComboTreeBox { Location = new Point(100, 44), Size = new Size(300, 23) };
            comboTreeBoxLocations = new ComboTreeBox { Location = new Point(100, 76), Size = new Size(300, 23) };
            textBoxComment = new TextBox { Location = new Point(100, 108), Size = new Size(300, 50), Multiline = true };
            labelDrive = new Label { Location = new Point(12, 170), Size = new Size(388, 110) };
            progressBar = new ProgressBar { Location = new Point(12, 285), Size = new Size(388, 20) };
            labelProgress = new Label { Location = new Point(12, 310), Size = new Size(388, 20) };
            buttonScan = new Button { Text = "Scan", Location = new Point(200, 338), Size = new Size(97, 28) };
            buttonCancel = new Button { Text = "Cancel", Location = new Point(303, 338), Size = new Size(97, 28) };
            backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            buttonScan.Click += ButtonScanClick;
            buttonCancel.Click += ButtonCancelClick;
            backgroundWorker.DoWork += BackgroundWorkerDoWork;
            backgroundWorker.ProgressChanged += BackgroundWorkerProgressChanged;
            backgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
            foreach (var (text, top) in new[] { ("Name:", 15), ("Category:", 47), ("Location:", 79), ("Comment:", 111) })
            {
                Controls.Add(new Label { Text = text, Location = new Point(12, top), AutoSize = true });
            }

            Controls.AddRange(new Control[]
                { textBoxName, comboTreeBoxCategories, comboTreeBoxLocations, textBoxComment, labelDrive, progressBar, labelProgress, buttonScan, buttonCancel });
            AcceptButton = buttonScan;
            CancelButton = buttonCancel;
            ClientSize = new Size(412, 400);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Scan Disk";
            Load += ScanDialogLoad;
            FormClosed += ScanDialogFormClosed;
        }
    }
}
