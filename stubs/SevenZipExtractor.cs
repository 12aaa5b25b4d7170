// Stands in for SevenZipSharp's SevenZipExtractor (7-Zip wrapper), reading archives through SharpCompress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharpCompress.Archives;
using SharpCompress.Readers;

namespace SevenZip;

public struct ArchiveFileInfo
{
    public string FileName { get; set; }
    public bool IsDirectory { get; set; }
    public ulong Size { get; set; }
    public DateTime LastWriteTime { get; set; }
    public DateTime CreationTime { get; set; }
    public DateTime LastAccessTime { get; set; }
    public uint Crc { get; set; }
    public bool Encrypted { get; set; }
    public uint Attributes { get; set; }
}

public class SevenZipExtractor : IDisposable
{
    private readonly IArchive _archive;
    private readonly List<IArchiveEntry> _entries;

    public SevenZipExtractor(string archiveFullName)
    {
        _archive = ArchiveFactory.Open(archiveFullName, new ReaderOptions());
        _entries = _archive.Entries.ToList();
        ArchiveFileData = _entries.Select(e => new ArchiveFileInfo
        {
            FileName = Name(e),
            IsDirectory = e.IsDirectory,
            Size = (ulong)Math.Max(0, e.Size),
            LastWriteTime = e.LastModifiedTime ?? DateTime.MinValue,
            CreationTime = e.CreatedTime ?? e.LastModifiedTime ?? DateTime.MinValue,
            LastAccessTime = e.LastAccessedTime ?? e.LastModifiedTime ?? DateTime.MinValue,
            Crc = (uint)e.Crc,
            Encrypted = e.IsEncrypted,
            Attributes = (uint)(Attrib(e) ?? (e.IsDirectory ? 0x10 : 0x20))
        }).ToList().AsReadOnly();
    }

    /// <summary>Entries in archive order; paths use '\' as 7-Zip gives them on Windows.</summary>
    public IList<ArchiveFileInfo> ArchiveFileData { get; }

    private static int? Attrib(IArchiveEntry entry)
    {
        try { return entry.Attrib; }
        catch (NotImplementedException) { return null; } // tar entries have none
    }

    private static string Name(IArchiveEntry entry) => (entry.Key ?? "").Replace('/', '\\').TrimEnd('\\');

    public void ExtractFile(string fileName, Stream stream)
    {
        // Unlike SevenZipSharp, which matches the name exactly, this stub also accepts '/'
        // separators and a trailing separator.
        var name = fileName.Replace('/', '\\').TrimEnd('\\');
        var entry = _entries.FirstOrDefault(e => !e.IsDirectory && Name(e) == name)
                    ?? throw new ArgumentOutOfRangeException(nameof(fileName), $"\"{fileName}\" is not in the archive.");
        using (var entryStream = entry.OpenEntryStream())
        {
            entryStream.CopyTo(stream);
        }
    }

    public void Dispose() => _archive.Dispose();
}
