/*
 * ccTodoLib - the project's own task store, called by ccToDoProxy.ccToDoBL (DllImport "ccTodoLib.dll",
 * found under Mono as libccTodoLib.so beside ccToDoProxy.dll).
 *
 * The database file is the user's change log: UTF-8 text, one context per line,
 *     <id> <op>[\t<field>]...
 * where <id> is 32 lowercase hex characters (random) and every field is escaped (\\ \n \r \t).
 * Every log opens with the root context "00000000000000000000000000000000 root". The tasks are what
 * replaying the log gives; a task's id is the id of the context that added it, read as four 32-bit
 * words. Changes:
 *     add   what date notes who tags refer        (date YYYY-MM-DD, refer a context id)
 *     what|who|notes|tags|when|refer|done  task value
 *     delete  task
 * The user's extra email addresses are local and kept beside the log in "<dbname>.emails".
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

#define ROOT_ID "00000000000000000000000000000000"

typedef struct {
    char id[33];
    char *what, *who, *notes, *tags;
    int year, month, day, done, deleted;
    char refer[33];
} Task;

typedef struct {
    char *buf;          /* the file's text, lines cut in place */
    char **lines;       /* contexts in log order */
    int nlines;
    Task *tasks;        /* in the order they were added */
    int ntasks;
} Db;

typedef struct { int n; unsigned int (*ids)[4]; } Results;
typedef struct { int len; char *data; } VarString;

/* ---------- text helpers ---------- */

static char *slurp(const char *path)
{
    FILE *f = fopen(path, "rb");
    char *buf;
    long len;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(len + 1);
    len = (long)fread(buf, 1, len, f);
    buf[len] = 0;
    fclose(f);
    return buf;
}

/* Cuts buf into lines in place (a trailing newline or none, \r dropped, empty lines skipped). */
static int split_lines(char *buf, char ***out)
{
    int n = 0, cap = 16;
    char **lines = malloc(cap * sizeof(char *));
    char *p = buf;
    while (p && *p) {
        char *e = strchr(p, '\n');
        if (e) *e = 0;
        if (*p && p[strlen(p) - 1] == '\r') p[strlen(p) - 1] = 0;
        if (*p) {
            if (n == cap) lines = realloc(lines, (cap *= 2) * sizeof(char *));
            lines[n++] = p;
        }
        p = e ? e + 1 : NULL;
    }
    *out = lines;
    return n;
}

typedef struct { char *p; size_t len, cap; } Buf;

static void buf_put(Buf *b, const char *s, size_t n)
{
    if (b->len + n + 1 > b->cap) {
        b->cap = (b->len + n + 1) * 2;
        b->p = realloc(b->p, b->cap);
    }
    memcpy(b->p + b->len, s, n);
    b->len += n;
    b->p[b->len] = 0;
}

static void buf_esc(Buf *b, const char *s)
{
    buf_put(b, "\t", 1);
    for (; *s; s++) {
        switch (*s) {
        case '\\': buf_put(b, "\\\\", 2); break;
        case '\n': buf_put(b, "\\n", 2); break;
        case '\r': buf_put(b, "\\r", 2); break;
        case '\t': buf_put(b, "\\t", 2); break;
        default: buf_put(b, s, 1);
        }
    }
}

/* Splits "op\tfield\t..." into unescaped, malloc'd strings. */
static int split_fields(const char *s, char **f, int max)
{
    int n = 0;
    while (n < max) {
        char *o = f[n++] = malloc(strlen(s) + 1);
        for (; *s && *s != '\t'; s++) {
            if (*s == '\\' && s[1]) {
                s++;
                *o++ = *s == 'n' ? '\n' : *s == 'r' ? '\r' : *s == 't' ? '\t' : *s;
            } else
                *o++ = *s;
        }
        *o = 0;
        if (*s != '\t') break;
        s++;
    }
    return n;
}

static int is_context(const char *line)
{
    int i;
    for (i = 0; i < 32; i++)
        if (!isxdigit((unsigned char)line[i])) return 0;
    return line[32] == 0 || line[32] == ' ';
}

static void id_to_hex(const unsigned int *w, char *hex)
{
    sprintf(hex, "%08x%08x%08x%08x", w[0], w[1], w[2], w[3]);
}

