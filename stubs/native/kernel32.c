/* Stand-in for the one kernel32.dll call of the code, SetDllDirectoryA (thermoVMGIface.cs, before
 * the thermo engine starts): own C code. It remembers the folder, which this machine's loader does
 * not use (Mono finds native libraries next to the exe), and answers true (non-zero) when the
 * folder exists, false otherwise; a null or empty name restores the default and answers true. */
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

static char dll_directory[4096];

int SetDllDirectoryA(const char *lpszFile)
{
    struct stat st;
    char path[sizeof dll_directory];
    size_t i;
    if (!lpszFile || !*lpszFile) {
        dll_directory[0] = 0;
        return 1;
    }
    if (strlen(lpszFile) >= sizeof path)
        return 0;
    /* The callers give Windows-style paths; the folder is looked up with '/' separators. */
    for (i = 0; lpszFile[i]; i++)
        path[i] = lpszFile[i] == '\\' ? '/' : lpszFile[i];
    path[i] = 0;
    if (stat(path, &st) != 0 || !S_ISDIR(st.st_mode))
        return 0;
    strcpy(dll_directory, path);
    return 1;
}
