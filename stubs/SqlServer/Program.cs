// Stand-in for SQL Server, which this machine does not have: a small server that listens on
// 127.0.0.1, speaks the TDS protocol that System.Data.SqlClient speaks (public spec MS-TDS) and
// runs each statement on a SQLite file. Only the T-SQL this project sends is translated.
// Usage: SqlServer <port> <database file> [schema.sql]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: SqlServer <port> <database file> [schema.sql]");
                return 2;
            }
            int port = int.Parse(args[0]);
            string dbFile = Path.GetFullPath(args[1]);
            string schema = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "miniERP.sql");

            Database.Create(dbFile, schema);

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port + " (" + dbFile + ")");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => new Session(client, dbFile).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
