/* Stand-in for kernel32, a Windows DLL: only GetDriveType, which CDUtil calls. Built into
   libkernel32.so beside the program (see NativeStandIns.targets). The folder named by the
   CDROM environment variable is the CD-ROM drive (5, DRIVE_CDROM), any other existing folder
   a fixed drive (3, DRIVE_FIXED); anything else has no root (1, DRIVE_NO_ROOT_DIR). */
#include <limits.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

int GetDriveType(const char *root)
{
    char path[PATH_MAX], cdrom[PATH_MAX];
    const char *setting = getenv("CDROM");
    struct stat st;

    if (root == NULL || realpath(root, path) == NULL || stat(path, &st) != 0 || !S_ISDIR(st.st_mode))
        return 1;
    if (setting != NULL && realpath(setting, cdrom) != NULL && strcmp(path, cdrom) == 0)
        return 5;
    return 3;
}
