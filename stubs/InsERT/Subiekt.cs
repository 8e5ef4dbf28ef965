// Stand-in for the ERP program's automation objects (InsERT), not the program: only the members
// that SGTHelper calls, working over the same database as the ADODB replacement (schema.sql).
using System.Collections.Generic;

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

        internal List<object[]> Wiersze(string sql, params object[] wartosci) => Baza.Wiersze(sql, wartosci, out _);

        internal int Wykonaj(string sql, params object[] wartosci) => Baza.Wykonaj(sql, wartosci);
    }
}
