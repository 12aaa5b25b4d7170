/* Stands in for Shell32's SHGetFileInfo: fills in no icon (hIcon stays 0), so GetIcon falls back to the program's own images. */
#include <string.h>
void *SHGetFileInfo(const void *path, int attributes, void *psfi, int cbFileInfo, int flags)
{
    if (psfi && cbFileInfo > 0) memset(psfi, 0, cbFileInfo);
    return 0;
}
