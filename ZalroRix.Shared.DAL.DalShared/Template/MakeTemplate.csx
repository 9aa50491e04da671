// Build step (run by csharp, Mono's C# shell): makes one template database of bin/Template from its SQL text.
// TEMPLATE_SQL: schema script; TEMPLATE_FILE: database to write; TEMPLATE_VERSION: version row to add (0: none);
// TEMPLATE_ROWS: extra SQL run after the schema; TEMPLATE_PASSWORD_FILE: the SQLite password file the program reads.
// The file is encrypted with that password (decrypted with the program's own Cryptor), as the start opens it.
using System.Data.SQLite;
using System.IO;

var target = Environment.GetEnvironmentVariable("TEMPLATE_FILE");
var password = ZalroRix.Shared.Core.Cryptor.DecryptString(File.ReadAllText(Environment.GetEnvironmentVariable("TEMPLATE_PASSWORD_FILE")));
var version = int.Parse(Environment.GetEnvironmentVariable("TEMPLATE_VERSION") ?? "0");
var rows = Environment.GetEnvironmentVariable("TEMPLATE_ROWS");

var directory = Directory.CreateDirectory(Path.GetDirectoryName(target));
var building = target + ".new";
if (File.Exists(building)) File.Delete(building);
SQLiteConnection.CreateFile(building);
var builder = new SQLiteConnectionStringBuilder { DataSource = building, Password = password, PageSize = 4096 };
using (var connection = new SQLiteConnection(builder.ConnectionString))
{
    connection.Open();
    using (var transaction = connection.BeginTransaction())
    {
        using (var command = new SQLiteCommand(File.ReadAllText(Environment.GetEnvironmentVariable("TEMPLATE_SQL")), connection, transaction))
            command.ExecuteNonQuery();
        if (!string.IsNullOrEmpty(rows))
            using (var command = new SQLiteCommand(rows, connection, transaction))
                command.ExecuteNonQuery();
        if (version > 0)
            using (var command = new SQLiteCommand("INSERT INTO [Version] ([VersionId], [Version], [MigrationDate]) VALUES (@id, @version, @date)", connection, transaction))
            {
                command.Parameters.AddWithValue("@id", Guid.NewGuid());
                command.Parameters.AddWithValue("@version", version);
                command.Parameters.AddWithValue("@date", DateTime.Now);
                command.ExecuteNonQuery();
            }
        transaction.Commit();
    }
}
SQLiteConnection.ClearAllPools();
if (File.Exists(target)) File.Delete(target);
File.Move(building, target);
Console.WriteLine("Template " + target + " (version " + version + ")");
