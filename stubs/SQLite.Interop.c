/* Pengganti SQLite.Interop.dll (paketnya hanya untuk Linux x86-64): fungsi *_interop yang dipanggil situs ini */
#include <sqlite3.h>
#include <string.h>

#define TEKS(X) const char *sqlite3_##X##_interop(sqlite3_stmt *s, int i, int *n) { const char *p = sqlite3_##X(s, i); *n = p ? strlen(p) : 0; return p; }
TEKS(column_name) TEKS(column_decltype) TEKS(bind_parameter_name)

const char *sqlite3_errmsg_interop(sqlite3 *db, int *n) { const char *p = sqlite3_errmsg(db); *n = strlen(p); return p; }
const void *sqlite3_column_text_interop(sqlite3_stmt *s, int i, int *n) { const void *p = sqlite3_column_text(s, i); *n = sqlite3_column_bytes(s, i); return p; }
int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int len, sqlite3_stmt **s, const char **sisa, int *n) { int rc = sqlite3_prepare_v2(db, sql, len, s, sisa); *n = *sisa ? strlen(*sisa) : 0; return rc; }
int sqlite3_changes_interop(sqlite3 *db) { return sqlite3_changes(db); }
int sqlite3_close_interop(sqlite3 *db) { return sqlite3_close_v2(db); }
int sqlite3_finalize_interop(sqlite3_stmt *s) { return sqlite3_finalize(s); }
int sqlite3_reset_interop(sqlite3_stmt *s) { return sqlite3_reset(s); }

/* last_rows_affected() dipakai INSERT dari System.Data.SQLite.EF6 */
static void last_rows_affected(sqlite3_context *c, int n, sqlite3_value **v) { sqlite3_result_int(c, sqlite3_changes(sqlite3_context_db_handle(c))); }

int sqlite3_open_interop(const char *file, const char *vfs, int flags, int ext, sqlite3 **db)
{
    int rc = sqlite3_open_v2(file, db, flags, vfs);
    if (rc == SQLITE_OK) sqlite3_create_function(*db, "last_rows_affected", 0, SQLITE_UTF8, 0, last_rows_affected, 0, 0);
    return rc;
}
