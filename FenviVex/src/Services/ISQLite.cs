/*
 * Lets callers obtain a synchronous sqlite-net SQLiteConnection without knowing how it is created.
 */
using SQLite;

namespace FenviVex.Services
{
    public interface ISQLite    {        SQLiteConnection GetConnection();
    }
}
