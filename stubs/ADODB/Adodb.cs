// Replacement for the ADODB COM library (ActiveX Data Objects): only the members that SGTHelper
// and the InsERT stand-in call, handing on to Npgsql and PostgreSQL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;

namespace ADODB
{
    public enum CursorLocationEnum { adUseClient = 3 }
    public enum CursorTypeEnum { adOpenUnspecified = -1, adOpenStatic = 3 }
    public enum LockTypeEnum { adLockUnspecified = -1, adLockReadOnly = 1 }
    public enum CommandTypeEnum { adCmdText = 1 }
    public enum DataTypeEnum { adInteger = 3, adVarChar = 200 }
    public enum ParameterDirectionEnum { adParamInput = 1 }
    public enum ExecuteOptionEnum { adExecuteNoRecords = 128 }

    public class Connection
    {
        /// <summary>
        /// The one setting of the database: SUBIEKT_DB, else the local server.
        /// </summary>
        public string ConnectionString { get; set; } = Environment.GetEnvironmentVariable("SUBIEKT_DB")
            ?? "Host=localhost;Database=subiekt;Username=subiekt;Password=subiekt";

        internal NpgsqlConnection Polaczenie;

        /// <summary>
        /// Only a non-empty ConnectionString argument is used; UserID, Password and Options are
        /// ignored, whereas ADO passes them to the provider.
        /// </summary>
        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (ConnectionString != "")
                this.ConnectionString = ConnectionString;
            Polaczenie = new NpgsqlConnection(this.ConnectionString);
            Polaczenie.Open();
        }

        /// <summary>
        /// Runs a query with $1, $2... bound to the values and reads all its rows at once.
        /// </summary>
        internal List<object[]> Wiersze(string sql, IEnumerable<object> wartosci, out string[] nazwy)
        {
            var wiersze = new List<object[]>();
            using (var cmd = Polecenie(sql, wartosci))
            using (var reader = cmd.ExecuteReader())
            {
                nazwy = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray();
                while (reader.Read())
                {
                    var wiersz = new object[reader.FieldCount];
                    reader.GetValues(wiersz);
                    wiersze.Add(wiersz);
                }
            }
            return wiersze;
        }

        internal int Wykonaj(string sql, IEnumerable<object> wartosci)
        {
            using (var cmd = Polecenie(sql, wartosci))
                return cmd.ExecuteNonQuery();
        }

        private NpgsqlCommand Polecenie(string sql, IEnumerable<object> wartosci)
        {
            var cmd = new NpgsqlCommand(sql, Polaczenie);
            foreach (var w in wartosci)
                cmd.Parameters.Add(new NpgsqlParameter { Value = w ?? DBNull.Value });
            return cmd;
        }
    }

    /// <summary>
    /// Always ADO's client cursor: Open runs the query and keeps all its rows, so the connection's
    /// one reader is free again at once.
    /// </summary>
    public class Recordset
    {
        private string[] nazwy;
        private List<object[]> wiersze;
        private int pozycja;

        public CursorLocationEnum CursorLocation { get; set; }
        public int State { get; private set; }

        /// <summary>
        /// CursorType, LockType, Options and CursorLocation are ignored, and Source must be an SQL
        /// string, whereas ADO can also open a Command object or a table name given as Source.
        /// </summary>
        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified,
            LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1)
        {
            wiersze = ((Connection)ActiveConnection).Wiersze((string)Source, new object[0], out nazwy);
            pozycja = 0;
            State = 1;
        }

        public bool EOF => pozycja >= wiersze.Count;

        public void MoveNext() => pozycja++;

        public void Close()
        {
            wiersze = null;
            State = 0;
        }

        public Fields Fields => new Fields(nazwy, wiersze[pozycja]);
    }

    public class Fields
    {
        private readonly string[] nazwy;
        private readonly object[] wartosci;

        internal Fields(string[] nazwy, object[] wartosci)
        {
            this.nazwy = nazwy;
            this.wartosci = wartosci;
        }

        /// <summary>
        /// Finds the column whatever its case; NULL comes back as DBNull.Value.
        /// </summary>
        public Field this[string nazwa]
        {
            get
            {
                int i = Array.FindIndex(nazwy, n => string.Equals(n, nazwa, StringComparison.OrdinalIgnoreCase));
                if (i < 0)
                    throw new IndexOutOfRangeException("Brak kolumny " + nazwa);
                return new Field(wartosci[i]);
            }
        }
    }

    public class Field
    {
        internal Field(object value) => Value = value;
        public object Value { get; }
    }

    public class Parameter
    {
        public object Value { get; set; }
    }

    public class Parameters : IEnumerable
    {
        private readonly List<Parameter> lista = new List<Parameter>();
        public void Append(object Object) => lista.Add((Parameter)Object);
        public IEnumerator GetEnumerator() => lista.GetEnumerator();
    }

    public class Command
    {
        public Connection ActiveConnection { get; set; }
        public string CommandText { get; set; }
        public CommandTypeEnum CommandType { get; set; }
        public Parameters Parameters { get; } = new Parameters();

        /// <summary>
        /// Only Value is kept, whereas ADO's Parameter also keeps the name, type, direction and
        /// size given here.
        /// </summary>
        public Parameter CreateParameter(string Name, DataTypeEnum Type, ParameterDirectionEnum Direction, int Size, object Value)
            => new Parameter { Value = Value };

        /// <summary>
        /// Binds the ? placeholders outside quotes to the parameters, in order.
        /// </summary>
        public void Execute(out object RecordsAffected, ref object Parameters, int Options = -1)
        {
            int n = 0;
            string sql = Regex.Replace(CommandText, @"'[^']*'|\?", m => m.Value == "?" ? "$" + ++n : m.Value);
            // The Parameters argument is ignored and nothing is returned, whereas ADO's Execute
            // uses a passed array of values in place of the appended parameters and returns a
            // Recordset.
            RecordsAffected = ActiveConnection.Wykonaj(sql, this.Parameters.Cast<Parameter>().Select(p => p.Value));
        }
    }
}
