// Stand-in for Microsoft SQL Server: listens on 127.0.0.1 and hands every statement to SQLite.
// Usage: SqlServer.exe DATA_FOLDER PORT   (one SQLite file DATA_FOLDER/CATALOG.db per catalogue)
using System;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: SqlServer.exe DATA_FOLDER PORT");
                return 2;
            }

            TdsServer server = new TdsServer(args[0], int.Parse(args[1]));
            server.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:{0}, catalogues in {1}", server.Port, args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
