// Stand-in for the ERP program's automation objects (InsERT), not the program: only the members
// that SGTHelper calls, working over the same database as the ADODB replacement (schema.sql).
using System;
using System.Collections.Generic;
using Npgsql;

namespace InsERT
{
    public enum SubiektDokumentStatusEnum { gtaSubiektDokumentStatusWywolany = 1 }

    public class KontrahenciManager { }

    public class DanePodmiotu
    {
        public string NIP { get; internal set; }
    }

    public class Subiekt
    {
        internal readonly ADODB.Connection Baza;
        /// <summary>
        /// The current warehouse: new documents go there.
        /// </summary>
        internal readonly int MagazynId;

        public Subiekt(ADODB.Connection baza, int magazynId)
        {
            Baza = baza;
            MagazynId = magazynId;
            KontrahenciManager = new KontrahenciManager();
            SuDokumentyManager = new SuDokumentyManager(this);
            TowaryManager = new TowaryManager(this);
        }

        public KontrahenciManager KontrahenciManager { get; }
        public SuDokumentyManager SuDokumentyManager { get; }
        public TowaryManager TowaryManager { get; }

        public DanePodmiotu DanePodmiotu => new DanePodmiotu { NIP = (string)Wiersze("SELECT pd_NIP FROM pd_Podmiot")[0][0] };

        internal List<object[]> Wiersze(string sql, params object[] wartosci)
        {
            var wiersze = new List<object[]>();
            using (var cmd = Polecenie(sql, wartosci))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var wiersz = new object[reader.FieldCount];
                    reader.GetValues(wiersz);
                    wiersze.Add(wiersz);
                }
            }
            return wiersze;
        }

        internal int Wykonaj(string sql, params object[] wartosci)
        {
            using (var cmd = Polecenie(sql, wartosci))
                return cmd.ExecuteNonQuery();
        }

        private NpgsqlCommand Polecenie(string sql, object[] wartosci)
        {
            var cmd = new NpgsqlCommand(sql, Baza.Polaczenie);
            foreach (var w in wartosci)
                cmd.Parameters.Add(new NpgsqlParameter { Value = w ?? DBNull.Value });
            return cmd;
        }
    }
}
