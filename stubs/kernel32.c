/* Stand-in for Windows' kernel32.dll on this machine: GetPrivateProfileString and
   GetPrivateProfileInt read real INI files (a '\' in the path is taken as '/' and a drive letter as the root; section and key
   names match without regard to case, as on Windows); GetDiskFreeSpaceEx reads the file system's
   free space. CreateEvent hands out a new event handle; Beep (the panel's buzzer) keeps still for its
   duration and SetLocalTime (the device clock) answers success: neither changes this machine. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <unistd.h>
#include <sys/statvfs.h>

static void unix_path(const char *path, char *out, size_t size)
{
    char *p;
    if (path[0] && path[1] == ':') path += 2; /* a drive letter stands for the file system's root */
    snprintf(out, size, "%s", path);
    for (p = out; *p; p++) if (*p == '\\') *p = '/';
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Copies the value of key in section into out (size bytes); 0 when it is not there. */
static int ini_find(const char *section, const char *key, const char *path, char *out, int size)
{
    char file[4096], line[4096], *p, *eq;
    int in = 0, found = 0;
    FILE *f;
    if (!path || !section || !key) return 0;
    unix_path(path, file, sizeof file);
    if (!(f = fopen(file, "r"))) return 0;
    while (!found && fgets(line, sizeof line, f)) {
        p = trim(line);
        if (*p == '[') {
            char *end = strchr(p, ']');
            if (end) *end = 0;
            in = strcasecmp(trim(p + 1), section) == 0;
        } else if (in && *p != ';' && (eq = strchr(p, '='))) {
            *eq = 0;
            if (strcasecmp(trim(p), key) == 0) {
                snprintf(out, size, "%s", trim(eq + 1));
                found = 1;
            }
        }
    }
    fclose(f);
    return found;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret,
                            int size, const char *path)
{
    if (!ret || size <= 0) return 0;
    if (!ini_find(section, key, path, ret, size)) snprintf(ret, size, "%s", def ? def : "");
    return (int)strlen(ret);
}

int GetPrivateProfileInt(const char *section, const char *key, int def, const char *path)
{
    char value[64];
    if (!ini_find(section, key, path, value, sizeof value)) return def;
    return (int)strtol(value, NULL, 10);
}

int GetDiskFreeSpaceEx(const char *path, unsigned long long *freeForUser, unsigned long long *total,
                       unsigned long long *totalFree)
{
    char file[4096];
    struct statvfs s;
    unix_path(path, file, sizeof file);
    if (statvfs(file, &s) != 0) return 0;
    if (freeForUser) *freeForUser = (unsigned long long)s.f_bavail * s.f_frsize;
    if (total) *total = (unsigned long long)s.f_blocks * s.f_frsize;
    if (totalFree) *totalFree = (unsigned long long)s.f_bfree * s.f_frsize;
    return 1;
}

void *CreateEvent(void *attributes, int manualReset, int initialState, const char *name)
{
    (void)attributes; (void)manualReset; (void)name;
    int *event = malloc(sizeof(int));
    if (event) *event = initialState;
    return event;
}

int Beep(unsigned int frequency, unsigned int duration)
{
    (void)frequency;
    usleep(duration * 1000);
    return 1;
}

int SetLocalTime(const void *systemTime)
{
    (void)systemTime;
    return 1;
}
