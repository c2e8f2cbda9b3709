using System;

namespace Solredex.CC.SQLite
{
    public class SQLiteHelpers
    {
    }
}
