/* Stand-in for Windows' kernel32 private-profile functions (GetPrivateProfileString and
   WritePrivateProfileString), so the driver runs under Mono on Linux. They read and write
   "key=value" lines under "[section]" headers of an INI text file; section and key names
   match case-insensitively, the first matching section and key win. */

#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Whole file as a NUL-terminated string; "" when it cannot be opened, NULL when out of memory. */
static char *load(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n = 0;
    char *b;
    if (f && fseek(f, 0, SEEK_END) == 0 && (n = ftell(f)) > 0)
        rewind(f);
    else
        n = 0;
    b = malloc((size_t)n + 1);
    if (b)
        b[f ? fread(b, 1, (size_t)n, f) : 0] = '\0';
    if (f)
        fclose(f);
    return b;
}

/* Case-insensitive compare of the span s[0..n) with name. */
static int same(const char *s, size_t n, const char *name)
{
    size_t i;
    if (strlen(name) != n)
        return 0;
    for (i = 0; i < n; i++)
        if (tolower((unsigned char)s[i]) != tolower((unsigned char)name[i]))
            return 0;
    return 1;
}

typedef struct {
    int sec, key;   /* section found, key found */
    size_t ins;     /* where a new key goes: after the section's last non-blank line */
    size_t vs, ve;  /* value of the key found, whitespace trimmed */
} hit;

static void scan(const char *b, const char *sec, const char *key, hit *h)
{
    size_t n = strlen(b), i = 0;
    memset(h, 0, sizeof *h);
    while (i < n) {
        size_t s = i, e, next;
        const char *c;
        while (i < n && b[i] != '\n')
            i++;
        e = i;
        next = i = (i < n) ? i + 1 : i;
        while (s < e && isspace((unsigned char)b[s]))
            s++;
        while (e > s && isspace((unsigned char)b[e - 1]))
            e--;
        if (s == e)
            continue;
        if (b[s] == '[') {
            size_t ns = s + 1, ne;
            if (h->sec)
                return;             /* end of the matching section */
            if (!(c = memchr(b + s, ']', e - s)))
                continue;
            ne = (size_t)(c - b);
            while (ns < ne && isspace((unsigned char)b[ns]))
                ns++;
            while (ne > ns && isspace((unsigned char)b[ne - 1]))
                ne--;
            if (same(b + ns, ne - ns, sec)) {
                h->sec = 1;
                h->ins = next;
            }
            continue;
        }
        if (!h->sec)
            continue;
        h->ins = next;
        if (b[s] == ';' || !(c = memchr(b + s, '=', e - s)))
            continue;
        h->vs = (size_t)(c - b);
        while (h->vs > s && isspace((unsigned char)b[h->vs - 1]))
            h->vs--;
        if (!same(b + s, h->vs - s, key))
            continue;
        h->vs = (size_t)(c - b) + 1;
        while (h->vs < e && isspace((unsigned char)b[h->vs]))
            h->vs++;
        h->ve = e;
        h->key = 1;
        return;
    }
}

int GetPrivateProfileString(const char *sec, const char *key, const char *def,
                            char *out, int size, const char *path)
{
    char *b = NULL;
    const char *src = def ? def : "";
    size_t len = strlen(src);
    hit h;
    if (!out || size <= 0)
        return 0;
    if (sec && key && path && (b = load(path))) {
        scan(b, sec, key, &h);
        if (h.key) {
            src = b + h.vs;
            len = h.ve - h.vs;
        }
    }
    if (len > (size_t)size - 1)
        len = (size_t)size - 1;
    memcpy(out, src, len);
    out[len] = '\0';
    free(b);
    return (int)len;
}

/* Returns long to match the caller's C# declaration (64-bit on Linux). */
long WritePrivateProfileString(const char *sec, const char *key, const char *val,
                               const char *path)
{
    char *b;
    const char *eol;
    size_t n, a, c;
    hit h;
    FILE *f;
    int err;
    if (!sec || !key || !path || !(b = load(path)))
        return 0;
    if (!val)
        val = "";
    scan(b, sec, key, &h);
    n = strlen(b);
    eol = strstr(b, "\r\n") ? "\r\n" : "\n";
    a = h.key ? h.vs : h.sec ? h.ins : n;       /* b[a..c) is replaced */
    c = h.key ? h.ve : a;
    if (!(f = fopen(path, "wb"))) {
        free(b);
        return 0;
    }
    fwrite(b, 1, a, f);
    if (h.key) {
        fputs(val, f);
    } else {
        if (a > 0 && b[a - 1] != '\n')
            fputs(eol, f);
        if (!h.sec)
            fprintf(f, "[%s]%s", sec, eol);
        fprintf(f, "%s=%s%s", key, val, eol);
    }
    fwrite(b + c, 1, n - c, f);
    err = ferror(f);
    free(b);
    return (fclose(f) == 0 && !err) ? 1 : 0;
}
