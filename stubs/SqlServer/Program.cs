// Stand-in for SQL Server, used because SQL Server cannot be had here. A small TDS server that
// Mono's System.Data.SqlClient connects to; it hands every statement, lightly rewritten from T-SQL,
// to PostgreSQL through Npgsql (one PostgreSQL session per TDS connection). Every result comes
// from PostgreSQL.
//
// Usage:
//   dotnet SqlServer.dll [--host 127.0.0.1] [--port 14330]
//                        [--pg "Host=127.0.0.1;Port=55432;Username=postgres"] [--schema Database]
//                        [--init <database>]
//   --pg      Npgsql connection string without a database; the database named at login is used.
//   --schema  folder of T-SQL scripts (*.sql, batches separated by GO lines) run in file-name order,
//             through the same translator, when the database a client names has no tables yet
//             (the database is created first when it does not exist).
//   --init    prepare that database (create it, set it up, run the schema scripts) and exit.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn;

static class Program
{
    static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var opt = new Dictionary<string, string>();
        for (int i = 0; i + 1 < args.Length; i += 2) opt[args[i].TrimStart('-')] = args[i + 1];
        var server = new Server(opt.GetValueOrDefault("pg", "Host=127.0.0.1;Port=55432;Username=postgres"), opt.GetValueOrDefault("schema"));
        if (opt.TryGetValue("init", out var db))
        {
            try { server.Prepare(db); return 0; }
            catch (Exception e) { Console.Error.WriteLine(e.Message); return 1; }
        }
        var listener = new TcpListener(IPAddress.Parse(opt.GetValueOrDefault("host", "127.0.0.1")), int.Parse(opt.GetValueOrDefault("port", "14330")));
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on {listener.LocalEndpoint}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new TdsSession(client, server).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>PostgreSQL side: connection strings, per-database setup and the schema load.</summary>
sealed class Server
{
    const string SetupSql = """
        CREATE EXTENSION IF NOT EXISTS citext;
        CREATE OR REPLACE FUNCTION tds_identity() RETURNS numeric LANGUAGE plpgsql VOLATILE AS
          $$ BEGIN RETURN lastval(); EXCEPTION WHEN object_not_in_prerequisite_state THEN RETURN NULL; END $$;
        CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp(3)';
        CREATE OR REPLACE FUNCTION newid() RETURNS uuid LANGUAGE sql VOLATILE AS 'SELECT gen_random_uuid()';
        CREATE OR REPLACE FUNCTION len(text) RETURNS int LANGUAGE sql IMMUTABLE AS 'SELECT length(rtrim($1))';
        CREATE OR REPLACE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';
        CREATE OR REPLACE FUNCTION isnull(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2::boolean)';
        CREATE OR REPLACE FUNCTION tds_like(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1::text LIKE $2';
        CREATE OR REPLACE FUNCTION tds_like(integer, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1::text LIKE $2';
        CREATE OR REPLACE FUNCTION tds_notlike(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1::text NOT LIKE $2';
        CREATE OR REPLACE FUNCTION tds_notlike(integer, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1::text NOT LIKE $2';
        DO $$ BEGIN
          IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
            CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
          END IF;
          IF NOT EXISTS (SELECT 1 FROM pg_operator WHERE oprname = '~~' AND oprleft = 'numeric'::regtype) THEN
            CREATE OPERATOR ~~ (LEFTARG = numeric, RIGHTARG = text, FUNCTION = tds_like);
            CREATE OPERATOR ~~ (LEFTARG = integer, RIGHTARG = text, FUNCTION = tds_like);
            CREATE OPERATOR !~~ (LEFTARG = numeric, RIGHTARG = text, FUNCTION = tds_notlike);
            CREATE OPERATOR !~~ (LEFTARG = integer, RIGHTARG = text, FUNCTION = tds_notlike);
          END IF;
        END $$;
        UPDATE pg_cast SET castcontext = 'i' WHERE castsource = 'int4'::regtype AND casttarget = 'bool'::regtype;
        UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'bool'::regtype AND casttarget = 'int4'::regtype;
        """;

    // Identity columns given explicit values by seed inserts: move each sequence past the largest value.
    const string ResyncIdentities = """
        DO $$ DECLARE r record; BEGIN
          FOR r IN SELECT table_name, column_name FROM information_schema.columns WHERE table_schema = 'public' AND is_identity = 'YES' LOOP
            EXECUTE format('SELECT setval(pg_get_serial_sequence(%L, %L), coalesce((SELECT max(%I) FROM %I), 0) + 1, false)',
                           r.table_name, r.column_name, r.column_name, r.table_name);
          END LOOP;
        END $$;
        """;

    readonly string pg;
    readonly string schemaDir;
    readonly HashSet<string> ready = new();

    public Server(string pg, string schemaDir)
    {
        this.pg = pg;
        this.schemaDir = schemaDir;
        foreach (var f in SchemaFiles()) Translator.LearnNames(File.ReadAllText(f));
    }

    string[] SchemaFiles() => schemaDir != null && Directory.Exists(schemaDir)
        ? Directory.GetFiles(schemaDir, "*.sql").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal).ToArray()
        : Array.Empty<string>();

    string ConnString(string db) => new NpgsqlConnectionStringBuilder(pg) { Database = db, Pooling = false }.ConnectionString;

    public NpgsqlConnection Open(string db)
    {
        db = db.ToLowerInvariant();
        Prepare(db);
        var c = new NpgsqlConnection(ConnString(db));
        c.Open();
        return c;
    }

    /// <summary>Once per database: create it if missing, install the setup SQL, load the schema when it has no tables.</summary>
    public void Prepare(string db)
    {
        lock (ready)
        {
            if (ready.Contains(db)) return;
            var conn = new NpgsqlConnection(ConnString(db));
            try { conn.Open(); }
            catch (PostgresException e) when (e.SqlState == "3D000")
            {
                using (var admin = new NpgsqlConnection(ConnString("postgres")))
                {
                    admin.Open();
                    new NpgsqlCommand($"CREATE DATABASE \"{db.Replace("\"", "\"\"")}\"", admin).ExecuteNonQuery();
                }
                conn.Open();
            }
            using (conn)
            {
                new NpgsqlCommand(SetupSql, conn).ExecuteNonQuery();
                conn.ReloadTypes();   // citext may have just been created
                var tables = (long)new NpgsqlCommand("SELECT count(*) FROM information_schema.tables WHERE table_schema = 'public'", conn).ExecuteScalar();
                if (tables == 0 && SchemaFiles().Length > 0) LoadSchema(conn, db);
            }
            ready.Add(db);
        }
    }

    void LoadSchema(NpgsqlConnection conn, string db)
    {
        using var tx = conn.BeginTransaction();
        foreach (var file in SchemaFiles())
            foreach (var batch in Regex.Split(File.ReadAllText(file), @"^\s*go\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                foreach (var st in Translator.Translate(batch).Where(s => s.Kind == StmtKind.Exec))
                {
                    try { new NpgsqlCommand(st.Sql, conn, tx).ExecuteNonQuery(); }
                    catch (PostgresException e)
                    {
                        throw new Exception($"schema {Path.GetFileName(file)}: {e.MessageText}\n  in: {st.Sql}", e);
                    }
                }
        new NpgsqlCommand(ResyncIdentities, conn, tx).ExecuteNonQuery();
        tx.Commit();
        Console.WriteLine($"database {db}: schema loaded from {schemaDir}");
    }
}
