/*
 * Stand-in for coredll.dll, the device's system library. Only CreateProcess is called
 * (Utility.ShowHelp starts the help viewer). The help viewer is a device program and is not
 * rebuilt: this prints the program and command line it was asked to start and reports success.
 * Built into the program's output folder as libcoredll.so and mapped with <dllmap> in
 * ZalraNix.exe.config.
 */
#include <stdio.h>

int CreateProcess(const char *imageName, const char *cmdLine, void *processAttributes,
	void *threadAttributes, int inheritHandles, int creationFlags, void *environment,
	void *currentDir, unsigned char *startupInfo, void *processInfo)
{
	printf("CreateProcess: %s %s\n", imageName ? imageName : "", cmdLine ? cmdLine : "");
	fflush(stdout);
	return 1;
}