static void hex_to_id(const char *hex, unsigned int *w)
{
    int i;
    char part[9];
    for (i = 0; i < 4; i++) {
        memcpy(part, hex + 8 * i, 8);
        part[8] = 0;
        w[i] = (unsigned int)strtoul(part, NULL, 16);
    }
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Calls fn for each trimmed, non-empty tag of a comma-separated list; stops when fn returns nonzero. */
static int each_tag(const char *tags, int (*fn)(const char *, void *), void *arg)
{
    char *copy = strdup(tags), *p = copy, *c;
    int r = 0;
    while (p && !r) {
        c = strchr(p, ',');
        if (c) *c = 0;
        if (*trim(p)) r = fn(trim(p), arg);
        p = c ? c + 1 : NULL;
    }
    free(copy);
    return r;
}

static int tag_equals(const char *tag, void *arg) { return strcmp(tag, (const char *)arg) == 0; }

/* ---------- the log ---------- */

static void set_str(char **dst, char *value)
{
    free(*dst);
    *dst = value;
}

static Task *find_task(Db *db, const char *hex)
{
    int i;
    for (i = 0; i < db->ntasks; i++)
        if (strcmp(db->tasks[i].id, hex) == 0) return &db->tasks[i];
    return NULL;
}

static void replay(Db *db, const char *line)
{
    char *f[8] = {0};
    int i, n = split_fields(line + 33, f, 8);
    Task *t = NULL;
    if (strcmp(f[0], "add") == 0 && n == 7) {
        db->tasks = realloc(db->tasks, (db->ntasks + 1) * sizeof(Task));
        t = &db->tasks[db->ntasks++];
        memset(t, 0, sizeof(Task));
        memcpy(t->id, line, 32);
        t->what = f[1]; t->notes = f[3]; t->who = f[4]; t->tags = f[5];
        sscanf(f[2], "%d-%d-%d", &t->year, &t->month, &t->day);
        snprintf(t->refer, 33, "%s", f[6]);
        f[1] = f[3] = f[4] = f[5] = NULL;
    } else if (n >= 2 && (t = find_task(db, f[1])) != NULL) {
        if (strcmp(f[0], "delete") == 0) t->deleted = 1;
        else if (n < 3) ;
        else if (strcmp(f[0], "what") == 0) { set_str(&t->what, f[2]); f[2] = NULL; }
        else if (strcmp(f[0], "who") == 0) { set_str(&t->who, f[2]); f[2] = NULL; }
        else if (strcmp(f[0], "notes") == 0) { set_str(&t->notes, f[2]); f[2] = NULL; }
        else if (strcmp(f[0], "tags") == 0) { set_str(&t->tags, f[2]); f[2] = NULL; }
        else if (strcmp(f[0], "when") == 0) sscanf(f[2], "%d-%d-%d", &t->year, &t->month, &t->day);
        else if (strcmp(f[0], "refer") == 0) snprintf(t->refer, 33, "%s", f[2]);
        else if (strcmp(f[0], "done") == 0) t->done = atoi(f[2]);
    }
    for (i = 0; i < n; i++) free(f[i]);
}

static int db_load(const char *path, Db *db)
{
    int i, n;
    memset(db, 0, sizeof(Db));
    if (!(db->buf = slurp(path))) return -1;
    n = split_lines(db->buf, &db->lines);
    for (i = 0; i < n; i++)
        if (is_context(db->lines[i])) db->lines[db->nlines++] = db->lines[i];
    for (i = 0; i < db->nlines; i++)
        if (db->lines[i][32] == ' ') replay(db, db->lines[i]);
    return db->nlines > 0 ? 0 : -1;
}

static void db_free(Db *db)
{
    int i;
    for (i = 0; i < db->ntasks; i++) {
        free(db->tasks[i].what); free(db->tasks[i].who);
        free(db->tasks[i].notes); free(db->tasks[i].tags);
    }
    free(db->tasks);
    free(db->lines);
    free(db->buf);
}

static int find_line(Db *db, const char *id)
{
    int i;
    if (strlen(id) != 32) return -1;
    for (i = 0; i < db->nlines; i++)
        if (strncmp(db->lines[i], id, 32) == 0) return i;
    return -1;
}

/* Appends one context "<new id> <op>[\t<field>]..." and gives its id. */
static int append(const char *path, char *newid, const char *op, const char **fields, int n)
{
    unsigned char r[16];
    Buf b = {0};
    FILE *f;
    int i, ok;
    do {
        f = fopen("/dev/urandom", "rb");
        if (!f || fread(r, 1, 16, f) != 16) { if (f) fclose(f); return -1; }
        fclose(f);
        for (i = 0; i < 16; i++) sprintf(newid + 2 * i, "%02x", r[i]);
    } while (strcmp(newid, ROOT_ID) == 0);
    buf_put(&b, newid, 32);
    buf_put(&b, " ", 1);
    buf_put(&b, op, strlen(op));
    for (i = 0; i < n; i++) buf_esc(&b, fields[i]);
    buf_put(&b, "\n", 1);
    if (!(f = fopen(path, "a+"))) { free(b.p); return -1; }
    if (fseek(f, -1, SEEK_END) == 0 && fgetc(f) != '\n') { fseek(f, 0, SEEK_END); fputc('\n', f); }
    fseek(f, 0, SEEK_END);
    ok = fwrite(b.p, 1, b.len, f) == b.len;
    ok = (fclose(f) == 0) && ok;
    free(b.p);
    return ok ? 0 : -1;
}

static char **load_emails(const char *dbname, int *n)
{
    char path[4096], *buf, **lines;
    snprintf(path, sizeof(path), "%s.emails", dbname);
    buf = slurp(path);
    *n = buf ? split_lines(buf, &lines) : 0;
    if (!buf) return NULL;
    lines = realloc(lines, (*n + 1) * sizeof(char *));
    lines[*n] = buf;    /* freed with the list */
    return lines;
}

static void free_emails(char **emails, int n)
{
    if (emails) { free(emails[n]); free(emails); }
}

static int is_mine(const Task *t, const char *user, char **emails, int n)
{
    int i;
    if (strcasecmp(t->who, user) == 0) return 1;
    for (i = 0; i < n; i++)
        if (strcasecmp(t->who, emails[i]) == 0) return 1;
    return 0;
}

static void date_str(char *s, int y, int m, int d) { snprintf(s, 40, "%04d-%02d-%02d", y, m, d); }

static int add_task(const char *dbname, const char *what, const char *date, const char *notes,
                    const char *who, const char *tags, const char *refer, unsigned int *idbuffer)
{
    const char *f[6] = { what, date, notes, who, tags, refer };
    char id[33];
    if (append(dbname, id, "add", f, 6) != 0) return -1;
    if (idbuffer) hex_to_id(id, idbuffer);
    return 0;
}

/* Appends "<op> task [value]" for a task that exists and is not deleted. */
static int update(const char *dbname, const unsigned int *tid, const char *op, const char *value)
{
    Db db;
    char hex[33], id[33];
    const char *f[2];
    Task *t;
    int r = -1;
    id_to_hex(tid, hex);
    f[0] = hex;
    f[1] = value;
    if (db_load(dbname, &db) == 0 && (t = find_task(&db, hex)) && !t->deleted)
        r = append(dbname, id, op, f, value ? 2 : 1);
    db_free(&db);
    return r;
}

/* ---------- entry points ---------- */

int ccToDo_InitDb(const char *dbname)
{
    FILE *f;
    if (access(dbname, F_OK) == 0) return 0;
    if (!(f = fopen(dbname, "wb"))) return -1;
    fputs(ROOT_ID " root\n", f);
    return fclose(f) == 0 ? 0 : -1;
}

int ccToDo_AddUserEmail(const char *dbname, const char *username, const char *user_email)
{
    int i, n;
    char **emails = load_emails(dbname, &n), path[4096];
    FILE *f;
    for (i = 0; i < n; i++)
        if (strcasecmp(emails[i], user_email) == 0) break;
    free_emails(emails, n);
    if (i < n) return 0;
    snprintf(path, sizeof(path), "%s.emails", dbname);
    if (!(f = fopen(path, "a"))) return -1;
    fprintf(f, "%s\n", user_email);
    return fclose(f) == 0 ? 0 : -1;
}

int ccToDo_AddTask(const char *dbname, const char *username, const char *what, int year, int month, int day,
                   const char *notes, const char *who, unsigned int *idbuffer)
{
    char date[40];
    date_str(date, year, month, day);
    return add_task(dbname, what, date, notes, who, "", ROOT_ID, idbuffer);
}

int ccToDo_AddTaskWithTag(const char *dbname, const char *username, const char *what, int year, int month, int day,
                          const char *notes, const char *who, unsigned int *idbuffer, const char *tags)
{
    char date[40];
    date_str(date, year, month, day);
    return add_task(dbname, what, date, notes, who, tags, ROOT_ID, idbuffer);
}

/* A copy of the task for the user, dated the day after, referring to the original. */
static int add_followup(const char *dbname, const char *username, const unsigned int *tid, int with_tags)
{
    Db db;
    char hex[33], date[40];
    struct tm tm = {0};
    Task *t;
    int r = -1;
    id_to_hex(tid, hex);
    if (db_load(dbname, &db) == 0 && (t = find_task(&db, hex)) && !t->deleted) {
        tm.tm_year = t->year - 1900;
        tm.tm_mon = t->month - 1;
        tm.tm_mday = t->day + 1;
        tm.tm_hour = 12;
        tm.tm_isdst = -1;
        mktime(&tm);
        date_str(date, tm.tm_year + 1900, tm.tm_mon + 1, tm.tm_mday);
        r = add_task(dbname, t->what, date, t->notes, username, with_tags ? t->tags : "", hex, NULL);
    }
    db_free(&db);
    return r;
}

int ccToDo_AddFollowupTaskFor(const char *dbname, const char *username, const unsigned int *tid)
{
    return add_followup(dbname, username, tid, 0);
}

int ccToDo_AddFollowupTaskWithTag(const char *dbname, const char *username, const unsigned int *tid)
{
    return add_followup(dbname, username, tid, 1);
}

int ccToDo_GetFollowupTaskFor(const char *dbname, const char *username, const unsigned int *id, unsigned int *referred)
{
    Db db;
    char hex[33];
    int i;
    id_to_hex(id, hex);
    memset(referred, 0, 16);
    if (db_load(dbname, &db) != 0) { db_free(&db); return -1; }
    for (i = 0; i < db.ntasks && strcmp(hex, ROOT_ID) != 0; i++)
        if (!db.tasks[i].deleted && strcmp(db.tasks[i].refer, hex) == 0)
            hex_to_id(db.tasks[i].id, referred);
    db_free(&db);
    return 0;
}

int ccToDo_DeleteTask(const char *dbname, const char *username, const unsigned int *tid)
{
    return update(dbname, tid, "delete", NULL);
}

int ccToDo_UpdateDateOnTask(const char *dbname, const char *username, const unsigned int *tid, int year, int month, int day)
{
    char date[40];
    date_str(date, year, month, day);
    return update(dbname, tid, "when", date);
}

int ccToDo_UpdateWhatOnTask(const char *dbname, const char *username, const unsigned int *tid, const char *what)
{
    return update(dbname, tid, "what", what);
}

int ccToDo_UpdateWhoOnTask(const char *dbname, const char *username, const unsigned int *tid, const char *who)
{
    return update(dbname, tid, "who", who);
}

int ccToDo_UpdateNotesOnTask(const char *dbname, const char *username, const unsigned int *tid, const char *notes)
{
    return update(dbname, tid, "notes", notes);
}

int ccToDo_UpdateTagsOnTask(const char *dbname, const char *username, const unsigned int *tid, const char *tags)
{
    return update(dbname, tid, "tags", tags);
}

int ccToDo_UpdateReferOnTask(const char *dbname, const char *username, const unsigned int *tid, const unsigned int *new_refer)
{
    char hex[33];
    id_to_hex(new_refer, hex);
    return update(dbname, tid, "refer", hex);
}

int ccToDo_SetTaskDone(const char *dbname, const char *username, const unsigned int *tid)
{
    return update(dbname, tid, "done", "1");
}

int ccToDo_SetTaskToDo(const char *dbname, const char *username, const unsigned int *tid)
{
    return update(dbname, tid, "done", "0");
}

/* The user's tasks of that day and done state (and tag, when one is given), in the order added. */
static Results *get_ids(const char *dbname, const char *username, int year, int month, int day, int done, const char *tag)
{
    Db db;
    Results *res;
    int i, n;
    char **emails;
    if (db_load(dbname, &db) != 0) { db_free(&db); return NULL; }
    emails = load_emails(dbname, &n);
    res = calloc(1, sizeof(Results));
    res->ids = malloc((db.ntasks + 1) * sizeof(*res->ids));
    for (i = 0; i < db.ntasks; i++) {
        Task *t = &db.tasks[i];
        if (!t->deleted && t->year == year && t->month == month && t->day == day && (t->done != 0) == (done != 0)
            && is_mine(t, username, emails, n) && (!tag || each_tag(t->tags, tag_equals, (void *)tag)))
            hex_to_id(t->id, res->ids[res->n++]);
    }
    free_emails(emails, n);
    db_free(&db);
    return res;
}

Results *ccToDo_GetTaskIds(const char *dbname, const char *username, int year, int month, int day, int done)
{
    return get_ids(dbname, username, year, month, day, done, NULL);
}

Results *ccToDo_GetTaskIdsForTag(const char *dbname, const char *username, int year, int month, int day, int done, const char *tag)
{
    char *t = strdup(tag);
    Results *res = get_ids(dbname, username, year, month, day, done, trim(t));
    free(t);
    return res;
}

int ccToDo_GetNumTaskIds(Results *results) { return results->n; }

int ccToDo_GetTaskIdFromResults(Results *results, int index, unsigned int *idbuffer)
{
    if (index < 0 || index >= results->n) return -1;
    memcpy(idbuffer, results->ids[index], 16);
    return 0;
}

void ccToDo_FreeTaskResults(Results *results)
{
    free(results->ids);
    free(results);
}

Task *ccToDo_GetDataForTask(const char *dbname, const char *username, const unsigned int *tid)
{
    Db db;
    char hex[33];
    Task *t, *copy = NULL;
    id_to_hex(tid, hex);
    if (db_load(dbname, &db) == 0 && (t = find_task(&db, hex)) && !t->deleted) {
        copy = malloc(sizeof(Task));
        *copy = *t;
        t->what = t->who = t->notes = t->tags = NULL;   /* the copy owns them now */
    }
    db_free(&db);
    return copy;
}

void ccToDo_FreeTaskData(Task *data)
{
    free(data->what); free(data->who); free(data->notes); free(data->tags);
    free(data);
}

/* Copies the string and its NUL, at most bufferLength bytes. */
static int copy_out(const char *s, char *buf, int bufferLength)
{
    int n = (int)strlen(s) + 1;
    memcpy(buf, s, n < bufferLength ? n : bufferLength);
    return 0;
}

int ccToDo_GetWhatLength(Task *data) { return (int)strlen(data->what) + 1; }
int ccToDo_GetWhat(Task *data, char *what, int bufferLength) { return copy_out(data->what, what, bufferLength); }
int ccToDo_GetNotesLength(Task *data) { return (int)strlen(data->notes) + 1; }
int ccToDo_GetNotes(Task *data, char *notes, int bufferLength) { return copy_out(data->notes, notes, bufferLength); }
int ccToDo_GetTagsLength(Task *data) { return (int)strlen(data->tags) + 1; }
int ccToDo_GetTags(Task *data, char *tags, int bufferLength) { return copy_out(data->tags, tags, bufferLength); }
int ccToDo_GetWhoLength(Task *data) { return (int)strlen(data->who) + 1; }
int ccToDo_GetWho(Task *data, char *who, int bufferLength) { return copy_out(data->who, who, bufferLength); }
int ccToDo_GetYear(Task *data) { return data->year; }
int ccToDo_GetMonth(Task *data) { return data->month; }
int ccToDo_GetDay(Task *data) { return data->day; }
int ccToDo_IsTaskDone(Task *data) { return data->done ? 1 : 0; }

int ccToDo_GetRefer(Task *data, unsigned int *idbuffer)
{
    if (strlen(data->refer) != 32 || strcmp(data->refer, ROOT_ID) == 0) return 1;
    hex_to_id(data->refer, idbuffer);
    return 0;
}

typedef struct { char *buf; int len, pos; char **seen; int nseen; } TagList;

static int add_tag(const char *tag, void *arg)
{
    TagList *l = arg;
    int i, need = (int)strlen(tag) + (l->pos ? 1 : 0);
    for (i = 0; i < l->nseen; i++)
        if (strcmp(l->seen[i], tag) == 0) return 0;
    if (l->pos + need + 1 > l->len) return 1;   /* the buffer is full */
    l->seen = realloc(l->seen, (l->nseen + 1) * sizeof(char *));
    l->seen[l->nseen++] = strdup(tag);
    sprintf(l->buf + l->pos, "%s%s", l->pos ? "," : "", tag);
    l->pos += need;
    return 0;
}

int ccToDo_GetTagsForDate(const char *dbname, const char *username, int year, int month, int day, char *tags, int bufferLength)
{
    Db db;
    TagList l = { tags, bufferLength, 0, NULL, 0 };
    int i, n, full = 0;
    char **emails;
    if (db_load(dbname, &db) != 0 || bufferLength < 1) { db_free(&db); return -1; }
    emails = load_emails(dbname, &n);
    tags[0] = 0;
    for (i = 0; i < db.ntasks && !full; i++) {
        Task *t = &db.tasks[i];
        if (!t->deleted && t->year == year && t->month == month && t->day == day && is_mine(t, username, emails, n))
            full = each_tag(t->tags, add_tag, &l);
    }
    for (i = 0; i < l.nseen; i++) free(l.seen[i]);
    free(l.seen);
    free_emails(emails, n);
    db_free(&db);
    return 0;
}

int ccToDo_GetHead(const char *dbname, const char *username, char *buffer)
{
    Db db;
    int r = db_load(dbname, &db);
    if (r == 0) {
        memcpy(buffer, db.lines[db.nlines - 1], 32);
        buffer[32] = 0;
    }
    db_free(&db);
    return r;
}

int ccToDo_ContainsContext(const char *dbname, const char *username, const char *context)
{
    Db db;
    int r = (db_load(dbname, &db) == 0 && find_line(&db, context) >= 0) ? 0 : 1;
    db_free(&db);
    return r;
}

int ccToDo_Export(const char *dbname, const char *username, const char *gid_from, const char *gid_to, VarString **res)
{
    Db db;
    Buf b = {0};
    int i, from, to, r = -1;
    *res = NULL;
    if (db_load(dbname, &db) == 0 && (from = find_line(&db, gid_from)) >= 0
        && (to = find_line(&db, gid_to)) >= from) {
        buf_put(&b, "", 0);
        for (i = from + 1; i <= to; i++) {
            buf_put(&b, db.lines[i], strlen(db.lines[i]));
            buf_put(&b, "\n", 1);
        }
        *res = malloc(sizeof(VarString));
        (*res)->len = (int)b.len;
        (*res)->data = b.p;
        r = 0;
    }
    db_free(&db);
    return r;
}

int ccToDo_VarStringGetLength(VarString *str) { return str->len; }

int ccToDo_VarStringCopy(VarString *str, char *buffer)
{
    memcpy(buffer, str->data, str->len);
    return 0;
}

int ccToDo_VaraStringFree(VarString *str)
{
    if (str) { free(str->data); free(str); }
    return 0;
}

/* The text's contexts (the server's order after a common head) end the log; the local contexts
 * the text lacks stay before them in their order. */
int ccToDo_Import(const char *dbname, const char *username, const char *xmlData)
{
    Db db;
    char *text = strdup(xmlData), **in, tmp[4096];
    int i, j, n, r = -1;
    FILE *f;
    n = split_lines(text, &in);
    for (i = 0; i < n && is_context(in[i]); i++) ;
    if (db_load(dbname, &db) == 0 && i == n) {
        snprintf(tmp, sizeof(tmp), "%s.tmp", dbname);
        if ((f = fopen(tmp, "wb")) != NULL) {
            for (i = 0; i < db.nlines; i++) {
                for (j = 0; j < n && strncmp(db.lines[i], in[j], 32) != 0; j++) ;
                if (j == n) fprintf(f, "%s\n", db.lines[i]);
            }
            for (i = 0; i < n; i++) {
                for (j = 0; j < i && strncmp(in[i], in[j], 32) != 0; j++) ;
                if (j == i) fprintf(f, "%s\n", in[i]);
            }
            r = (fclose(f) == 0 && rename(tmp, dbname) == 0) ? 0 : -1;
        }
    }
    db_free(&db);
    free(in);
    free(text);
    return r;
}
