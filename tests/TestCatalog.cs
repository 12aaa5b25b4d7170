using System;
using System.IO;
using System.Reflection;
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
