// Stand-in for the Jet engine's SQL dialect (Microsoft.Jet.OLEDB.4.0): turns the Jet SQL the program
// writes into SQLite SQL for Mono.Data.Sqlite, and gives SQLite the Jet functions it lacks.
// Only what the program's SQL contains is translated (see README, "stubs/JetOleDb").
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Sqlite = Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        internal enum T { Parola, Stringa, Data, Parentesi, Numero, Parametro, Simbolo, Gruppo }

        internal class Tok
        {
            public T Tipo; public string Testo; public List<Tok> Figli;
            public Tok(T tipo, string testo) { Tipo = tipo; Testo = testo; }
            public bool E(string parola) { return Tipo == T.Parola && string.Equals(Testo, parola, StringComparison.OrdinalIgnoreCase); }
            public bool S(string simbolo) { return Tipo == T.Simbolo && Testo == simbolo; }
        }

        internal const string FormatoData = "yyyy-MM-dd HH:mm:ss";

        static JetSql()
        {
            Sqlite.SqliteFunction.RegisterFunction(typeof(JetAdd));
            Sqlite.SqliteFunction.RegisterFunction(typeof(JetLen));
            Sqlite.SqliteFunction.RegisterFunction(typeof(JetYear));
            Sqlite.SqliteFunction.RegisterFunction(typeof(JetDateValue));
            Sqlite.SqliteFunction.RegisterFunction(typeof(JetTimeValue));
        }

        internal static void Registra() { }

        // Tokens; "#…#" dates, "[…]" names, "@name" and "?" parameters are single tokens.
        internal static List<Tok> Tokens(string sql)
        {
            var r = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int j = i + 1;
                if (c == '\'' || c == '"')
                {
                    var sb = new StringBuilder();
                    while (j < n) { if (sql[j] == c) { if (j + 1 < n && sql[j + 1] == c) { sb.Append(c); j += 2; continue; } j++; break; } sb.Append(sql[j++]); }
                    r.Add(new Tok(T.Stringa, sb.ToString()));
                }
                else if (c == '#' || c == '[')
                {
                    char fine = c == '#' ? '#' : ']';
                    while (j < n && sql[j] != fine) j++;
                    r.Add(new Tok(c == '#' ? T.Data : T.Parentesi, sql.Substring(i + 1, j - i - 1)));
                    j++;
                }
                else if (c == '@' && j < n && sql[j] == '@')
                {
                    j++; while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_')) j++;
                    r.Add(new Tok(T.Parola, sql.Substring(i, j - i)));
                }
                else if (c == '@' || c == '?')
                {
                    if (c == '@') while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_')) j++;
                    r.Add(new Tok(T.Parametro, sql.Substring(i, j - i)));
                }
                else if (char.IsDigit(c))
                {
                    while (j < n && (char.IsDigit(sql[j]) || (sql[j] == '.' && j + 1 < n && char.IsDigit(sql[j + 1])))) j++;
                    r.Add(new Tok(T.Numero, sql.Substring(i, j - i)));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (j < n && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_')) j++;
                    r.Add(new Tok(T.Parola, sql.Substring(i, j - i)));
                }
                else
                {
                    if ((c == '<' || c == '>' || c == '!') && j < n && (sql[j] == '=' || (c == '<' && sql[j] == '>'))) j++;
                    r.Add(new Tok(T.Simbolo, sql.Substring(i, j - i)));
                }
                i = j;
            }
            return r;
        }

        // Parameters bind by position to the distinct @names in order of first appearance ("?" each new).
        internal static Dictionary<string, int> MappaParametri(List<Tok> toks)
        {
            var mappa = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            // Jet takes a name it does not know as a parameter: in VALUES (…) every bare name is one.
            int v = toks.FindIndex(t => t.E("VALUES"));
            for (int i = v + 2, livello = 1; v >= 0 && v + 1 < toks.Count && toks[v + 1].S("(") && i < toks.Count && livello > 0; i++)
            {
                if (toks[i].S("(")) livello++;
                if (toks[i].S(")")) livello--;
                if (toks[i].Tipo == T.Parola && !Delimitatori.Contains(toks[i].Testo) && !toks[i].E("NULL") && !toks[i].E("TRUE") && !toks[i].E("FALSE")
                    && !toks[i].Testo.StartsWith("@") && !(i + 1 < toks.Count && (toks[i + 1].S("(") || toks[i + 1].S("."))))
                    toks[i] = new Tok(T.Parametro, "@" + toks[i].Testo);
            }
            foreach (var t in toks)
                if (t.Tipo == T.Parametro)
                {
                    string nome = t.Testo == "?" ? "?" + mappa.Count : t.Testo;
                    if (!mappa.ContainsKey(nome)) mappa[nome] = mappa.Count;
                    if (t.Testo == "?") t.Testo = nome;
                }
            return mappa;
        }

        // Jet statement -> SQLite statements (usually one).
        internal static List<string> Traduci(List<Tok> toks, Dictionary<string, int> mappa)
        {
            foreach (var t in toks)
                if (t.Tipo == T.Parametro) t.Testo = "@p" + mappa[t.Testo];
            var istruzioni = new List<string>();
            // ALTER TABLE t DROP COLUMN a, b: SQLite drops one column a statement.
            if (toks.Count > 5 && toks[0].E("ALTER") && toks[3].E("DROP") && toks[4].E("COLUMN"))
            {
                for (int i = 5; i < toks.Count; i += 2)
                    istruzioni.Add("ALTER TABLE " + Testo(toks[2]) + " DROP COLUMN " + Testo(toks[i]));
                return istruzioni;
            }
            if (toks.Count > 1 && toks[0].E("DELETE") && toks[1].S("*")) toks.RemoveAt(1);
            int k = 0;
            var albero = Raggruppa(toks, ref k);
            if (toks.Count > 3 && (toks[0].E("CREATE") || toks[0].E("ALTER")) && toks[1].E("TABLE")) TipiDDL(albero);
            else Riscrivi(albero);
            var sb = new StringBuilder();
            Scrivi(albero, sb);
            istruzioni.Add(sb.ToString());
            return istruzioni;
        }

        static List<Tok> Raggruppa(List<Tok> toks, ref int k)
        {
            var r = new List<Tok>();
            while (k < toks.Count)
            {
                var t = toks[k++];
                if (t.S(")")) break;
                if (t.S("(")) { var g = new Tok(T.Gruppo, ""); g.Figli = Raggruppa(toks, ref k); r.Add(g); }
                else r.Add(t);
            }
            return r;
        }

        // Jet's column types in CREATE TABLE / ALTER TABLE … ADD, as the declared types that give Jet's values.
        static readonly Dictionary<string, string> TipiJet = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            { "COUNTER", "INTEGER PRIMARY KEY AUTOINCREMENT" }, { "AUTOINCREMENT", "INTEGER PRIMARY KEY AUTOINCREMENT" },
            { "LONG", "INT" }, { "INTEGER", "INT" }, { "INT", "INT" }, { "SHORT", "SMALLINT" }, { "SMALLINT", "SMALLINT" },
            { "BYTE", "TINYINT" }, { "TINYINT", "TINYINT" }, { "BIT", "BIT" }, { "YESNO", "BIT" }, { "LOGICAL", "BIT" },
            { "DATETIME", "DATETIME" }, { "DATE", "DATETIME" }, { "TIME", "DATETIME" }, { "DOUBLE", "DOUBLE" }, { "FLOAT", "DOUBLE" },
            { "SINGLE", "REAL" }, { "REAL", "REAL" }, { "CURRENCY", "CURRENCY" }, { "MONEY", "CURRENCY" },
            { "TEXT", "TEXT" }, { "VARCHAR", "TEXT" }, { "CHAR", "TEXT" }, { "MEMO", "MEMO" }, { "LONGTEXT", "MEMO" } };

        static void TipiDDL(List<Tok> l)
        {
            var colonne = new List<List<Tok>>();
            int add = l.FindIndex(t => t.E("ADD"));
            var gruppo = l.Find(t => t.Tipo == T.Gruppo);
            if (l[0].E("ALTER") && add > 0)
                colonne.Add(l.GetRange(add + 1 + (add + 1 < l.Count && l[add + 1].E("COLUMN") ? 1 : 0), l.Count - add - 1 - (add + 1 < l.Count && l[add + 1].E("COLUMN") ? 1 : 0)));
            else if (l[0].E("CREATE") && gruppo != null)
            {
                colonne.Add(new List<Tok>());
                foreach (var t in gruppo.Figli) if (t.S(",")) colonne.Add(new List<Tok>()); else colonne[colonne.Count - 1].Add(t);
            }
            bool contatore = false;
            foreach (var c in colonne)
            {
                string tipo;
                if (c.Count < 2 || c[0].E("CONSTRAINT") || c[0].E("PRIMARY") || !TipiJet.TryGetValue(c[1].Testo, out tipo)) continue;
                if (tipo.StartsWith("INTEGER PRIMARY") && l[0].E("ALTER")) tipo = "INT";
                contatore |= tipo.StartsWith("INTEGER PRIMARY");
                if (tipo.StartsWith("INTEGER PRIMARY")) c.RemoveAll(t => t.E("PRIMARY") || t.E("KEY"));
                c[1] = new Tok(T.Parola, tipo);
                if (tipo == "BIT" && !c.Exists(t => t.E("DEFAULT"))) c.Insert(2, new Tok(T.Parola, "DEFAULT 0")); // Yes/No is never Null
                if (tipo == "TEXT" || tipo == "MEMO") c.Insert(c.Count > 2 && c[2].Tipo == T.Gruppo ? 3 : 2, new Tok(T.Parola, "COLLATE NOCASE"));
            }
            if (gruppo != null && l[0].E("CREATE"))
            {
                gruppo.Figli.Clear();
                foreach (var c in colonne)
                    if (!(contatore && c.Exists(t => t.E("PRIMARY")))) { if (gruppo.Figli.Count > 0) gruppo.Figli.Add(new Tok(T.Simbolo, ",")); gruppo.Figli.AddRange(c); }
            }
            else if (add > 0) { l.RemoveRange(add + 1, l.Count - add - 1); l.AddRange(colonne[0]); }
        }

        static readonly HashSet<string> Delimitatori = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "ON", "AS", "BY", "ORDER", "GROUP", "HAVING", "LIKE", "IS",
            "IN", "BETWEEN", "THEN", "ELSE", "WHEN", "CASE", "END", "SET", "VALUES", "INTO", "JOIN", "LEFT", "RIGHT",
            "INNER", "OUTER", "UNION", "ALL", "DISTINCT", "ASC", "DESC", "LIMIT", "TOP", "INSERT", "UPDATE", "DELETE" };

        static void Riscrivi(List<Tok> l)
        {
            foreach (var t in l) if (t.Tipo == T.Gruppo) Riscrivi(t.Figli);
            for (int i = 0; i < l.Count; i++)
            {
                var t = l[i];
                if (t.Tipo == T.Data) { l[i] = new Tok(T.Stringa, DataJet(t.Testo)); continue; }
                if (t.Tipo != T.Parola || (i > 0 && l[i - 1].S("."))) continue;
                bool funzione = i + 1 < l.Count && l[i + 1].Tipo == T.Gruppo;
                if (t.E("TRUE") && !funzione) l[i] = new Tok(T.Numero, "1");
                else if (t.E("FALSE") && !funzione) l[i] = new Tok(T.Numero, "0");
                else if (t.E("DISTINCTROW")) t.Testo = "DISTINCT";
                else if (t.E("@@IDENTITY")) t.Testo = "last_insert_rowid()";
                else if (t.E("ISNULL") && funzione)
                {
                    // ISNULL(x) -> ((x) IS NULL)
                    var g = new Tok(T.Gruppo, "") { Figli = new List<Tok> { l[i + 1], new Tok(T.Parola, "IS"), new Tok(T.Parola, "NULL") } };
                    l[i] = g; l.RemoveAt(i + 1);
                }
            }
            // SELECT [DISTINCT] TOP n … -> SELECT [DISTINCT] … LIMIT n
            for (int i = 0; i + 2 < l.Count; i++)
                if (l[i].E("TOP") && l[i + 1].Tipo == T.Numero && i > 0 && (l[i - 1].E("SELECT") || l[i - 1].E("DISTINCT")))
                {
                    string n = l[i + 1].Testo;
                    l.RemoveRange(i, 2);
                    l.Add(new Tok(T.Parola, "LIMIT")); l.Add(new Tok(T.Numero, n));
                    break;
                }
            // UNION: SQLite takes ORDER BY only after the last SELECT.
            for (int i = 0; i < l.Count; i++)
                if (l[i].E("ORDER") && i + 1 < l.Count && l[i + 1].E("BY"))
                {
                    int u = i; while (u < l.Count && !l[u].E("UNION")) u++;
                    if (u < l.Count) { l.RemoveRange(i, u - i); i--; }
                }
            // a + b -> JETADD(a, b): Jet's + joins strings and adds numbers.
            int inizio = 0;
            for (int i = 0; i <= l.Count; i++)
            {
                if (i < l.Count && !(l[i].Tipo == T.Simbolo && (l[i].Testo == "," || l[i].Testo == ";" || l[i].Testo == "=" || l[i].Testo.StartsWith("<") || l[i].Testo.StartsWith(">") || l[i].Testo == "!="))
                    && !(l[i].Tipo == T.Parola && Delimitatori.Contains(l[i].Testo))) continue;
                i -= Somme(l, inizio, i);
                inizio = i + 1;
            }
        }

        static bool Operatore(Tok t) { return t.Tipo == T.Simbolo && "+-*/\\".Contains(t.Testo); }

        // Rewrites the additive chain in l[da..a) when it holds a binary +; returns how many items it removed.
        static int Somme(List<Tok> l, int da, int a)
        {
            bool piu = false;
            for (int i = da + 1; i < a; i++) if (l[i].S("+") && !Operatore(l[i - 1])) piu = true;
            if (!piu) return 0;
            var acc = new List<Tok>();
            string op = null;
            var termine = new List<Tok>();
            for (int i = da; i <= a; i++)
            {
                bool binario = i < a && (l[i].S("+") || l[i].S("-")) && termine.Count > 0 && !Operatore(termine[termine.Count - 1]);
                if (i < a && !binario) { termine.Add(l[i]); continue; }
                if (op == null) acc = termine;
                else if (op == "-") { acc.Add(new Tok(T.Simbolo, "-")); acc.AddRange(termine); }
                else
                {
                    var g = new Tok(T.Gruppo, "") { Figli = new List<Tok>(acc) };
                    g.Figli.Add(new Tok(T.Simbolo, ","));
                    g.Figli.AddRange(termine);
                    acc = new List<Tok> { new Tok(T.Parola, "JETADD"), g };
                }
                if (i < a) { op = l[i].Testo; termine = new List<Tok>(); }
            }
            l.RemoveRange(da, a - da);
            l.InsertRange(da, acc);
            return (a - da) - acc.Count;
        }

        static void Scrivi(List<Tok> l, StringBuilder sb)
        {
            foreach (var t in l)
            {
                if (sb.Length > 0 && t.Tipo != T.Gruppo && !t.S(",") && !t.S(".") && sb[sb.Length - 1] != '.' && sb[sb.Length - 1] != '(') sb.Append(' ');
                if (t.Tipo == T.Gruppo) { sb.Append('('); Scrivi(t.Figli, sb); sb.Append(')'); }
                else sb.Append(Testo(t));
            }
        }

        static string Testo(Tok t)
        {
            switch (t.Tipo)
            {
                case T.Stringa: return "'" + t.Testo.Replace("'", "''") + "'";
                case T.Parentesi: return "[" + t.Testo + "]";
                default: return t.Testo;
            }
        }

        // #2024-3-5 9:7:0# -> '2024-03-05 09:07:00', the form dates are stored in.
        static string DataJet(string testo)
        {
            string[] formati = { "yyyy-M-d H:m:s", "yyyy-M-d", "M/d/yyyy H:m:s", "M/d/yyyy" };
            DateTime d;
            if (DateTime.TryParseExact(testo.Trim(), formati, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d.ToString(FormatoData, CultureInfo.InvariantCulture);
            return testo;
        }

        static readonly Regex DataTesto = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}:\d{2})?$");

        // Value as Jet gives it: Long as Int32, dates as DateTime.
        internal static object Valore(object v, bool senzaTipo)
        {
            if (v is long)
            {
                long l = (long)v;
                if (l >= int.MinValue && l <= int.MaxValue) return (int)l;
            }
            else if (senzaTipo && v is string && DataTesto.IsMatch((string)v))
                return DateTime.Parse((string)v, CultureInfo.InvariantCulture);
            return v;
        }

        // Parameter value in the form SQLite stores and compares.
        internal static object ValoreParametro(object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (v is DateTime) return ((DateTime)v).ToString(FormatoData, CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is Enum) return Convert.ToInt64(v);
            if (v is decimal || v is float) return Convert.ToDouble(v);
            return v;
        }

        static DateTime? Data(object v)
        {
            if (v is DateTime) return (DateTime)v;
            DateTime d;
            if (v is string && DateTime.TryParse((string)v, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return null;
        }

        [Sqlite.SqliteFunction(Name = "JETADD", Arguments = 2, FuncType = Sqlite.FunctionType.Scalar)]
        internal class JetAdd : Sqlite.SqliteFunction
        {
            public override object Invoke(object[] a)
            {
                if (a[0] == null || a[0] is DBNull || a[1] == null || a[1] is DBNull) return DBNull.Value;
                double x, y;
                bool nx = !(a[0] is string) || double.TryParse((string)a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x);
                bool ny = !(a[1] is string) || double.TryParse((string)a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
                if ((a[0] is string && a[1] is string) || !nx || !ny) return Convert.ToString(a[0], CultureInfo.InvariantCulture) + Convert.ToString(a[1], CultureInfo.InvariantCulture);
                if (a[0] is long && a[1] is long) return (long)a[0] + (long)a[1];
                return Convert.ToDouble(a[0], CultureInfo.InvariantCulture) + Convert.ToDouble(a[1], CultureInfo.InvariantCulture);
            }
        }

        [Sqlite.SqliteFunction(Name = "LEN", Arguments = 1, FuncType = Sqlite.FunctionType.Scalar)]
        internal class JetLen : Sqlite.SqliteFunction
        {
            public override object Invoke(object[] a) { return a[0] == null || a[0] is DBNull ? (object)DBNull.Value : Convert.ToString(a[0], CultureInfo.InvariantCulture).Length; }
        }

        [Sqlite.SqliteFunction(Name = "YEAR", Arguments = 1, FuncType = Sqlite.FunctionType.Scalar)]
        internal class JetYear : Sqlite.SqliteFunction
        {
            public override object Invoke(object[] a) { var d = Data(a[0]); return d == null ? (object)DBNull.Value : d.Value.Year; }
        }

        [Sqlite.SqliteFunction(Name = "DATEVALUE", Arguments = 1, FuncType = Sqlite.FunctionType.Scalar)]
        internal class JetDateValue : Sqlite.SqliteFunction
        {
            public override object Invoke(object[] a) { var d = Data(a[0]); return d == null ? (object)DBNull.Value : d.Value.Date.ToString(FormatoData, CultureInfo.InvariantCulture); }
        }

        [Sqlite.SqliteFunction(Name = "TIMEVALUE", Arguments = 1, FuncType = Sqlite.FunctionType.Scalar)]
        internal class JetTimeValue : Sqlite.SqliteFunction
        {
            public override object Invoke(object[] a) { var d = Data(a[0]); return d == null ? (object)DBNull.Value : new DateTime(1899, 12, 30).Add(d.Value.TimeOfDay).ToString(FormatoData, CultureInfo.InvariantCulture); }
        }
    }
}
