/* Stand-in for Windows' kernel32.dll on this machine: GetPrivateProfileString and
   GetPrivateProfileInt read real INI files (a '\' in the path is taken as '/'; section and key
   names match without regard to case, as on Windows). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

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
    snprintf(file, sizeof file, "%s", path);
    for (p = file; *p; p++) if (*p == '\\') *p = '/';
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
