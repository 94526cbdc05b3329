/* Stand-in for winmm, a Windows DLL: only mciSendStringA, which CDUtil sends the tray commands
   to. Built into libwinmm.so beside the program (see NativeStandIns.targets). There is no tray
   here, so each MCI command is printed to standard output. */
#include <stdint.h>
#include <stdio.h>

void mciSendStringA(const char *command, char *returnString, uint32_t returnLength, void *callback)
{
    printf("%s\n", command);
    fflush(stdout);
}
