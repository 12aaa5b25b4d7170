/*
 * Gathers the application's shared helpers: path and size text, locating catalogued paths on
 * current drives and showing them in Explorer, creating and upgrading the SQLite catalog schema,
 * license storage and checks, font fixing, and building previews from archives, images and videos.
 * Preview work hands off to external pieces: SevenZip extracts to a random temp file, MediaInfo or
 * ffprobe measure video length, ffmpeg writes snapshot or GIF files to temp, and ImageMagick
 * scales images. While a scan runs, errors are asked about on ScanDialog.CurrentInstance through
 * Invoke, and an ExternalException thrown back tells the scan to stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MediaInfoLib;
using Microsoft.Win32;
using SevenZip;
using SKGL;

namespace Easy_Disk_Catalog_Maker
{
    public static partial class HelperMethods
    {
        /// <summary>
        /// Copies an embedded resource to a temp file named after the resource and returns that
        /// path. The resource name gets a prefix chosen by Environment.Is64BitProcess, so 32- and
        /// 64-bit processes read different copies; an existing temp file of that name is
        /// overwritten.
        /// </summary>
        public static string GetResourceAsFile(string resource)
        {
            string assemblyResource = $"{(Environment.Is64BitProcess ? "costura64" : "costura32")}.{resource}";
            string tempFile = Path.Combine(Path.GetTempPath(), resource);
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyResource))
            {
                if (stream == null)
                {
                    throw new Exception("Embedded resource not found.");
                }

                using (FileStream fileStream = new FileStream(tempFile, FileMode.Create))
                {
                    stream.CopyTo(fileStream);
                }
            }

            return tempFile;
        }

        /// <summary>
        /// Creates a relative path from one file or folder to another.
        /// </summary>
        /// <param name="fromPath">Contains the directory that defines the start of the relative path.</param>
        /// <param name="toPath">Contains the path that defines the endpoint of the relative path.</param>
        /// <returns>The relative path from the start directory to the end path or <c>toPath</c> if the paths are not related.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="fromPath" /> or <paramref name="toPath" /> is <c>null</c>.</exception>
        public static String GetRelativePath(string fromPath, string toPath)
        {
            // An empty string is rejected the same way as null.
            if (String.IsNullOrEmpty(fromPath))
            {
                throw new ArgumentNullException("fromPath");
            }

            if (String.IsNullOrEmpty(toPath))
            {
                throw new ArgumentNullException("toPath");
            }

            // A separator is added to directory-like paths, so a Uri built from the start path has
            // a trailing slash and MakeRelativeUri treats it as a folder rather than a file name
            // to drop.
            Uri fromUri = new Uri(AppendDirectorySeparatorChar(fromPath));
            Uri toUri = new Uri(AppendDirectorySeparatorChar(toPath));

            // Paths of different schemes, such as a local path and a web address, cannot be
            // related, so the target comes back unchanged.
            if (fromUri.Scheme != toUri.Scheme)
            {
                return toPath;
            }

            // Example: from "C:\a" to "C:\a\b\c.txt" gives "b/c.txt"; unescaping turns encoded
            // characters such as "%20" back into spaces.
            String relativePath = Uri.UnescapeDataString(fromUri.MakeRelativeUri(toUri).ToString());

            if (String.Equals(toUri.Scheme, Uri.UriSchemeFile, StringComparison.OrdinalIgnoreCase))
            {
                // File URIs use forward slashes, so they are turned back into Windows separators:
                // "b/c.txt" becomes "b\c.txt".
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }

            return relativePath;
        }

        // Helper function that ensures the given path ends with a directory separator character.
        private static string AppendDirectorySeparatorChar(string path)
        {
            // Append a slash only if the path is a directory and does not have a slash.
            if (!Path.HasExtension(path) && !path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return path + Path.DirectorySeparatorChar;
            }

            return path;

        }

        /// <summary>
        /// True when the drive holding the temp directory has under 500 MB (500 × 1048576 bytes)
        /// free; GetVideoGif waits on this before writing.
        /// </summary>
        public static bool IsTempFull()
        {
            var tempDrive = new DriveInfo(Path.GetPathRoot(Path.GetTempPath()));
            return tempDrive.AvailableFreeSpace < 500 * 1048576;
        }

        public static bool IsDiskFull(Exception exception)
        {
            // Checks the exception against two fixed HResult values and against a hex code in its
            // message, so wrapped errors that only carry the code in their text are also caught.
            return exception.HResult.Equals(-2147024857) || exception.HResult.Equals(-2147024784) || exception.Message.Contains("0x80070070");
        }

        /// <summary>
        /// Compares two times to the second, ignoring milliseconds and Kind: 10:00:05.100 and
        /// 10:00:05.900 on the same date count as equal.
        /// </summary>
        public static bool IsEqualTo(this DateTime dt1, DateTime dt2)
        {
            return dt1.Second == dt2.Second
                   && dt1.Minute == dt2.Minute
                   && dt1.Day == dt2.Day
                   && dt1.Hour == dt2.Hour
                   && dt1.Month == dt2.Month
                   && dt1.Year == dt2.Year;
        }

        /// <summary>
        /// Shows a catalogued path in Explorer and returns true when it exists somewhere. The path
        /// is joined to the disk's stored drive letter; a path inside an archive is cut back to the
        /// archive file; for CD, network and removable disks a missing path is then looked for on
        /// other ready drives.
        /// </summary>
        public static bool OpenExplorer(string path, Disk disk)
        {
            if (!string.IsNullOrEmpty(path))
            {
                path = Path.Combine(disk.DriveLetter, path);

                // The Archives setting is a semicolon-separated list; with an entry ".zip",
                // "E:\backup.zip\docs\a.txt" is cut at the last ".zip\" to "E:\backup.zip", since
                // Explorer can only select the archive file itself.
                foreach (var archive in Properties.Settings.Default.Archives.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (path.Contains(archive + Path.DirectorySeparatorChar))
                    {
                        path = path.Substring(0, path.LastIndexOf(archive + Path.DirectorySeparatorChar, StringComparison.InvariantCulture) + archive.Length);
                        break;
                    }
                }

                if (disk.DiskType.Equals("CDRom") || disk.DiskType.Equals("Network") || disk.DiskType.Equals("Removable"))
                {
                    // Media may now sit under another drive letter, so the stored root is swapped
                    // for each candidate drive's root and the first existing match is used.
                    if (!Directory.Exists(path) && !File.Exists(path))
                    {
                        var oldPath = Path.GetPathRoot(path);
                        List<string> externalDrives = GetExternalDrives();
                        var drives = DriveInfo.GetDrives();
                        foreach (var drive in drives)
                        {
                            // Fixed drives count only when GetExternalDrives listed them; CD and
                            // network drives are always tried. Drives that are not ready are
                            // skipped so their media are not queried.
                            if (drive.DriveType.Equals(DriveType.Fixed) && externalDrives.Contains(drive.Name) ||
                                drive.DriveType.Equals(DriveType.CDRom) ||
                                drive.DriveType.Equals(DriveType.Network))
                            {
                                if (drive.IsReady)
                                {
                                    var newPath = path.Replace(oldPath, drive.Name);
                                    if (Directory.Exists(newPath) || File.Exists(newPath))
                                    {
                                        path = newPath;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // An empty path opens the disk's root.
                path = disk.DriveLetter;
            }

            if (File.Exists(path) || Directory.Exists(path))
            {
                try
                {
                    // "/select," makes Explorer open the parent folder with the item highlighted.
                    Process.Start("explorer.exe", "/select,\"" + path + "\"");
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return false;
        }

        /// <summary>
        /// Returns root paths such as "E:\" for logical disks on physical drives whose media type
        /// mentions "external" or whose interface is USB. WMI is walked from disk drive to
        /// partitions to logical disks; any WMI failure ends the walk and returns what has been
        /// collected so far.
        /// </summary>
        public static List<string> GetExternalDrives()
        {
            var result = new List<string>();
            try
            {
                foreach (ManagementObject drive in new ManagementObjectSearcher("select DeviceID, MediaType," +
                                                                                "InterfaceType from Win32_DiskDrive")
                    .Get())
                {
                    foreach (ManagementObject partition in new
                        ManagementObjectSearcher($"associators of {{Win32_DiskDrive.DeviceID='{drive["DeviceID"]}'}} " +
                                                 "where AssocClass = Win32_DiskDriveToDiskPartition").Get())
                    {
                        if ((partition != null))
                        {
                            foreach (ManagementObject disk in new
                                ManagementObjectSearcher(
                                    $"associators of {{Win32_DiskPartition.DeviceID='{partition["DeviceID"]}'}} " +
                                    "where AssocClass= Win32_LogicalDiskToPartition").Get())
                            {
                                if (disk != null)
                                {
                                    // The logical disk's Name is looked up again to read its
                                    // DeviceID, which is the drive letter used in the result.
                                    var logicalDisks = new ManagementObjectSearcher("select DeviceID from Win32_LogicalDisk " +
                                                                                    $"where Name='{disk["Name"]}'")
                                            .Get().GetEnumerator();
                                    logicalDisks.MoveNext();
                                    ManagementObject logicalDisk = (ManagementObject)logicalDisks.Current;

                                    if (drive["MediaType"] != null && drive["MediaType"].ToString().ToLowerInvariant().Contains("external")
                                        || drive["InterfaceType"] != null && drive["InterfaceType"].ToString().ToLowerInvariant().Contains("usb"))
                                    {
                                        result.Add(string.Format("{0}\\", logicalDisk["DeviceID"]));
                                        // One matching logical disk per partition is enough, so
                                        // the inner loop stops there.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// The last forward slash wins over any backslash: "a\b/c" gives "c", while "a/b\c" gives
        /// "b\c". A path without separators comes back whole.
        /// </summary>
        public static string GetFileSystemObjectName(string path)
        {
            if (path.Contains("/"))
            {
                return path.Substring(path.LastIndexOf("/", StringComparison.Ordinal) + 1);
            }
            if (path.Contains("\\"))
            {
                return path.Substring(path.LastIndexOf("\\", StringComparison.Ordinal) + 1);
            }
            return path;
        }

        /// <summary>
        /// Returns everything before the last separator, forward slash first, or an empty string
        /// when there is none: "a\b\c" gives "a\b".
        /// </summary>
        public static string GetParentDirectory(string path)
        {
            if (path.Contains("/"))
            {
                return path.Substring(0, path.LastIndexOf("/", StringComparison.Ordinal));
            }
            if (path.Contains("\\"))
            {
                return path.Substring(0, path.LastIndexOf("\\", StringComparison.Ordinal));
            }
            return "";
        }

        /// <summary>
        /// Returns from the last dot onward, "x.tar.gz" giving ".gz"; a name without a dot comes
        /// back whole, not empty.
        /// </summary>
        public static string GetFileExtension(string path)
        {
            if (path.Contains("."))
            {
                return path.Substring(path.LastIndexOf(".", StringComparison.Ordinal));
            }
            return path;
        }

        /// <summary>
        /// Formats a byte count with the largest unit it reaches, at 1024 per step: 1536 gives "1.5
        /// KB", 1073741824 gives "1 GB", 500 gives "500 bytes". The argument's text must parse as a
        /// decimal in the current culture, or Parse throws.
        /// </summary>
        public static string GetSize(object x)
        {
            var value = decimal.Parse(x.ToString());

            long[] ByteConversion = { 1099511627776, 1073741824, 1048576, 1024 };
            string[] BytePostfix = { "TB", "GB", "MB", "KB" };
            for (int i = 0; i < ByteConversion.Length; i++)
            {
                if (value >= ByteConversion[i])
                {
                    return String.Format("{0:#,##0.##} " + BytePostfix[i], (double)value / ByteConversion[i]);
                }
            }
            return String.Format("{0} bytes", value);
        }

        /// <summary>
        /// Creates the database file if needed, points the static connection string at it and
        /// creates every table and index that is missing. Because of IF NOT EXISTS, running it on
        /// an existing catalog leaves existing tables and data as they are; the statements are
        /// committed together at the end.
        /// </summary>
        public static void CreateApplicationDB(string path)
        {
            if (!File.Exists(path))
            {
                SQLiteDatabase.CreateDB(path);
            }
            SQLiteDatabase.DBConnection = "data source=" + path;

            var db = new SQLiteDatabase(true);
            var sql =
                    @"CREATE TABLE IF NOT EXISTS Files ( 
                                id         INTEGER   PRIMARY KEY AUTOINCREMENT
                                                        NOT NULL
                                                        UNIQUE,
                                ParentID   INTEGER,
                                DiskID     INTEGER   NOT NULL,
                                Name       VARCHAR   NOT NULL,
                                Alias      VARCHAR,
                                Type       VARCHAR   NOT NULL,
                                Encrypted  BOOLEAN   NOT NULL
                                                        DEFAULT ( 0 ),
                                Hidden     BOOLEAN   NOT NULL
                                                        DEFAULT ( 0 ),
                                Archive    BOOLEAN   NOT NULL
                                                        DEFAULT ( 0 ),
                                ReadOnly   BOOLEAN   NOT NULL
                                                        DEFAULT ( 0 ),
                                Compressed BOOLEAN   NOT NULL
                                                        DEFAULT ( 0 ),
                                System     BOOLEAN   NOT NULL
                                                        DEFAULT ( 0 ),
                                Size       NUMERIC   NOT NULL
                                                        DEFAULT ( 0 ),
                                Created    DATETIME  NOT NULL,
                                Modified   DATETIME  NOT NULL,
                                Accessed   DATETIME  NOT NULL,
                                Path       VARCHAR   NOT NULL,
                                Preview    VARCHAR,
                                Metadata   TEXT,
                                CRC        VARCHAR,
                                Comment    TEXT 
                            )";
            db.ExecuteNonQuery(sql);

            sql = @"CREATE TABLE IF NOT EXISTS Loan ( 
                                id         INTEGER PRIMARY KEY
                                                    NOT NULL
                                                    UNIQUE,
                                ContactID  INTEGER NOT NULL,
                                DiskID     INTEGER NOT NULL,
                                StartDate  DATE    NOT NULL,
                                ReturnDate DATE    NOT NULL,
                                Lent       BOOLEAN NOT NULL,
                                Returned   BOOLEAN NOT NULL
                                                    DEFAULT ( 0 ),
                                Comment    TEXT 
                            )";
            db.ExecuteNonQuery(sql);

            sql = @"CREATE TABLE IF NOT EXISTS Contacts ( 
                                id          INTEGER PRIMARY KEY AUTOINCREMENT
                                                    NOT NULL
                                                    UNIQUE,
                                Name        VARCHAR NOT NULL,
                                Address     VARCHAR,
                                HomePhone   VARCHAR,
                                MobilePhone VARCHAR,
                                Email       VARCHAR,
                                Comment     TEXT 
                            )";
            db.ExecuteNonQuery(sql);

            // CategoryID, LocationID and LoanID default to 0, the ID the tree views show as
            // "Uncategorized" and "Unknown".
            sql = @"CREATE TABLE IF NOT EXISTS Disks ( 
                            id           INTEGER PRIMARY KEY AUTOINCREMENT
                                                    NOT NULL
                                                    UNIQUE,
                            CategoryID   INT      DEFAULT ( 0 ),
                            LocationID   INT      DEFAULT ( 0 ),
                            LoanID       INT      DEFAULT ( 0 ),
                            Name         VARCHAR  NOT NULL,
                            Folders      INTEGER  NOT NULL
                                                     DEFAULT ( 0 ),
                            Files        INTEGER  NOT NULL
                                                     DEFAULT ( 0 ),
                            Size         NUMERIC  NOT NULL
                                                     DEFAULT ( 0 ),
                            FreeSpace    NUMERIC  NOT NULL
                                                     DEFAULT ( 0 ),
                            Capacity     NUMERIC  NOT NULL
                                                     DEFAULT ( 0 ),
                            Label        VARCHAR  NOT NULL,
                            DiskType     VARCHAR  NOT NULL
                                                     DEFAULT ( 'CD/DVD' ),
                            FileSystem   VARCHAR  NOT NULL,
                            DriveLetter  VARCHAR  NOT NULL,
                            SerialNumber VARCHAR  NOT NULL,
                            ComputerName VARCHAR  NOT NULL,
                            ScanDate     DATETIME NOT NULL,
                            Comment      TEXT 
                        )";
            db.ExecuteNonQuery(sql);

            // Locations and Categories form trees through ParentID, with 0 marking a top-level
            // group, which is what the tree builders rely on.
            sql = @"CREATE TABLE IF NOT EXISTS Locations ( 
                                id       INTEGER PRIMARY KEY ASC AUTOINCREMENT
                                                    NOT NULL
                                                    UNIQUE,
                                ParentID INT     NOT NULL
                                                    DEFAULT ( 0 ),
                                Name     VARCHAR NOT NULL,
                                Comment  TEXT 
                            )";
            db.ExecuteNonQuery(sql);

            sql = @"CREATE TABLE IF NOT EXISTS Categories ( 
                                id       INTEGER PRIMARY KEY ASC AUTOINCREMENT
                                                 NOT NULL
                                                 UNIQUE,
                                ParentID INT     NOT NULL
                                                 DEFAULT ( 0 ),
                                Name     VARCHAR NOT NULL,
                                Comment  TEXT 
                            )";
            db.ExecuteNonQuery(sql);

            sql = @"CREATE TABLE IF NOT EXISTS Folders ( 
                                id         INTEGER   PRIMARY KEY AUTOINCREMENT
                                                     NOT NULL
                                                     UNIQUE,
                                ParentID   INTEGER,
                                DiskID     INTEGER   NOT NULL,
                                Name       VARCHAR   NOT NULL,
                                Alias      VARCHAR,
                                Type       VARCHAR   NOT NULL
                                                     DEFAULT ( 'File Folder' ),
                                Encrypted  BOOLEAN   NOT NULL
                                                     DEFAULT ( 0 ),
                                Hidden     BOOLEAN   NOT NULL
                                                     DEFAULT ( 0 ),
                                Archive    BOOLEAN   NOT NULL
                                                     DEFAULT ( 0 ),
                                ReadOnly   BOOLEAN   NOT NULL
                                                     DEFAULT ( 0 ),
                                Compressed BOOLEAN   NOT NULL
                                                     DEFAULT ( 0 ),
                                System     BOOLEAN   NOT NULL
                                                     DEFAULT ( 0 ),
                                Folders    INTEGER   NOT NULL
                                                     DEFAULT ( 0 ),
                                Files      INTEGER   NOT NULL
                                                     DEFAULT ( 0 ),
                                Path       TEXT      NOT NULL,
                                Size       NUMERIC   NOT NULL
                                                     DEFAULT ( 0 ),
                                Created    DATETIME  NOT NULL,
                                Modified   DATETIME  NOT NULL,
                                Accessed   DATETIME  NOT NULL,
                                Comment    TEXT
                            )";
            db.ExecuteNonQuery(sql);

            // Both indexes cover ParentID and DiskID, the columns that listing a folder's contents
            // on one disk filters by.
            sql = @"CREATE INDEX IF NOT EXISTS FoldersIndex ON Folders (ParentID, DiskID)";
            db.ExecuteNonQuery(sql);

            sql = @"CREATE INDEX IF NOT EXISTS FilesIndex ON Files (ParentID, DiskID)";
            db.ExecuteNonQuery(sql);

            db.CommitTransaction();
        }

        /// <summary>
        /// Backward compatibility.
        /// </summary>
        public static void UpgradeDB()
        {
            // Adds columns that newer versions of the Files table carry. ALTER fails on a column
            // that already exists and the exception is swallowed; a failure on Metadata also means
            // Preview is not attempted in that call.
            try
            {
                var db = new SQLiteDatabase(false);
                var sql = "ALTER TABLE Files ADD COLUMN Metadata TEXT";
                db.ExecuteNonQuery(sql);
                sql = "ALTER TABLE Files ADD COLUMN Preview VARCHAR";
                db.ExecuteNonQuery(sql);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Stores the key and name under a per-user registry key, creating it when needed.
        /// </summary>
        public static void Register(string name, string key)
        {
            var regkey = Registry.CurrentUser.CreateSubKey(@"Software\ZalroVia\Easy Disk Catalog Maker\License");
            if (regkey != null)
            {
                regkey.SetValue("Key", key);
                regkey.SetValue("Name", name);
                regkey.Close();
            }
        }

        /// <summary>
        /// The result always has a "Key" entry, empty when nothing is stored; "Name" is present
        /// only when the registry holds one.
        /// </summary>
        public static Dictionary<string, string> GetLicense()
        {
            var license = new Dictionary<string, string>();
            var regkey = Registry.CurrentUser.OpenSubKey(@"Software\ZalroVia\Easy Disk Catalog Maker\License");
            if (regkey != null)
            {
                license.Add("Key", regkey.GetValue("Key") != null ? regkey.GetValue("Key").ToString() : "");
                if (regkey.GetValue("Name") != null)
                {
                    license.Add("Name", regkey.GetValue("Name").ToString());
                }
                regkey.Close();
            }
            else
            {
                license.Add("Key", "");
            }
            return license;
        }

        public static bool ValidateLicenseKey()
        {
            var key = GetLicense()["Key"];
            return ValidateLicense(key);
        }

        /// <summary>
        /// Checks the key with the SKGL Validate class against the configured secret phrase;
        /// IsValid gives the outcome.
        /// </summary>
        public static bool ValidateLicense(string key)
        {
            Validate v = new Validate()
            {
                secretPhase = "<LICENSE_SECRET_PHRASE>",
                Key = key,

            };
            return v.IsValid;
        }

        /// <summary>
        /// Returns true, after offering to order, when no valid key is stored and at least 10 disks
        /// are catalogued; with fewer disks, or with Disk.Disks null, it returns false without
        /// asking.
        /// </summary>
        public static bool IsFreeLicense()
        {
            if (!ValidateLicenseKey() && Disk.Disks != null && Disk.Disks.Count >= 10)
            {
                var result = MessageBox.Show(Properties.Resources.Demo_application, Properties.Resources.Buy_full_version, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (result.Equals(DialogResult.Yes))
                {
                    OrderOnline();
                }
                return true;
            }
            return false;
        }

        public static void OrderOnline()
        {
            try
            {
                // Opens the product's download page in the default browser through Explorer;
                // failures are shown in a message box.
                Process.Start("explorer.exe", "http://vendor.example/downloads/easy-disk-catalog-maker");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Switches the form and every nested control to the system message box font family,
        /// keeping each control's size and style.
        /// </summary>
        public static void FixFonts(Form form)
        {
            form.Font = SystemFonts.MessageBoxFont;
            SetFont(form.Controls);
        }

        private static void SetFont(IEnumerable controls)
        {
            foreach (Control control in controls)
            {
                // A new Font is built per control from its own size in points and style, so
                // headings and bold labels keep their look after the change.
                Font font = new Font(SystemFonts.MessageBoxFont.FontFamily, control.Font.SizeInPoints, control.Font.Style,
                    GraphicsUnit.Point);

                control.Font = font;

                if (control.HasChildren)
                {
                    SetFont(control.Controls);
                }
            }
        }

        /// <summary>
        /// Extract archive to the temporary directory to get preview.
        /// </summary>
        public static string ExtractTempFile(this SevenZip.SevenZipExtractor sevenZipExtractor, string fileName)
        {
            // A random temp name plus the entry's extension keeps preview tools able to tell the
            // type; an entry name without a dot gets its whole name appended instead.
            string tempFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + GetFileExtension(fileName));
            FileStream outStream = new FileStream(tempFile, FileMode.OpenOrCreate);

            try
            {
                sevenZipExtractor.ExtractFile(fileName, outStream);
            }
            catch (Exception exception)
            {
                if (ScanDialog.CurrentInstance != null)
                {
                    DialogResult dialogResult = DialogResult.None;
                    if (IsDiskFull(exception))
                    {
                        // Invoke runs the message box on the scan dialog's thread and blocks until
                        // it closes, so dialogResult is set before the switch reads it.
                        ScanDialog.CurrentInstance.Invoke(new MethodInvoker(() =>
                        {
                            dialogResult = MessageBox.Show(ScanDialog.CurrentInstance,
                                "Unable to extract file to get preview. Make sure you have enough space on disk where your temporary directory resides.",
                                @"Error",
                                MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                        }));
                    }
                    else
                    {
                        ScanDialog.CurrentInstance.Invoke(new MethodInvoker(() =>
                        {
                            dialogResult = MessageBox.Show(ScanDialog.CurrentInstance, exception.Message,
                                @"Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }));
                    }
                    switch (dialogResult)
                    {
                        // On Retry the stream is closed and set to null so the finally block skips
                        // it, the partial file is deleted, and extraction starts again into a new
                        // temp file.
                        case DialogResult.Retry:
                            outStream.Dispose();
                            outStream = null;
                            if (File.Exists(tempFile))
                            {
                                File.Delete(tempFile);
                            }
                            return sevenZipExtractor.ExtractTempFile(fileName);
                        case DialogResult.Ignore:
                            // Ignore gives no preview for this entry and lets the scan go on.
                            return null;
                        case DialogResult.OK:
                        case DialogResult.Abort:
                            // OK, shown for errors other than a full disk, and Abort both throw
                            // ExternalException so the scan stops.
                            throw new ExternalException();
                        default:
                            break;
                    }
                }
                else
                {
                    // No scan dialog to ask: the entry gets no preview, as with Ignore, and the
                    // partial file is not handed on.
                    outStream.Dispose();
                    File.Delete(tempFile);
                    return null;
                }
            }
            finally
            {
                // The null check covers the Retry path, which has already disposed the stream.
                outStream?.Dispose();
            }

            return tempFile;
        }
        /// <summary>
        /// Read file in UTF-8 encoding if detected, ANSI otherwise.
        /// </summary>
        public static string ReadFile(string fileName)
        {
            Encoding encoding;
            using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8, true))
            {
                // Peek makes the reader look for a byte order mark; with detection on, a UTF-16 or
                // UTF-32 mark changes CurrentEncoding, and without a mark it stays UTF-8.
                reader.Peek();
                encoding = reader.CurrentEncoding;
            }
            // The file is read a second time, whole, in the encoding found above.
            return File.ReadAllText(fileName, encoding);
        }

        // Under Mono, ImageMagick's native library carries its own GLib: opened with RTLD_NOW | RTLD_DEEPBIND (10)
        // before Magick.NET opens it, it keeps to that one instead of the GLib System.Drawing has loaded.
        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        /// <summary>
        /// Scale an image for its preview, keeping the image's own format.
        /// </summary>
        public static byte[] CompressImage(MemoryStream memoryStream, string extension)
        {
            // On Unix the native library is loaded before the first MagickImage is made, so the
            // dlopen above takes effect first.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                dlopen(Path.Combine(Path.GetDirectoryName(typeof(ImageMagick.MagickImage).Assembly.Location),
                    $"libMagick.Native-Q8-{(RuntimeInformation.OSArchitecture == Architecture.Arm64 ? "arm64" : "x64")}.dll.so"), 10);
            }

            using (var image = new ImageMagick.MagickImage(memoryStream))
            {
                // Resize here is the extension below, scaling by the settings; ToByteArray writes
                // the result in the image's own format.
                image.Resize();
                return image.ToByteArray();
            }
        }

        /// <summary>
        /// Scale image to keep width and height in defined maximum.
        /// </summary>
        private static void Resize(this ImageMagick.IMagickImage image)
        {
            // Both sizes are first scaled by the ImagePreviewScaling percentage;
            // ImagePreviewMaxSize holds "width x height" text, such as "800x600", and a value
            // without an "x" makes the parse throw.
            var maxWidth = image.Width * Properties.Settings.Default.ImagePreviewScaling / 100;
            var maxHeight = image.Height * Properties.Settings.Default.ImagePreviewScaling / 100;
            var maximum = Properties.Settings.Default.ImagePreviewMaxSize.Split('x');
            var maxW = int.Parse(maximum[0]);
            var maxH = int.Parse(maximum[1]);
            // Example with 50% and "800x600": 4000×3000 scales to 2000×1500, over the limit;
            // aspect 1.33 gives 800×600. A 1000×800 image scales to 500×400, inside the limit, so
            // the plain 50% resize is used.
            if (maxWidth > maxW || maxHeight > maxH)
            {
                var aspect = (double)image.Width / image.Height;
                // Wider images are fitted to the maximum width and taller or square ones to the
                // maximum height, the other side following the aspect ratio.
                if (aspect > 1)
                {
                    maxWidth = maxW;
                    maxHeight = (int)(maxW/aspect);
                }
                else
                {
                    maxHeight = maxH;
                    maxWidth = (int)(maxH*aspect);
                }
                image.Resize((uint)maxWidth, (uint)maxHeight);
            }
            else
            {
                image.Resize(new ImageMagick.Percentage(Properties.Settings.Default.ImagePreviewScaling));
            }
        }

        /// <summary>
        /// Get video duration in seconds.
        /// </summary>
        public static double GetVideoDuration(string fileName)
        {
            // MediaInfo reports Duration in milliseconds, "12345.000" becoming 12.345 seconds;
            // when it gives nothing parsable, ffprobe's format duration, already in seconds, is
            // used, and text ffprobe leaves unparsable makes Parse throw.
            var mediaInfo = new MediaInfo();
            mediaInfo.Open(fileName);
            var duration = mediaInfo.Get(StreamKind.Video, 0, "Duration");
            mediaInfo.Close();
            // Both tools write numbers with a dot, whatever the system culture.
            if (double.TryParse(duration, NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
            {
                return TimeSpan.FromMilliseconds(result).TotalSeconds;
            }
            return double.Parse(ExecuteFFprobeProcess(
                $"-loglevel error -of csv=p=0 -show_entries format=duration \"{fileName}\""), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Get detailed media file info.
        /// </summary>
        public static string GetMediaInfo(string fileName)
        {
            // MediaInfo's full text report; the finally block closes the file even when Inform
            // throws.
            var mediaInfo = new MediaInfo();
            mediaInfo.Open(fileName);
            try
            {
                return mediaInfo.Inform();
            }
            finally
            {
                mediaInfo.Close();
            }
        }

        private static string ExecuteFFprobeProcess(string arguments)
        {
            // ffprobe is taken from an x64 or x86 folder beside the assembly, chosen by pointer
            // size, so it matches the process bitness.
            string architectureFolder = IntPtr.Size == 8 ? "x64" : "x86";
            var process = new Process
            {
                StartInfo =
                {
                    FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), architectureFolder, "ffprobe.exe"),
                    Arguments = arguments,
                    CreateNoWindow = true,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false
                }
            };
            process.Start();
            // Standard output is read to the end before WaitForExit, so a full output pipe cannot
            // hold the child and this wait at the same time.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            process.Close();
            return output;
        }

        /// <summary>
        /// Runs ffmpeg from the bitness folder beside the assembly and waits for it; its output
        /// files are what callers read afterwards.
        /// </summary>
        private static void ExecuteFFmpegProcess(string arguments)
        {
            string architectureFolder = IntPtr.Size == 8 ? "x64" : "x86";
            var process = new Process
            {
                StartInfo =
                {
                    FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), architectureFolder, "ffmpeg.exe"),
                    Arguments = arguments,
                    CreateNoWindow = true,
                    UseShellExecute = false
                }
            };
            try
            {
                process.Start();
                process.WaitForExit();
            }
            catch (ThreadAbortException)
            {
                // When the scanning thread is aborted, a still-running ffmpeg is killed before the
                // abort carries on, so no process keeps writing to temp.
                if (process.HasExited == false)
                {
                    process.Kill();
                }
                throw;
            }
            finally
            {
                process.Close();
            }
        }

        /// <summary>
        /// Generate snapshot image from a video file at the time specified in the duration parameter.
        /// </summary>
        public static byte[] GetVideoSnapshot(string fileName, double duration)
        {
            // The duration argument is the seek position in seconds; 0 or below gives no snapshot.
            // ffmpeg writes one frame to a random PNG in temp, which is read and deleted.
            if (duration > 0)
            {
                var outFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
                ExecuteFFmpegProcess(
                    $"-ss \"{duration.ToString(CultureInfo.InvariantCulture)}\" -i \"{fileName}\" -frames:v 1 \"{outFile}\"");
                var preview = File.ReadAllBytes(outFile);
                File.Delete(outFile);

                // With compression on, the PNG goes through CompressImage and is scaled by the
                // preview settings.
                if (Properties.Settings.Default.VideoPreviewCompressSnapshot)
                {
                    using (MemoryStream memoryStream = new MemoryStream(preview))
                    {
                        return CompressImage(memoryStream, ".png");
                    }
                }
                else
                {
                    return preview;
                }
            }
            return null;
        }

        /// <summary>
        /// Generate snapshot image from a video file at the time specified in the settings.
        /// </summary>
        public static byte[] GetVideoSnapshot(string fileName)
        {
            // The percentage setting picks the point in the video: 25 on a 120-second video seeks
            // to 30 seconds.
            float percentage = Properties.Settings.Default.VideoPreviewFromPercentage / 100f;
            var duration = GetVideoDuration(fileName) * percentage;
            return GetVideoSnapshot(fileName, duration);
        }

        /// <summary>
        /// Generate GIF preview from video file.
        /// </summary>
        public static byte[] GetVideoGif(string fileName)
        {
            // At least 500 MB of temp space is required before any GIF work; Retry checks again,
            // and Cancel throws ExternalException to stop the scan. The prompt is shown on
            // ScanDialog.CurrentInstance, so one has to be open while space is short.
            while (IsTempFull())
            {
                DialogResult dialogResult = DialogResult.None;
                ScanDialog.CurrentInstance.Invoke(new MethodInvoker(() =>
                {
                    dialogResult = MessageBox.Show(ScanDialog.CurrentInstance,
                "It is required to have at least 500 MB disk space in temp directory to make previews. Make sure you have enough space on the disk.",
                @"Error",
                MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                }));
                if (dialogResult == DialogResult.Retry) // continue
                {
                    continue;
                }
                throw new ExternalException();
            }

            var duration = GetVideoDuration(fileName);
            var gifLength = Properties.Settings.Default.VideoPreviewGifLength;
            if (duration <= 0)
            {
                return null;
            }
            var outFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gif");
            if (Properties.Settings.Default.VideoPreviewGifFromDifferentParts)
            {
                var numberOfParts = Properties.Settings.Default.VideoPreviewGifNumberOfParts;
                // Parts start at equal steps with the ends left out: 100 seconds and 4 parts give
                // step 20 and starts at 20, 40, 60 and 80, each lasting VideoPreviewGifLength
                // seconds.
                var step = duration / (numberOfParts + 1);
                var command = "";
                for (int i = 1; i < numberOfParts + 1; i++)
                {
                    var seconds = i * step;
                    // Only a first part that starts at 0 or runs past the end gives up on the
                    // preview; later parts are added to the command as they are.
                    if (seconds == 0 || seconds + gifLength > duration)
                    {
                        if (i == 1)
                            return null;
                    }
                    // Each part becomes its own input with its own seek and length, so input i is
                    // part i+1.
                    command += $"-ss {seconds.ToString(CultureInfo.InvariantCulture)} -t {gifLength} -i \"{fileName}\" ";
                }

                command += "-filter_complex \"";
                for (int i = 0; i < numberOfParts; i++)
                {
                    command += $"[{i}:v] ";
                }
                // The parts are joined into one video stream, cut to 10 fps and scaled to the
                // configured width with height following; split feeds one copy to palettegen and
                // the other, with that palette, to paletteuse, and "-loop 0" makes the GIF repeat
                // endlessly.
                command += $"concat=n={numberOfParts}:v=1:a=0, fps=10, scale={Properties.Settings.Default.VideoPreviewGifResolution}:-1:flags=lanczos, split[s0][s1];[s0] palettegen[p];[s1][p] paletteuse [v]\" -map \"[v]\" -loop 0 -r 10 \"{outFile}\"";

                ExecuteFFmpegProcess(command);
            }
            else
            {
                float percentage = Properties.Settings.Default.VideoPreviewFromPercentage / 100f;
                // The clip is centred on the chosen point: 100 seconds at 50% with a 4-second clip
                // starts at 48 and ends at 52. A start of exactly 0, or a clip past the end, gives
                // no preview.
                var from = duration * percentage  - gifLength/ 2f;
                if (from == 0 || from + gifLength > duration)
                    return null;
                ExecuteFFmpegProcess(
                $"-ss {from.ToString(CultureInfo.InvariantCulture)} -t {gifLength} -i \"{fileName}\" -vf \"fps = 10,scale = {Properties.Settings.Default.VideoPreviewGifResolution}:-1:flags = lanczos,split[s0][s1];[s0] palettegen[p];[s1] [p] paletteuse\" -loop 0 \"{outFile}\"");
            }

            // The GIF is read into memory and its temp file deleted, so only the bytes are
            // returned.
            var preview = File.ReadAllBytes(outFile);
            File.Delete(outFile);
            return preview;
        }
    }
}
