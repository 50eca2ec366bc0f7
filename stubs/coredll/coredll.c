/*
 * Stand-in for the device's coredll (the Windows CE system library), so that the program runs
 * on this machine. It is not the device: it holds only the functions the program calls, each
 * doing the plain real thing here (folders under one root, processes started with posix_spawn,
 * documents handed to the machine's opener). Resource libraries of the device are absent, and
 * file icons stay blank placeholders.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <time.h>

#include "../cmdline.h"

extern char **environ;

#define SPI_GETPLATFORMTYPE 0x101
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED 0xFFFFFFFF

static int last_error = 0;

int GetLastError(void)
{
	return last_error;
}

int SystemParametersInfo(unsigned int action, unsigned int param, char *buf, unsigned int winini)
{
	const char *platform = getenv("COREDLL_PLATFORM");
	if (action != SPI_GETPLATFORMTYPE || buf == NULL || param == 0)
		return 0;
	snprintf(buf, param, "%s", platform ? platform : "PocketPC");
	return 1;
}

int SHGetSpecialFolderPath(void *hwnd, char *path, int folder, int create)
{
	const char *root = getenv("COREDLL_ROOT");
	const char *sub;
	switch (folder) {
	case 0x2: sub = "Windows/Start Menu/Programs"; break;
	case 0x5: sub = "My Documents"; break;
	case 0x6: sub = "Windows/Favorites"; break;
	case 0x7: sub = "Windows/StartUp"; break;
	case 0x8: sub = "Windows/Recent"; break;
	case 0xb: sub = "Windows/Start Menu"; break;
	case 0x14: sub = "Windows/Fonts"; break;
	case 0x1a: sub = "Application Data"; break;
	case 0x24: sub = "Windows"; break;
	case 0x26: sub = "Program Files"; break;
	default: return 0;
	}
	if (root == NULL)
		root = getenv("HOME");
	snprintf(path, 260, "%s/%s", root ? root : "", sub);
	return 1;
}

/* Splits a command line as the device's C runtime does (cmdline.h), after the image as
 * argv[0]. The caller frees it with free_args. */
static char **split_args(const char *image, const char *cmdline)
{
	size_t len = cmdline ? strlen(cmdline) : 0;
	char **argv = calloc(len / 2 + 3, sizeof(char *));
	int argc = 0;
	argv[argc++] = strdup(image);
	while (cmdline && *(cmdline += strspn(cmdline, " \t"))) {
		argv[argc] = malloc(len + 1);
		cmdline = next_arg(cmdline, argv[argc++]);
	}
	argv[argc] = NULL;
	return argv;
}

static void free_args(char **argv)
{
	int i;
	for (i = 0; argv[i]; i++)
		free(argv[i]);
	free(argv);
}

typedef struct {
	intptr_t hProcess;
	intptr_t hThread;
	int ProcessId;
	int ThreadId;
} PROCESS_INFORMATION;

int CreateProcess(const char *image, const char *cmdline, void *pa, void *ta, int inherit,
	int flags, void *env, void *dir, unsigned char *si, PROCESS_INFORMATION *pi)
{
	pid_t pid;
	char **argv;
	int rc;
	if (image == NULL) {
		last_error = ENOENT;
		return 0;
	}
	argv = split_args(image, cmdline);
	rc = posix_spawnp(&pid, image, NULL, NULL, argv, environ);
	free_args(argv);
	if (rc != 0) {
		last_error = rc;
		return 0;
	}
	if (pi) {
		pi->hProcess = pid;
		pi->hThread = pid;
		pi->ProcessId = pid;
		pi->ThreadId = pid;
	}
	return 1;
}

unsigned int WaitForSingleObject(intptr_t handle, int ms)
{
	int status;
	struct timespec tick = { 0, 10000000 };
	if (handle <= 0)
		return WAIT_FAILED;
	if (ms < 0)
		return waitpid((pid_t)handle, &status, 0) == (pid_t)handle ? 0 : WAIT_FAILED;
	for (;;) {
		pid_t r = waitpid((pid_t)handle, &status, WNOHANG);
		if (r == (pid_t)handle)
			return 0;
		if (r < 0)
			return WAIT_FAILED;
		if (ms <= 0)
			return WAIT_TIMEOUT;
		nanosleep(&tick, NULL);
		ms -= 10;
	}
}

/* Handles are process ids here; there is nothing to release. */
int CloseHandle(intptr_t handle)
{
	return handle > 0;
}

typedef struct {
	unsigned int cbSize;
	unsigned int fMask;
	void *hwnd;
	void *lpVerb;
	uint16_t *lpFile;
	void *lpParameters;
	void *lpDirectory;
	int nShow;
	void *hInstApp;
	void *lpIDList;
	void *lpClass;
	void *hkeyClass;
	unsigned int dwHotKey;
	void *hIcon;
	void *hProcess;
} SHELLEXECUTEINFO;

