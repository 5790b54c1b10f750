/*
 * textodbc.c - a small text-file ODBC driver for unixODBC (CSV/TXT files).
 *
 * A stand-in for the text-file ODBC driver that the datapoint import dialog
 * uses, so that the import runs under Mono on Linux.  It does just enough:
 *
 *   connection string  ...;Dbq=<folder>        the folder is the "database"
 *   statement          select * from [<file>]  (']]' inside the brackets is ']')
 *
 * The file's first line holds the column names, every further line is a row.
 * Fields are split at commas; double quotes are honoured ("" inside quotes is
 * a literal quote).  Every column is text (SQL_VARCHAR); an empty field, or a
 * field missing from a short row, is NULL.  CR, LF and CRLF line ends are
 * accepted, trailing empty lines are ignored.  The file is read as UTF-8
 * (bytes that are not valid UTF-8 are taken as Latin-1).
 *
 * Only the calls that Mono's System.Data.Odbc makes through unixODBC for
 * OdbcConnection.Open, OdbcDataAdapter.Fill and OdbcConnection.Close are
 * implemented.  Calls that carry strings are the Unicode (W) ones, so that
 * unixODBC passes them through instead of converting them.
 */
#include <ctype.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sql.h>
#include <sqlext.h>
#include <sqlucode.h>

#define COLUMN_SIZE 255 /* size reported for every text column */

typedef struct {
    SQLSMALLINT type;   /* SQL_HANDLE_ENV, _DBC or _STMT */
    char state[6];      /* SQLSTATE of the one diagnostic record, "" if none */
    char message[600];
} Handle;

typedef struct {
    Handle h;
    char dir[4096];     /* Dbq */
} Dbc;

typedef struct {
    Handle h;
    Dbc *dbc;
    int ncols, nrows;
    char **names;       /* ncols column names */
    char ***rows;       /* nrows x ncols values, NULL for SQL NULL */
    int current;        /* index of the fetched row, -1 before the first */
    int gd_col;         /* column of the SQLGetData calls in progress, 0 if none */
    char *gd_buf;       /* its value, in the encoding of the requested C type */
    size_t gd_len, gd_off, gd_unit;  /* in bytes; unit 1 for char, 2 for wide */
} Stmt;

/* Starts a call on a handle: clears its diagnostic record. */
static void *begin(void *handle)
{
    ((Handle *)handle)->state[0] = 0;
    return handle;
}

static SQLRETURN diag(void *handle, SQLRETURN rc, const char *state, const char *fmt, ...)
{
    Handle *h = handle;
    va_list ap;
    snprintf(h->state, sizeof h->state, "%s", state);
    va_start(ap, fmt);
    vsnprintf(h->message, sizeof h->message, fmt, ap);
    va_end(ap);
    return rc;
}

#define fail(handle, ...) diag(handle, SQL_ERROR, __VA_ARGS__)

/* ---- UTF-8 <-> UTF-16 ---------------------------------------------------- */

static SQLWCHAR *to_wide(const char *s, size_t *units)
{
    const unsigned char *p = (const unsigned char *)s;
    SQLWCHAR *w = malloc((strlen(s) + 1) * sizeof *w), *q = w;
    while (*p) {
        unsigned long c = *p;
        int more = c >= 0xF0 && c < 0xF5 ? 3 : c >= 0xE0 && c < 0xF0 ? 2 : c >= 0xC2 && c < 0xE0 ? 1 : 0;
        int good = more > 0;
        for (int i = 1; i <= more && good; i++) good = (p[i] & 0xC0) == 0x80;
        if (good) {
            c &= 0x3F >> more;
            for (int i = 1; i <= more; i++) c = (c << 6) | (p[i] & 0x3F);
            p += more + 1;
        } else {
            p++;                                    /* Latin-1 */
        }
        if (c >= 0x10000) {                         /* surrogate pair */
            c -= 0x10000;
            *q++ = (SQLWCHAR)(0xD800 | (c >> 10));
            c = 0xDC00 | (c & 0x3FF);
        }
        *q++ = (SQLWCHAR)c;
    }
    *q = 0;
    if (units) *units = q - w;
    return w;
}

