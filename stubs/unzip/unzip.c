/*
 * Stand-in for the device's unzip.dll: the four functions that UnZip in Compression.cs calls.
 * The extraction itself is handed on to the machine's unzip program (Debian's unzip).
 */
#define _GNU_SOURCE
#include <spawn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>

#include "../cmdline.h"

extern char **environ;

static int running = 0;

unsigned short UnZipGetVersion(void)
{
	return 600;	/* 6.00 */
}

int UnZipCheckArchive(const char *file, int mode)
{
	unsigned char head[4];
	FILE *f = file ? fopen(file, "rb") : NULL;
	size_t n;
	if (f == NULL)
		return 0;
	n = fread(head, 1, sizeof(head), f);
	fclose(f);
	return n == 4 && head[0] == 'P' && head[1] == 'K'
		&& ((head[2] == 3 && head[3] == 4) || (head[2] == 5 && head[3] == 6));
}

int UnZipGetRunning(void)
{
	return running;
}

/* "-x ARCHIVE DIR": extracts every entry of ARCHIVE into DIR, overwriting; 0 on success. */
int UnZip(int hwnd, const char *cmdline, char *output, int size)
{
	size_t len = cmdline ? strlen(cmdline) + 1 : 1;
	char *option = malloc(len), *archive = malloc(len), *dir = malloc(len);
	char *argv[] = { "unzip", "-o", "-qq", archive, "-d", dir, NULL };
	size_t n;
	pid_t pid;
	int status = -1;
	const char *p = cmdline ? cmdline : "";
	p = next_arg(p, option);
	p = next_arg(p, archive);
	p = next_arg(p, dir);
	/* The device's separator closes the folder name; this machine needs none. */
	for (n = strlen(dir); n > 1 && dir[n - 1] == '\\'; n--)
		dir[n - 1] = '\0';
	if (strcmp(option, "-x") == 0 && *archive && *dir) {
		running = 1;
		if (posix_spawnp(&pid, "unzip", NULL, NULL, argv, environ) == 0
			&& waitpid(pid, &status, 0) == pid && WIFEXITED(status))
			status = WEXITSTATUS(status);
		else
			status = -1;
		running = 0;
	}
	free(option);
	free(archive);
	free(dir);
	return status;
}
