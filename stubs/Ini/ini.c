/*
 * Stand-in for the two kernel32 private-profile functions the program's INI class calls,
 * GetPrivateProfileString and WritePrivateProfileString, under Mono on Linux: a small working INI
 * reader and writer. The program's config (001_ePhotoMaker/App.config, ePhotoMaker.exe.config)
 * maps them here, and the build compiles this file with gcc into libini.so beside the program.
 * A backslash in a path stands for '/'. Sections and keys match without regard to case; a NULL
 * value removes the key, a NULL key the whole section, as Windows does.
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s))
        s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* For a "[name]" line, whether it names section; -1 for any other line. */
static int section_line(char *s, const char *section)
{
    char *e;
    if (*s != '[' || !(e = strchr(s, ']')))
        return -1;
    *e = 0;
    return strcasecmp(trim(s + 1), section) == 0;
}

/* For a "key=value" line naming key, the value; else NULL. */
static char *key_value(char *s, const char *key)
{
    char *eq = strchr(s, '=');
    if (!eq)
        return NULL;
    *eq = 0;
    return strcasecmp(trim(s), key) == 0 ? trim(eq + 1) : NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *out, int size, const char *path)
{
    char line[4096], found[4096], *p = unix_path(path), *v;
    const char *val = def ? def : "";
    int in = 0, s;
    FILE *f = fopen(p, "r");
    free(p);
    if (f)
    {
        while (fgets(line, sizeof line, f))
        {
            char *t = trim(line);
            if ((s = section_line(t, section)) >= 0)
                in = s;
            else if (in && (v = key_value(t, key)))
            {
                val = strcpy(found, v);
                break;
            }
        }
        fclose(f);
    }
    if (size <= 0)
        return 0;
    strncpy(out, val, size - 1);
    out[size - 1] = 0;
    return (int)strlen(out);
}

int WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char line[4096], copy[4096], *p = unix_path(path), *buf = NULL;
    size_t len = 0;
    int in = 0, seen = 0, done = 0, s;
    FILE *f = fopen(p, "r"), *o = open_memstream(&buf, &len);
    if (f)
    {
        while (fgets(line, sizeof line, f))
        {
            char *t = trim(strcpy(copy, line));
            if ((s = section_line(t, section)) >= 0)
            {
                if (in && key && val && !done)
                {
                    fprintf(o, "%s=%s\n", key, val);
                    done = 1;
                }
                in = s;
                seen |= s;
                if (in && !key)
                    continue;
            }
            else if (in && (!key || key_value(t, key)))
            {
                if (key && val && !done)
                    fprintf(o, "%s=%s\n", key, val);
                done = 1;
                continue;
            }
            fputs(line, o);
        }
        fclose(f);
    }
    fflush(o);
    if (key && val && !done)
    {
        if (len > 0 && buf[len - 1] != '\n')
            fputc('\n', o);
        if (!seen)
            fprintf(o, "[%s]\n", section);
        fprintf(o, "%s=%s\n", key, val);
    }
    fclose(o);
    f = fopen(p, "w");
    free(p);
    if (f)
    {
        fwrite(buf, 1, len, f);
        fclose(f);
    }
    free(buf);
    return f != NULL;
}
