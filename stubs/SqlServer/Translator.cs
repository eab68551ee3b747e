// Stand-in for SQL Server, used because SQL Server cannot be had here: this file turns the T-SQL
// the product sends into PostgreSQL statements (lexing, splitting a batch into statements, and the
// few rewrites the product's SQL needs). Functions such as getdate/isnull/len/newid live in
// PostgreSQL itself (see Server.SetupSql).
using System.Collections.Concurrent;
using System.Text;

namespace SqlServerStandIn;

enum K { Space, Word, Quoted, Str, Num, Sym, Raw }

sealed class Tok
{
    public K Kind;
    public string Text;   // text sent to PostgreSQL
    public string Low;    // lower-case name for words and quoted identifiers
    public string Name;   // name as written, for words and quoted identifiers
    public Tok(K kind, string text, string name = null)
    {
        Kind = kind; Text = text; Name = name;
        Low = name?.ToLowerInvariant();
    }
}

enum StmtKind { Exec, NoCountOn, NoCountOff, Skip }

sealed class Statement
{
    public StmtKind Kind;
    public string Sql;
    public string Verb;                                        // first word: select, insert, ...
    public readonly HashSet<string> Params = new();            // referenced @names, lower case, no @
    public readonly Dictionary<string, string> Names = new();  // lower case -> as written here
}

static class Translator
{
    /// <summary>Lower case -> original case of the names in the schema scripts and in CREATE statements seen.</summary>
    public static readonly ConcurrentDictionary<string, string> SchemaNames = new();

    static readonly HashSet<string> StartWords = new() { "select", "insert", "update", "delete", "create", "drop", "alter", "set", "truncate" };
    static readonly HashSet<string> Keywords = new()
    {
        "create", "table", "view", "as", "select", "from", "where", "and", "or", "not", "null", "default", "primary", "key",
        "identity", "int", "bigint", "smallint", "tinyint", "nvarchar", "varchar", "nchar", "char", "ntext", "text", "datetime",
        "bit", "decimal", "numeric", "money", "float", "real", "max", "insert", "into", "values", "left", "right", "inner", "outer",
        "join", "on", "case", "when", "then", "else", "end", "cast", "isnull", "getdate", "newid", "len", "go", "constraint",
        "references", "foreign", "unique", "clustered", "is", "in", "like", "order", "by", "group", "top", "distinct", "count",
        "sum", "uniqueidentifier", "image", "date", "drop", "alter", "add", "update", "delete", "set", "dbo", "asc", "desc"
    };

    public static List<Statement> Translate(string batch)
    {
        var result = new List<Statement>();
        foreach (var toks in Split(Lex(batch)))
        {
            var st = Rewrite(toks);
            if (st.Kind == StmtKind.Exec && st.Verb == "create") Learn(toks);
            result.Add(st);
        }
        return result;
    }

    /// <summary>Remembers the original case of every name in the given T-SQL (schema scripts).</summary>
    public static void LearnNames(string sql) => Learn(Lex(sql));

    static void Learn(List<Tok> toks)
    {
        foreach (var t in toks)
            if (t.Name != null && !t.Name.StartsWith('@') && (t.Kind == K.Quoted || !Keywords.Contains(t.Low)))
                SchemaNames.TryAdd(t.Low, t.Name);
    }

    public static string RestoreCase(Statement st, string pgName)
    {
        if (pgName == "?column?" || pgName == "tds_identity") return "";
        // A name seen neither in this statement nor in the schema comes back in PostgreSQL's lower
        // case, not in the case SQL Server would report.
        return st.Names.TryGetValue(pgName, out var n) || SchemaNames.TryGetValue(pgName, out n) ? n : pgName;
    }