/* UTF-16 to UTF-8, surrogate pairs included. */
static char *utf16_to_utf8(const uint16_t *s)
{
	size_t n = 0, i;
	char *out, *p;
	while (s[n])
		n++;
	p = out = malloc(n * 4 + 1);
	for (i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) {
			*p++ = (char)c;
		} else if (c < 0x800) {
			*p++ = (char)(0xC0 | (c >> 6));
			*p++ = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			*p++ = (char)(0xE0 | (c >> 12));
			*p++ = (char)(0x80 | ((c >> 6) & 0x3F));
			*p++ = (char)(0x80 | (c & 0x3F));
		} else {
			*p++ = (char)(0xF0 | (c >> 18));
			*p++ = (char)(0x80 | ((c >> 12) & 0x3F));
			*p++ = (char)(0x80 | ((c >> 6) & 0x3F));
			*p++ = (char)(0x80 | (c & 0x3F));
		}
	}
	*p = '\0';
	return out;
}

int ShellExecuteEx(SHELLEXECUTEINFO *info)
{
	const char *opener = getenv("COREDLL_SHELL");
	char *argv[3];
	pid_t pid;
	int rc;
	if (info == NULL || info->lpFile == NULL) {
		last_error = EINVAL;
		return 0;
	}
	if (opener == NULL || *opener == '\0')
		opener = "xdg-open";
	argv[0] = (char *)opener;
	argv[1] = utf16_to_utf8(info->lpFile);
	argv[2] = NULL;
	rc = posix_spawnp(&pid, opener, NULL, NULL, argv, environ);
	free(argv[1]);
	if (rc != 0) {
		last_error = rc;
		return 0;
	}
	info->hProcess = (void *)(intptr_t)pid;
	return 1;
}

void *LocalAlloc(int flags, int size)
{
	return (flags & 0x40) ? calloc(1, size) : malloc(size);
}

void *LocalFree(void *p)
{
	free(p);
	return NULL;
}

void *LoadLibrary(const char *name)
{
	return dlopen(name, RTLD_LAZY | RTLD_LOCAL);
}

int FreeLibrary(void *module)
{
	return module != NULL && dlclose(module) == 0;
}

/* The device's resource libraries are not here: no string, no menu. */
intptr_t LoadString(void *module, int id, char *buf, int max)
{
	return 0;
}

void *LoadMenuW(void *module, int name)
{
	return NULL;
}

int GetMenuItemInfoW(void *menu, int item, int byPosition, void *info)
{
	return 0;
}

int DestroyMenu(void *menu)
{
	return menu != NULL;
}

int GetSystemMetrics(int index)
{
	switch (index) {
	case 11: case 12: return 32;	/* SM_CXICON, SM_CYICON */
	case 49: case 50: return 16;	/* SM_CXSMICON, SM_CYSMICON */
	default: return 0;
	}
}

int SHGetFileInfo(const char *path, int attributes, unsigned char *info, int size, int flags)
{
	if (info == NULL || size < 4)
		return 0;
	memset(info, 0, size);
	info[0] = 1;	/* icon handle 1, a blank placeholder */
	return 1;
}

void *GetDC(void *hwnd)
{
	return (void *)1;
}

void *CreateCompatibleDC(void *hdc)
{
	return (void *)2;
}

void *SelectObject(void *hdc, void *obj)
{
	return (void *)3;
}

int DrawIconEx(void *hdc, int x, int y, void *icon, int cx, int cy, unsigned int step, int brush, int flags)
{
	return 1;
}

void *GetStockObject(int object)
{
	return (void *)(intptr_t)(0x100 + object);
}

unsigned int GetPaletteEntries(void *palette, unsigned int start, unsigned int count, int *entries)
{
	unsigned int i;
	for (i = 0; entries != NULL && i < count; i++)
		entries[i] = (int)(((start + i) & 0xFF) * 0x010101);
	return count;
}

typedef struct section {
	struct section *next;
	void *bits;
} section;

static section *sections = NULL;

typedef struct {
	unsigned int biSize;
	int biWidth;
	int biHeight;
	unsigned int biPlanesAndBitcount;
	unsigned int biCompression;
	unsigned int biSizeImage;
} BITMAPINFOHEADER;

void *CreateDIBSection(void *hdc, const BITMAPINFOHEADER *bi, unsigned int usage, void **bits, void *hsection, unsigned int offset)
{
	section *s;
	if (bi == NULL || bits == NULL)
		return NULL;
	s = malloc(sizeof(section));
	s->bits = calloc(1, bi->biSizeImage ? bi->biSizeImage : 1);
	s->next = sections;
	sections = s;
	*bits = s->bits;
	return s;
}

int DeleteObject(void *obj)
{
	section **p;
	for (p = &sections; *p; p = &(*p)->next) {
		if (*p == obj) {
			section *s = *p;
			*p = s->next;
			free(s->bits);
			free(s);
			break;
		}
	}
	return 1;
}

int DeleteDC(void *hdc)
{
	return 1;
}

int ReleaseDC(void *hwnd, void *hdc)
{
	return 1;
}

int DestroyIcon(void *icon)
{
	return 1;
}
