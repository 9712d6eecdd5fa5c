// Stands in for Microsoft SQL Server: listens for System.Data.SqlClient connections (TDS) and runs their T-SQL on a SQLite file.
// Usage: SqlServer [--address 127.0.0.1] [--port 1433] [--db sqlserver.db] [script.sql ...]
// The scripts (T-SQL, GO separates batches) run at start; --port 0 takes a free port. The port is printed once listening.
using System.Net;
using System.Net.Sockets;
using SqlServerStandIn;

string address = "127.0.0.1", db = "sqlserver.db";
int port = 1433;
var scripts = new List<string>();
for (int i = 0; i < args.Length; i++)
{
	switch (args[i])
	{
		case "--address": address = args[++i]; break;
		case "--port": port = int.Parse(args[++i]); break;
		case "--db": db = args[++i]; break;
		default: scripts.Add(args[i]); break;
	}
}

using (var setup = new Db(db))
{
	setup.Exec("PRAGMA journal_mode = WAL");
	foreach (var script in scripts)
	{
		try
		{
			foreach (var _ in setup.Run(File.ReadAllText(script), new Dictionary<string, object>())) { }
		}
		catch (Exception e)
		{
			Console.Error.WriteLine($"{script}: {e.Message}");
			return 1;
		}
	}
}

var listener = new TcpListener(IPAddress.Parse(address), port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on {address}:{((IPEndPoint)listener.LocalEndpoint).Port}, database {db}");
while (true)
{
	var client = listener.AcceptTcpClient();
	new Thread(() => new Session(client, db).Run()) { IsBackground = true }.Start();
}
