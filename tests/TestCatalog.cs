using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Easy_Disk_Catalog_Maker;

namespace Tests
{
    /// <summary>
    /// A new empty catalog in a temporary folder, made current as the program does it.
    /// </summary>
    public sealed class TestCatalog : IDisposable
    {
        public string Folder { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "edcm-" + Guid.NewGuid().ToString("N"));
        public string Path { get; }

        public TestCatalog()
        {
            Directory.CreateDirectory(Folder);
            Path = System.IO.Path.Combine(Folder, "Catalog.edcdb");
            HelperMethods.CreateApplicationDB(Path);
            HelperMethods.UpgradeDB();
            SQLiteDatabase.PreviewsDirectory = Directory.CreateDirectory(System.IO.Path.Combine(Folder, "Catalog Previews")).FullName;
            Disk.Disks = null;
            Group.Categories = null;
            Group.Locations = null;
        }

        /// <summary>
        /// Calls one of the form's own private handlers, as its control's event would.
        /// </summary>
        public static object Call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(form, args);
        }

        /// <summary>
        /// A private field of a form, such as one of its controls.
        /// </summary>
        public static T Field<T>(object owner, string name, Type declaringType = null)
        {
            return (T) (declaringType ?? owner.GetType()).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// A disk row with the columns the schema requires; columns given replace the defaults.
        /// </summary>
        public static long AddDisk(string name, Dictionary<string, string> columns = null)
        {
            var row = new Dictionary<string, string>
            {
                {"Name", name}, {"Label", name}, {"DiskType", "Fixed"}, {"FileSystem", "ext4"}, {"DriveLetter", "/"},
                {"SerialNumber", ""}, {"ComputerName", "pc"}, {"ScanDate", "2026-01-01 10:00:00"}
            };
            foreach (var column in columns ?? new Dictionary<string, string>()) row[column.Key] = column.Value;
            return new SQLiteDatabase(false).Insert("Disks", row);
        }

        /// <summary>
        /// The main window shown on this catalog, as a start with it in the settings opens it.
        /// </summary>
        public FormMain ShowForm()
        {
            Easy_Disk_Catalog_Maker.Properties.Settings.Default.ConnectionString = "data source=" + Path;
            var form = new FormMain();
            form.Show();
            return form;
        }

        /// <summary>
        /// Runs the action with the explorer stand-in logging here, and returns the path or address it was given.
        /// </summary>
        public string Explorer(Action action)
        {
            var log = System.IO.Path.Combine(Folder, "explorer.log");
            File.Delete(log);
            Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
            action();
            for (var i = 0; i < 50 && !(File.Exists(log) && new FileInfo(log).Length > 0); i++) Thread.Sleep(100);
            Environment.SetEnvironmentVariable("EXPLORER_LOG", null);
            return File.ReadAllText(log).Trim().Trim('"');
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (Exception)
            {
                // left for the system's temp cleanup
            }
        }
    }
}
