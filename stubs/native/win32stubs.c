/*
 * Stand-in for the two Windows DLL entry points the program imports
 * (msvcrt.dll _controlfp, kernel32 GetDiskFreeSpaceEx), for running under Mono on Linux.
 * Built by stubs/Stubs.csproj with gcc into libwin32stubs.so; the program's .config maps
 * the DLL names to it.
 */
#include <stdint.h>
#include <sys/statvfs.h>

/* Returns the x87 floating-point control word; bits in mask are replaced from newControl. */
int _controlfp(int newControl, int mask)
{
    uint16_t cw = 0;
#if defined(__i386__) || defined(__x86_64__)
    __asm__ __volatile__("fnstcw %0" : "=m"(cw));
    if (mask != 0) {
        uint16_t set = (uint16_t)((cw & ~mask) | (newControl & mask));
        __asm__ __volatile__("fldcw %0" : : "m"(set));
        cw = set;
    }
#endif
    return cw;
}

/* Free and total bytes of the file system that holds dirName; non-zero on success. */
int GetDiskFreeSpaceEx(const char *dirName, uint64_t *freeBytesAvailable,
                       uint64_t *totalNumberOfBytes, uint64_t *totalNumberOfFreeBytes)
{
    struct statvfs st;
    if (statvfs(dirName, &st) != 0)
        return 0;
    *freeBytesAvailable = (uint64_t)st.f_bavail * st.f_frsize;
    *totalNumberOfBytes = (uint64_t)st.f_blocks * st.f_frsize;
    *totalNumberOfFreeBytes = (uint64_t)st.f_bfree * st.f_frsize;
    return 1;
}