    #region Lexer and splitter
    static List<Tok> Lex(string s)
    {
        var list = new List<Tok>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            int st = i;
            if (char.IsWhiteSpace(c))
            {
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                list.Add(new Tok(K.Space, s[st..i]));
            }
            else if (c == '-' && At(s, i + 1) == '-')
            {
                while (i < s.Length && s[i] != '\n') i++;
                list.Add(new Tok(K.Space, " "));
            }
            else if (c == '/' && At(s, i + 1) == '*')
            {
                int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = e < 0 ? s.Length : e + 2;
                list.Add(new Tok(K.Space, " "));
            }
            else if (c == '\'' || (c is 'N' or 'n') && At(s, i + 1) == '\'')
            {
                if (c != '\'') i++;              // N'..' is a plain literal for PostgreSQL
                int b = i++;
                while (i < s.Length && !(s[i] == '\'' && At(s, i + 1) != '\'')) i += s[i] == '\'' ? 2 : 1;
                i = Math.Min(i + 1, s.Length);
                list.Add(new Tok(K.Str, s[b..i]));
            }
            else if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var name = new StringBuilder();
                for (i++; i < s.Length; i++)
                {
                    if (s[i] == close) { if (At(s, i + 1) != close) break; i++; }
                    name.Append(s[i]);
                }
                i = Math.Min(i + 1, s.Length);
                var n = name.ToString();
                list.Add(new Tok(K.Quoted, "\"" + n.ToLowerInvariant().Replace("\"", "\"\"") + "\"", n));
            }
            else if (char.IsLetter(c) || c is '_' or '@' or '#')
            {
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '@' or '#' or '$')) i++;
                list.Add(new Tok(K.Word, s[st..i], s[st..i]));
            }
            else if (char.IsDigit(c) || c == '.' && char.IsDigit(At(s, i + 1)))
            {
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                list.Add(new Tok(K.Num, s[st..i]));
            }
            else list.Add(new Tok(K.Sym, s[i++].ToString()));
        }
        return list;
    }

    static char At(string s, int i) => i < s.Length ? s[i] : '\0';

    /// <summary>Cuts a batch into statements: at ';' and at a statement keyword on depth 0 that does not continue the current one.</summary>
    static List<List<Tok>> Split(List<Tok> toks)
    {
        var res = new List<List<Tok>>();
        List<Tok> cur = null;
        int depth = 0;
        string prev = null;
        foreach (var t in toks)
        {
            if (depth == 0 && t.Kind == K.Sym && t.Text == ";") { cur = null; continue; }
            if (depth == 0 && t.Kind == K.Word && StartWords.Contains(t.Low) && !Continues(cur, t.Low, prev)) cur = null;
            if (cur == null)
            {
                if (t.Kind == K.Space) continue;
                res.Add(cur = new List<Tok>());
            }
            cur.Add(t);
            if (t.Kind == K.Sym) depth += t.Text == "(" ? 1 : t.Text == ")" ? -1 : 0;
            if (t.Kind != K.Space) prev = t.Low ?? t.Text;
        }
        return res;
    }

    static bool Continues(List<Tok> cur, string word, string prev)
    {
        if (cur == null) return false;
        string first = cur[0].Low;
        return word switch
        {
            "select" => prev is "union" or "all" or "except" or "intersect" or "as"
                        || first == "insert" && !cur.Any(x => x.Low is "values" or "select"),
            "set" => first == "update" && !cur.Any(x => x.Low == "set"),
            _ => false,
        };
    }
    #endregion

    #region Rewrites
    static Statement Rewrite(List<Tok> t)
    {
        var st = new Statement { Verb = t[0].Low ?? "" };
        if (st.Verb == "set")
        {
            // SET NOCOUNT changes what DONE carries; other SET options (identity_insert...) have no PostgreSQL meaning.
            var words = t.Where(x => x.Kind == K.Word).Select(x => x.Low).ToList();
            st.Kind = words.Count == 3 && words[1] == "nocount" ? (words[2] == "on" ? StmtKind.NoCountOn : StmtKind.NoCountOff) : StmtKind.Skip;
            return st;
        }
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Name == null) continue;
            if (!x.Name.StartsWith('@')) st.Names.TryAdd(x.Low, x.Name);
            if (x.Kind != K.Word) continue;
            // @@identity and scope_identity() both become lastval(), the session's latest sequence
            // value. So scope_identity here is not limited to the current scope, as it is in SQL
            // Server.
            if (x.Low is "@@identity") x.Text = "tds_identity()";
            else if (x.Low.StartsWith('@')) { x.Text = x.Low; st.Params.Add(x.Low[1..]); }
            else if (x.Low == "scope_identity") x.Text = "tds_identity";
            else if (x.Low is "clustered" or "nonclustered") x.Text = "";
            else if (x.Low == "dbo" && IsSym(t, Next(t, i), ".")) { x.Text = ""; t[Next(t, i)].Text = ""; }
        }
        RewriteTop(t);
        for (int i = 0; i < t.Count; i++)
        {
            int o = Next(t, i);
            if (!IsSym(t, o, "(")) continue;
            if (t[i].Low == "count")
            {
                // count() is bigint in PostgreSQL, int in SQL Server.
                t.Insert(Close(t, o) + 1, new Tok(K.Raw, " as int)"));
                t.Insert(i++, new Tok(K.Raw, "cast("));
            }
            else if (t[i].Low == "cast")
            {
                int c = Close(t, o);
                for (int j = o + 1, d = 0; j < c; j++)
                {
                    d += IsSym(t, j, "(") ? 1 : IsSym(t, j, ")") ? -1 : 0;
                    if (d == 0 && t[j].Low == "as") { MapType(t, Next(t, j)); break; }
                }
            }
        }
        if (st.Verb == "create" && t[Next(t, 0)].Low == "table") RewriteCreateTable(t);
        st.Sql = string.Concat(t.Select(x => x.Text)).Trim();
        return st;
    }

    /// <summary>select [distinct] top N / top (expr) ... → ... limit N, at the end of that select's own level.</summary>
    static void RewriteTop(List<Tok> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Low != "top") continue;
            int p = Prev(t, i);
            if (p < 0 || !(t[p].Low == "select" || t[p].Low == "distinct" && Prev(t, p) >= 0 && t[Prev(t, p)].Low == "select")) continue;
            // TOP n PERCENT and WITH TIES get no rewrite of their own: only the count or the
            // bracketed expression is moved into LIMIT.
            int a = Next(t, i), aEnd = IsSym(t, a, "(") ? Close(t, a) : a;
            string limit = string.Concat(t.Skip(a).Take(aEnd - a + 1).Select(x => x.Text));
            int e = aEnd + 1;
            for (int d = 0; e < t.Count; e++)
            {
                if (IsSym(t, e, "(")) d++;
                else if (IsSym(t, e, ")") && d-- == 0) break;
            }
            t.Insert(e, new Tok(K.Raw, " limit " + limit + " "));
            t.RemoveRange(i, aEnd - i + 1);
        }
    }

    /// <summary>Column types of CREATE TABLE and identity(1,1).</summary>
    static void RewriteCreateTable(List<Tok> t)
    {
        int o = 0;
        while (o < t.Count && !IsSym(t, o, "(")) o++;
        if (o == t.Count) return;
        var starts = new List<int> { o + 1 };
        for (int j = o + 1, d = 0, c = Close(t, o); j < c; j++)
        {
            d += IsSym(t, j, "(") ? 1 : IsSym(t, j, ")") ? -1 : 0;
            if (d == 0 && IsSym(t, j, ",")) starts.Add(j + 1);
        }
        for (int k = starts.Count - 1; k >= 0; k--)   // from the last column, so earlier indexes stay valid
        {
            int f = Next(t, starts[k] - 1);
            if (f >= t.Count || t[f].Low is null or "constraint" or "primary" or "unique" or "foreign" or "check" or "index") continue;
            int ty = Next(t, f);
            int end = MapType(t, ty);
            for (int j = end; j < t.Count && !IsSym(t, j, ",") && !IsSym(t, j, ")"); j++)
            {
                if (t[j].Low != "identity") continue;
                int q = Next(t, j);
                // The seed and increment in identity(seed, increment) are dropped, so each
                // identity starts at 1 and steps by 1, whatever SQL Server would have used.
                if (IsSym(t, q, "(")) t.RemoveRange(j + 1, Close(t, q) - j);
                t[j].Text = "generated by default as identity";
                break;
            }
        }
    }

    /// <summary>Replaces the T-SQL type at i (with its arguments) by the PostgreSQL type; returns the index after it.</summary>
    static int MapType(List<Tok> t, int i)
    {
        if (i >= t.Count || t[i].Low == null) return i;
        int a = Next(t, i), end = IsSym(t, a, "(") ? Close(t, a) : i;
        // datetime becomes timestamp(3), kept to whole milliseconds, while SQL Server rounds
        // datetime to steps of 1/300 second. money and smallmoney both become numeric(19,4).
        string pg = t[i].Low switch
        {
            "nvarchar" or "varchar" or "nchar" or "char" or "ntext" or "text" or "sysname" or "xml" => "citext",
            "datetime" => "timestamp(3)",
            "smalldatetime" => "timestamp(0)",
            "datetime2" => "timestamp",
            "bit" => "boolean",
            "tinyint" => "smallint",
            "money" or "smallmoney" => "numeric(19,4)",
            "float" => "float8",
            "real" => "float4",
            "uniqueidentifier" => "uuid",
            "image" or "varbinary" or "binary" => "bytea",
            _ => null,
        };
        if (pg == null)
        {
            if (t[i].Kind == K.Quoted) t[i].Text = t[i].Low;   // [int] -> int
            return end + 1;
        }
        // Length arguments are dropped with the type, so nvarchar(50) becomes unbounded citext.
        // Over-long values are then stored instead of failing with SQL Server's truncation error.
        t.RemoveRange(i + 1, end - i);
        t[i] = new Tok(K.Raw, pg);
        return i + 1;
    }

    static bool IsSym(List<Tok> t, int i, string s) => i < t.Count && t[i].Kind == K.Sym && t[i].Text == s;

    static int Next(List<Tok> t, int i)
    {
        do i++; while (i < t.Count && (t[i].Kind == K.Space || t[i].Text == ""));
        return i;
    }

    static int Prev(List<Tok> t, int i)
    {
        do i--; while (i >= 0 && (t[i].Kind == K.Space || t[i].Text == ""));
        return i;
    }

    static int Close(List<Tok> t, int open)
    {
        for (int j = open, d = 0; j < t.Count; j++)
        {
            if (IsSym(t, j, "(")) d++;
            else if (IsSym(t, j, ")") && --d == 0) return j;
        }
        return t.Count - 1;
    }
    #endregion
}