/* len in characters, or SQL_NTS */
static char *from_wide(const SQLWCHAR *w, SQLINTEGER len)
{
    size_t n = 0;
    if (len == SQL_NTS) while (w[n]) n++; else n = (size_t)len;
    char *s = malloc(3 * n + 1), *q = s;
    for (size_t i = 0; i < n; i++) {
        unsigned long c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) {
            *q++ = (char)c;
        } else if (c < 0x800) {
            *q++ = (char)(0xC0 | c >> 6);
            *q++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *q++ = (char)(0xE0 | c >> 12);
            *q++ = (char)(0x80 | (c >> 6 & 0x3F));
            *q++ = (char)(0x80 | (c & 0x3F));
        } else {
            *q++ = (char)(0xF0 | c >> 18);
            *q++ = (char)(0x80 | (c >> 12 & 0x3F));
            *q++ = (char)(0x80 | (c >> 6 & 0x3F));
            *q++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *q = 0;
    return s;
}

/* Copies UTF-8 s as UTF-16 into buf of max characters (terminator included)
 * and sets *len to the full length in characters; truncation is SQL_SUCCESS_WITH_INFO. */
static SQLRETURN copy_wide(const char *s, SQLWCHAR *buf, SQLLEN max, SQLLEN *len)
{
    size_t n;
    SQLWCHAR *w = to_wide(s, &n);
    SQLRETURN rc = SQL_SUCCESS;
    if (buf && max > 0) {
        size_t k = n < (size_t)max ? n : (size_t)max - 1;
        memcpy(buf, w, k * sizeof *w);
        buf[k] = 0;
        if (k < n) rc = SQL_SUCCESS_WITH_INFO;
    }
    if (len) *len = (SQLLEN)n;
    free(w);
    return rc;
}

/* ---- CSV reading -------------------------------------------------------- */

typedef struct { char **v; int n, cap; } List;

static void push(List *l, char *s)
{
    if (l->n == l->cap) {
        l->cap = l->cap ? 2 * l->cap : 8;
        l->v = realloc(l->v, l->cap * sizeof *l->v);
    }
    l->v[l->n++] = s;
}

/* Parses the record at *p: returns its fields (empty ones NULL) and their
 * number in *nfields (0 for an empty line); moves *p past the line end. */
static char **parse_record(const char **p, const char *end, int *nfields)
{
    List fields = {0};
    char *buf = malloc(end - *p + 1);
    const char *s = *p;

    if (s < end && *s != '\r' && *s != '\n') {
        for (;;) {
            size_t n = 0;
            int quoted = 0;
            for (; s < end; s++) {
                if (quoted && *s == '"' && s + 1 < end && s[1] == '"') buf[n++] = *++s;
                else if (*s == '"') quoted = !quoted;
                else if (!quoted && (*s == ',' || *s == '\r' || *s == '\n')) break;
                else buf[n++] = *s;
            }
            buf[n] = 0;
            push(&fields, n ? strdup(buf) : NULL);
            if (s < end && *s == ',') s++;
            else break;
        }
    }
    if (s < end && *s == '\r') s++;
    if (s < end && *s == '\n') s++;
    *p = s;
    free(buf);
    *nfields = fields.n;
    return fields.v;
}

static void free_result(Stmt *st)
{
    for (int r = 0; r < st->nrows; r++) {
        for (int c = 0; c < st->ncols; c++) free(st->rows[r][c]);
        free(st->rows[r]);
    }
    for (int c = 0; c < st->ncols; c++) free(st->names[c]);
    free(st->rows);
    free(st->names);
    free(st->gd_buf);
    st->rows = NULL;
    st->names = NULL;
    st->gd_buf = NULL;
    st->ncols = st->nrows = st->gd_col = 0;
    st->current = -1;
}

static SQLRETURN load_file(Stmt *st, const char *file)
{
    char path[8192];
    snprintf(path, sizeof path, "%s/%s", st->dbc->dir, file);
    FILE *f = fopen(path, "rb");
    if (!f) return fail(st, "42S02", "[textodbc] Cannot open the file '%s'.", path);
    size_t len = 0, cap = 4096, got;
    char *data = malloc(cap);
    while ((got = fread(data + len, 1, cap - len, f)) > 0)
        if ((len += got) == cap) data = realloc(data, cap *= 2);
    fclose(f);

    const char *p = data, *end = data + len;
    if (len >= 3 && memcmp(p, "\xEF\xBB\xBF", 3) == 0) p += 3;   /* UTF-8 BOM */

    int n;
    st->names = parse_record(&p, end, &n);
    st->ncols = n;
    for (int c = 0; c < n; c++)
        if (!st->names[c]) {                         /* unnamed column: F1, F2, ... */
            st->names[c] = malloc(16);
            snprintf(st->names[c], 16, "F%d", c + 1);
        }

    List rows = {0};
    int used = 0;                                    /* rows up to the last non-empty line */
    while (p < end) {
        char **fields = parse_record(&p, end, &n);
        char **row = calloc(st->ncols + 1, sizeof *row);
        for (int c = 0; c < n; c++) {
            if (c < st->ncols) row[c] = fields[c];
            else free(fields[c]);
        }
        free(fields);
        push(&rows, (char *)row);
        if (n > 0) used = rows.n;
    }
    for (int r = used; r < rows.n; r++) free(rows.v[r]);
    st->rows = (char ***)rows.v;
    st->nrows = used;
    free(data);
    return SQL_SUCCESS;
}

/* ---- statement parsing -------------------------------------------------- */

static const char *word(const char *s, const char *w)
{
    while (isspace((unsigned char)*s)) s++;
    size_t n = strlen(w);
    return strncasecmp(s, w, n) == 0 ? s + n : NULL;
}

/* Recognises "select * from [name]" and copies the name to out. */
static int parse_select(const char *sql, char *out, size_t outsize)
{
    const char *s = word(sql, "select");
    if (!s || !isspace((unsigned char)*s)) return 0;
    if (!(s = word(s, "*")) || !(s = word(s, "from")) || !(s = word(s, "["))) return 0;
    size_t n = 0;
    for (; *s != ']' || s[1] == ']'; s++) {
        if (!*s || n + 1 >= outsize) return 0;
        if (*s == ']') s++;                          /* "]]" is "]" */
        out[n++] = *s;
    }
    out[n] = 0;
    for (s++; isspace((unsigned char)*s) || *s == ';'; s++) {}
    return *s == 0 && n > 0;
}

/* ---- ODBC entry points: handles ----------------------------------------- */

SQLRETURN SQL_API SQLAllocHandle(SQLSMALLINT type, SQLHANDLE input, SQLHANDLE *output)
{
    Handle *h;
    if (type == SQL_HANDLE_ENV) {
        h = calloc(1, sizeof(Handle));
    } else if (type == SQL_HANDLE_DBC) {
        h = calloc(1, sizeof(Dbc));
    } else if (type == SQL_HANDLE_STMT) {
        Stmt *st = calloc(1, sizeof(Stmt));
        st->dbc = input;
        st->current = -1;
        h = &st->h;
    } else {
        return fail(input, "HY092", "[textodbc] Handle type %d is not supported.", type);
    }
    h->type = type;
    *output = h;
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLFreeHandle(SQLSMALLINT type, SQLHANDLE handle)
{
    if (type == SQL_HANDLE_STMT) free_result(handle);
    free(handle);
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetEnvAttr(SQLHENV env, SQLINTEGER attr, SQLPOINTER value, SQLINTEGER len)
{
    begin(env);     /* SQL_ATTR_ODBC_VERSION: this driver behaves the same for 2 and 3 */
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetDiagRecW(SQLSMALLINT type, SQLHANDLE handle, SQLSMALLINT rec,
                                 SQLWCHAR *state, SQLINTEGER *native,
                                 SQLWCHAR *msg, SQLSMALLINT msgmax, SQLSMALLINT *msglen)
{
    Handle *h = handle;
    SQLLEN n;
    if (rec != 1 || !h->state[0]) return SQL_NO_DATA;
    if (state) copy_wide(h->state, state, 6, NULL);
    if (native) *native = 0;
    SQLRETURN rc = copy_wide(h->message, msg, msgmax, &n);
    if (msglen) *msglen = (SQLSMALLINT)n;
    return rc;
}

/* unixODBC fetches a driver's diagnostics only if it has SQLGetDiagField as well. */
SQLRETURN SQL_API SQLGetDiagFieldW(SQLSMALLINT type, SQLHANDLE handle, SQLSMALLINT rec,
                                   SQLSMALLINT field, SQLPOINTER info, SQLSMALLINT max,
                                   SQLSMALLINT *len)
{
    Handle *h = handle;
    SQLLEN n = 0;
    SQLRETURN rc = SQL_SUCCESS;
    if (field == SQL_DIAG_NUMBER) {
        *(SQLINTEGER *)info = h->state[0] ? 1 : 0;
        return SQL_SUCCESS;
    }
    if (rec != 1 || !h->state[0]) return SQL_NO_DATA;
    if (field == SQL_DIAG_NATIVE) *(SQLINTEGER *)info = 0;
    else if (field == SQL_DIAG_SQLSTATE) rc = copy_wide(h->state, info, max / sizeof(SQLWCHAR), &n);
    else if (field == SQL_DIAG_MESSAGE_TEXT) rc = copy_wide(h->message, info, max / sizeof(SQLWCHAR), &n);
    else return SQL_ERROR;                           /* not kept by this driver */
    if (len) *len = (SQLSMALLINT)(n * sizeof(SQLWCHAR));
    return rc;
}

/* ---- connection --------------------------------------------------------- */

SQLRETURN SQL_API SQLDriverConnectW(SQLHDBC hdbc, SQLHWND hwnd,
                                    SQLWCHAR *in, SQLSMALLINT inlen,
                                    SQLWCHAR *out, SQLSMALLINT outmax, SQLSMALLINT *outlen,
                                    SQLUSMALLINT completion)
{
    Dbc *dbc = begin(hdbc);
    char *cs = from_wide(in, inlen);

    /* key=value pairs separated by ';', a value possibly in {braces} */
    strcpy(dbc->dir, ".");
    for (char *p = cs, *eq; (eq = strchr(p, '=')) != NULL;) {
        char *key = p, *val = eq + 1, *next;
        *eq = 0;
        if (*val == '{' && (next = strchr(val, '}')) != NULL) {
            val++;
            *next++ = 0;
            next += strcspn(next, ";");
        } else {
            next = val + strcspn(val, ";");
        }
        if (*next) *next++ = 0;
        while (isspace((unsigned char)*key)) key++;
        if (strcasecmp(key, "Dbq") == 0) snprintf(dbc->dir, sizeof dbc->dir, "%s", val);
        p = next;
    }
    free(cs);

    struct stat sb;
    if (stat(dbc->dir, &sb) != 0 || !S_ISDIR(sb.st_mode))
        return fail(dbc, "08001", "[textodbc] The folder '%s' does not exist.", dbc->dir);

    /* the completed connection string is the one given */
    SQLLEN n = inlen == SQL_NTS ? 0 : inlen;
    if (inlen == SQL_NTS) while (in[n]) n++;
    if (out && outmax > 0) {
        SQLLEN k = n < outmax ? n : outmax - 1;
        memcpy(out, in, k * sizeof *out);
        out[k] = 0;
    }
    if (outlen) *outlen = (SQLSMALLINT)n;
    return out && n >= outmax ? diag(dbc, SQL_SUCCESS_WITH_INFO, "01004", "[textodbc] String data, right truncated.")
                              : SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetInfoW(SQLHDBC hdbc, SQLUSMALLINT info, SQLPOINTER buf,
                              SQLSMALLINT max, SQLSMALLINT *len)
{
    SQLLEN n;
    begin(hdbc);
    if (info != SQL_DRIVER_ODBC_VER)
        return fail(hdbc, "HY096", "[textodbc] Information type %d is not supported.", info);
    SQLRETURN rc = copy_wide("03.00", buf, max / sizeof(SQLWCHAR), &n);
    if (len) *len = (SQLSMALLINT)(n * sizeof(SQLWCHAR));
    return rc;
}

SQLRETURN SQL_API SQLDisconnect(SQLHDBC hdbc)
{
    begin(hdbc);
    return SQL_SUCCESS;
}

/* ---- statement ---------------------------------------------------------- */

SQLRETURN SQL_API SQLSetStmtAttrW(SQLHSTMT hstmt, SQLINTEGER attr, SQLPOINTER value, SQLINTEGER len)
{
    begin(hstmt);
    if (attr == SQL_ATTR_QUERY_TIMEOUT) return SQL_SUCCESS;  /* ignored: the file is read at once */
    return fail(hstmt, "HY092", "[textodbc] Statement attribute %d is not supported.", (int)attr);
}

SQLRETURN SQL_API SQLExecDirectW(SQLHSTMT hstmt, SQLWCHAR *sql, SQLINTEGER len)
{
    Stmt *st = begin(hstmt);
    char *text = from_wide(sql, len), file[4096];
    int good = parse_select(text, file, sizeof file);
    free(text);
    free_result(st);
    if (!good)
        return fail(st, "42000", "[textodbc] Only 'select * from [file]' is supported.");
    return load_file(st, file);
}

SQLRETURN SQL_API SQLRowCount(SQLHSTMT hstmt, SQLLEN *count)
{
    begin(hstmt);
    *count = -1;                                     /* not known for a select */
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLNumResultCols(SQLHSTMT hstmt, SQLSMALLINT *count)
{
    Stmt *st = begin(hstmt);
    *count = (SQLSMALLINT)st->ncols;
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLColAttributeW(SQLHSTMT hstmt, SQLUSMALLINT col, SQLUSMALLINT field,
                                   SQLPOINTER buf, SQLSMALLINT max, SQLSMALLINT *len,
                                   SQLLEN *num)
{
    Stmt *st = begin(hstmt);
    const char *text = NULL;
    SQLLEN value = 0, n;
    if (col < 1 || col > st->ncols)
        return fail(st, "07009", "[textodbc] There is no column %d.", col);
    switch (field) {
    case SQL_DESC_NAME: case SQL_DESC_LABEL: case SQL_DESC_BASE_COLUMN_NAME: case SQL_COLUMN_NAME:
        text = st->names[col - 1]; break;
    case SQL_DESC_TYPE_NAME: case SQL_DESC_LOCAL_TYPE_NAME:
        text = "VARCHAR"; break;
    case SQL_DESC_BASE_TABLE_NAME: case SQL_DESC_TABLE_NAME: case SQL_DESC_SCHEMA_NAME:
    case SQL_DESC_CATALOG_NAME: case SQL_DESC_LITERAL_PREFIX: case SQL_DESC_LITERAL_SUFFIX:
        text = ""; break;
    case SQL_DESC_TYPE: case SQL_DESC_CONCISE_TYPE:
        value = SQL_VARCHAR; break;
    case SQL_DESC_LENGTH: case SQL_DESC_OCTET_LENGTH: case SQL_DESC_DISPLAY_SIZE:
    case SQL_COLUMN_LENGTH: case SQL_COLUMN_PRECISION:
        value = COLUMN_SIZE; break;
    case SQL_DESC_NULLABLE: case SQL_COLUMN_NULLABLE:
        value = SQL_NULLABLE; break;
    case SQL_DESC_CASE_SENSITIVE: case SQL_DESC_UNSIGNED:
        value = SQL_TRUE; break;
    case SQL_DESC_SEARCHABLE:
        value = SQL_PRED_SEARCHABLE; break;
    default:                     /* scale, auto increment, updatable, ...: 0 */
        break;
    }
    if (!text) {
        if (num) *num = value;
        return SQL_SUCCESS;
    }
    SQLRETURN rc = copy_wide(text, buf, max / sizeof(SQLWCHAR), &n);
    if (len) *len = (SQLSMALLINT)(n * sizeof(SQLWCHAR));
    return rc;
}

SQLRETURN SQL_API SQLFetch(SQLHSTMT hstmt)
{
    Stmt *st = begin(hstmt);
    st->gd_col = 0;
    if (st->current + 1 >= st->nrows) {
        st->current = st->nrows;
        return SQL_NO_DATA;
    }
    st->current++;
    return SQL_SUCCESS;
}

/* Returns a value as SQL_C_WCHAR or SQL_C_CHAR, in pieces if buf is too small. */
SQLRETURN SQL_API SQLGetData(SQLHSTMT hstmt, SQLUSMALLINT col, SQLSMALLINT ctype,
                             SQLPOINTER buf, SQLLEN max, SQLLEN *ind)
{
    Stmt *st = begin(hstmt);
    if (st->current < 0 || st->current >= st->nrows)
        return fail(st, "24000", "[textodbc] No row has been fetched.");
    if (col < 1 || col > st->ncols)
        return fail(st, "07009", "[textodbc] There is no column %d.", col);
    if (ctype != SQL_C_WCHAR && ctype != SQL_C_CHAR && ctype != SQL_C_DEFAULT)
        return fail(st, "HYC00", "[textodbc] Only character data is supported.");

    if (st->gd_col != col) {                         /* first call for this column */
        const char *value = st->rows[st->current][col - 1];
        st->gd_col = col;
        st->gd_off = 0;
        free(st->gd_buf);
        st->gd_buf = NULL;
        if (!value) {
            if (ind) *ind = SQL_NULL_DATA;
            return SQL_SUCCESS;
        }
        if (ctype == SQL_C_WCHAR) {
            st->gd_buf = (char *)to_wide(value, &st->gd_len);
            st->gd_unit = sizeof(SQLWCHAR);
        } else {
            st->gd_buf = strdup(value);
            st->gd_len = strlen(value);
            st->gd_unit = 1;
        }
        st->gd_len *= st->gd_unit;
    } else if (!st->gd_buf || st->gd_off >= st->gd_len) {
        return SQL_NO_DATA;                          /* all of it was returned */
    }

    size_t unit = st->gd_unit, left = st->gd_len - st->gd_off;
    size_t room = max >= (SQLLEN)unit ? (max / unit - 1) * unit : 0;
    size_t n = left < room ? left : room;
    if (ind) *ind = (SQLLEN)left;
    if (buf && max >= (SQLLEN)unit) {
        memcpy(buf, st->gd_buf + st->gd_off, n);
        memset((char *)buf + n, 0, unit);
    }
    st->gd_off += n;
    if (n < left)
        return diag(st, SQL_SUCCESS_WITH_INFO, "01004", "[textodbc] String data, right truncated.");
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLMoreResults(SQLHSTMT hstmt)
{
    begin(hstmt);
    return SQL_NO_DATA;
}

SQLRETURN SQL_API SQLFreeStmt(SQLHSTMT hstmt, SQLUSMALLINT option)
{
    if (option == SQL_DROP) return SQLFreeHandle(SQL_HANDLE_STMT, hstmt);
    begin(hstmt);
    if (option == SQL_CLOSE) free_result(hstmt);
    return SQL_SUCCESS;                              /* SQL_UNBIND, SQL_RESET_PARAMS: nothing bound */
}
