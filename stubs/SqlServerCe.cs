// Stand-in for System.Data.SqlServerCe (SQL Server Compact), which is not served. Only the types
// that the program catches; nothing throws them.
using System;
using System.Collections.Generic;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : Exception
    {
        public List<SqlCeError> Errors { get; } = new List<SqlCeError>();
    }

    public class SqlCeError
    {
        public string Message { get; set; } = "";
    }
}
