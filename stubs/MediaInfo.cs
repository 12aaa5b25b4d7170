// Stands in for the MediaInfoLib .NET wrapper (MediaInfoDLL.cs), calling Debian's libmediainfo.so.0 (wchar_t is UTF-32 here).
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MediaInfoLib;

public enum StreamKind { General, Video, Audio, Text, Other, Image, Menu }

/// <summary>
/// The real wrapper also offers Get overloads taking a parameter index or explicit info kinds, plus
/// Option and Count_Get; this stub keeps only Open, Close, Inform and a name-based Get.
/// </summary>
public class MediaInfo
{
    private const string Lib = "libmediainfo.so.0";
    [DllImport(Lib)] private static extern IntPtr MediaInfo_New();
    [DllImport(Lib)] private static extern void MediaInfo_Delete(IntPtr handle);
    [DllImport(Lib)] private static extern UIntPtr MediaInfo_Open(IntPtr handle, byte[] fileName);
    [DllImport(Lib)] private static extern void MediaInfo_Close(IntPtr handle);
    [DllImport(Lib)] private static extern IntPtr MediaInfo_Inform(IntPtr handle, UIntPtr reserved);
    [DllImport(Lib)] private static extern IntPtr MediaInfo_Get(IntPtr handle, int streamKind, UIntPtr streamNumber, byte[] parameter, int kindOfInfo, int kindOfSearch);

    private IntPtr _handle = MediaInfo_New();

    ~MediaInfo()
    {
        if (_handle != IntPtr.Zero) MediaInfo_Delete(_handle);
        _handle = IntPtr.Zero;
    }

    private static byte[] ToWide(string text) => Encoding.UTF32.GetBytes(text + "\0");

    private static string FromWide(IntPtr pointer)
    {
        if (pointer == IntPtr.Zero) return string.Empty;
        var length = 0;
        while (Marshal.ReadInt32(pointer, length * 4) != 0) length++;
        var bytes = new byte[length * 4];
        Marshal.Copy(pointer, bytes, 0, bytes.Length);
        return Encoding.UTF32.GetString(bytes);
    }

    public int Open(string fileName) => (int)MediaInfo_Open(_handle, ToWide(fileName));

    public void Close() => MediaInfo_Close(_handle);

    public string Inform() => FromWide(MediaInfo_Inform(_handle, UIntPtr.Zero));

    // kindOfInfo 1 = Info_Text, kindOfSearch 0 = Info_Name
    public string Get(StreamKind streamKind, int streamNumber, string parameter) =>
        FromWide(MediaInfo_Get(_handle, (int)streamKind, (UIntPtr)streamNumber, ToWide(parameter), 1, 0));
}
