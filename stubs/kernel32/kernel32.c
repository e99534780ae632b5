/* Stand-in for the two kernel32 profile functions that Frame.Basic's BOptIniFile calls
 * (kernel32 is the Windows system library). Frame.Basic's build compiles it to libkernel32.so beside
 * Frame.Basic.dll, where Mono looks for [DllImport("kernel32")]. Reads and writes INI files for real:
 * "[section]" lines and "key=value" lines; section and key names compare without case. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Reads the whole file into one buffer; an absent file reads as empty. */
static char *read_all(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n = 0;
    char *s;
    if (f) { fseek(f, 0, SEEK_END); n = ftell(f); fseek(f, 0, SEEK_SET); }
    s = malloc(n + 1);
    if (f) { n = (long)fread(s, 1, n, f); fclose(f); }
    s[n] = 0;
    return s;
}

/* If line (without its end) is "[name]", copies name into out and returns 1. */
static int section_of(const char *line, size_t len, char *out, size_t cap)
{
    const char *end;
    while (len && (*line == ' ' || *line == '\t')) { line++; len--; }
    if (!len || *line != '[') return 0;
    end = memchr(line, ']', len);
    if (!end || (size_t)(end - line - 1) >= cap) return 0;
    memcpy(out, line + 1, end - line - 1);
    out[end - line - 1] = 0;
    return 1;
}

/* If line is "key=value" with this key, returns where the value starts, else NULL. */
static const char *value_of(const char *line, size_t len, const char *key)
{
    const char *eq = memchr(line, '=', len), *k = line, *ke;
    if (!eq) return NULL;
    while (k < eq && (*k == ' ' || *k == '\t')) k++;
    ke = eq;
    while (ke > k && (ke[-1] == ' ' || ke[-1] == '\t')) ke--;
    if ((size_t)(ke - k) != strlen(key) || strncasecmp(k, key, ke - k)) return NULL;
    eq++;
    while (*eq == ' ' || *eq == '\t') eq++;
    return eq;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *text = read_all(path), *p = text, name[256];
    const char *v;
    int in = 0, done = 0;
    FILE *f = fopen(path, "wb");
    if (!f) { free(text); return 0; }
    while (*p) {
        size_t len = strcspn(p, "\r\n"), all = len + strspn(p + len, "\r\n");
        if (section_of(p, len, name, sizeof name)) {
            if (in && !done) { fprintf(f, "%s=%s\n", key, val); done = 1; }
            in = !strcasecmp(name, section);
        } else if (in && !done && (v = value_of(p, len, key)) != NULL) {
            fwrite(p, 1, v - p, f);
            fprintf(f, "%s\n", val);
            done = 1;
            p += all;
            continue;
        }
        fwrite(p, 1, len, f);
        fputc('\n', f);
        p += all;
    }
    if (!done) {
        if (!in) fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, val);
    }
    fclose(f);
    free(text);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    char *text = read_all(path), *p = text, name[256];
    const char *found = NULL;
    size_t n = 0;
    int in = 0;
    while (*p && !found) {
        size_t len = strcspn(p, "\r\n");
        if (section_of(p, len, name, sizeof name)) in = !strcasecmp(name, section);
        else if (in && (found = value_of(p, len, key)) != NULL) n = p + len - found;
        p += len + strspn(p + len, "\r\n");
    }
    if (!found) { found = def ? def : ""; n = strlen(found); }
    while (n && (found[n - 1] == ' ' || found[n - 1] == '\t')) n--;
    if (size <= 0) { free(text); return 0; }
    if (n > (size_t)size - 1) n = size - 1;
    memcpy(ret, found, n);
    ret[n] = 0;
    free(text);
    return (int)n;
}
