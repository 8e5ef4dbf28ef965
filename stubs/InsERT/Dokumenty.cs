// Stand-in for the ERP program's documents (InsERT): RW and PW documents with their positions,
// saved to dok__Dokument and dok_Pozycja, moving the warehouse's stock in tw_Stan.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace InsERT
{
    public class SuDokumentyManager
    {
        internal const int TypRW = 12, TypPW = 13;
        private readonly Subiekt sub;

        internal SuDokumentyManager(Subiekt sub) => this.sub = sub;

        public SuDokument DodajRW() => new SuDokument(sub, TypRW, sub.MagazynId);

        public SuDokument DodajPW() => new SuDokument(sub, TypPW, sub.MagazynId);

        public SuDokument WczytajDokument(int id) => Wczytaj(id);

        public SuDokument Wczytaj(int id)
        {
            var naglowek = sub.Wiersze("SELECT dok_Typ, dok_MagId, dok_DataWyst, dok_Uwagi, dok_KatId, dok_Status, dok_WartNetto " +
                "FROM dok__Dokument WHERE dok_Id = $1", id);
            if (naglowek.Count == 0)
                throw new ArgumentException("Nie ma dokumentu o identyfikatorze " + id);
            var w = naglowek[0];
            var dok = new SuDokument(sub, (int)w[0], (int)w[1])
            {
                Identyfikator = id,
                DataWystawienia = (DateTime)w[2],
                Uwagi = w[3] as string,
                KategoriaId = w[4] as int? ?? 0,
                StatusDokumentu = (SubiektDokumentStatusEnum)(int)w[5],
                WartoscNetto = (decimal)w[6]
            };
            foreach (var p in sub.Wiersze("SELECT ob_TowId, ob_Jm, ob_Ilosc, ob_WartNetto FROM dok_Pozycja WHERE ob_DokId = $1 ORDER BY ob_Id", id))
                dok.Pozycje.Lista.Add(new SuPozycja { TowarId = (int)p[0], Jm = (string)p[1], IloscJm = (decimal)p[2], WartoscNettoPoRabacie = (decimal)p[3] });
            return dok;
        }

        /// <summary>
        /// Records on the saved document that its stock effect was invoked.
        /// </summary>
        public void SkutekMagazynowyWywolaj(int id)
        {
            if (sub.Wykonaj("UPDATE dok__Dokument SET dok_Status = $1 WHERE dok_Id = $2",
                    (int)SubiektDokumentStatusEnum.gtaSubiektDokumentStatusWywolany, id) == 0)
                throw new ArgumentException("Nie ma dokumentu o identyfikatorze " + id);
        }
    }

    public class SuDokument
    {
        private readonly Subiekt sub;
        private readonly int typ;
        private readonly int magazynId;

        internal SuDokument(Subiekt sub, int typ, int magazynId)
        {
            this.sub = sub;
            this.typ = typ;
            this.magazynId = magazynId;
            Pozycje = new SuPozycje(sub);
        }

        public SuPozycje Pozycje { get; }
        public bool PominAsortymentPowiazany { get; set; }
        public DateTime DataWystawienia { get; set; } = DateTime.Today;
        public string Uwagi { get; set; }
        public int KategoriaId { get; set; }
        public SubiektDokumentStatusEnum StatusDokumentu { get; set; }
        public SuBraki PozycjeBrakujace { get; } = new SuBraki();
        public int Identyfikator { get; internal set; }
        public decimal WartoscNetto { get; internal set; }

        private bool RW => typ == SuDokumentyManager.TypRW;

        /// <summary>
        /// RW positions are valued at the product's purchase price; a PW position at its
        /// WartoscNettoPoRabacie when set, else the same way.
        /// </summary>
        public void Przelicz()
        {
            WartoscNetto = Pozycje.Lista.Sum(p => p.Wartosc(RW));
        }

        /// <summary>
        /// An RW with a product short in the warehouse is not saved: PozycjeBrakujace lists the
        /// shortages and this throws.
        /// </summary>
        public void Zapisz()
        {
            if (RW)
            {
                PozycjeBrakujace.Lista.Clear();
                foreach (var towar in Pozycje.Lista.GroupBy(p => p.TowarId))
                {
                    var stan = sub.Wiersze("SELECT st_Stan FROM tw_Stan WHERE st_TowId = $1 AND st_MagId = $2", towar.Key, magazynId);
                    decimal brak = towar.Sum(p => p.IloscJm) - (stan.Count > 0 ? (decimal)stan[0][0] : 0);
                    if (brak > 0)
                        PozycjeBrakujace.Lista.Add(new SuBrak { TowarSymbol = towar.First().Symbol, Brak = brak, Jm = towar.First().Jm });
                }
                if (PozycjeBrakujace.Lista.Count > 0)
                    throw new InvalidOperationException("Niewystarczająca ilość towaru na magazynie. ");
            }
            Przelicz();
            long numer = (long)sub.Wiersze("SELECT count(*) + 1 FROM dok__Dokument WHERE dok_Typ = $1", typ)[0][0];
            Identyfikator = (int)sub.Wiersze("INSERT INTO dok__Dokument (dok_Typ, dok_MagId, dok_NrPelny, dok_DataWyst, dok_Uwagi, " +
                "dok_KatId, dok_Status, dok_WartNetto, dok_WartBrutto) VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $8) RETURNING dok_Id",
                typ, magazynId, (RW ? "RW " : "PW ") + numer + "/" + DataWystawienia.Year, DataWystawienia, Uwagi,
                KategoriaId > 0 ? (object)KategoriaId : null, (int)StatusDokumentu, WartoscNetto)[0][0];
            foreach (var p in Pozycje.Lista)
            {
                sub.Wykonaj("INSERT INTO dok_Pozycja (ob_DokId, ob_TowId, ob_Jm, ob_Ilosc, ob_WartNetto) VALUES ($1, $2, $3, $4, $5)",
                    Identyfikator, p.TowarId, p.Jm, p.IloscJm, p.Wartosc(RW));
                ZmienStan(p.TowarId, RW ? -p.IloscJm : p.IloscJm);
            }
        }

        /// <summary>
        /// Deletes the saved document and its positions and gives its stock change back.
        /// </summary>
        public void Usun(bool pytaj)
        {
            foreach (var p in Pozycje.Lista)
                ZmienStan(p.TowarId, RW ? p.IloscJm : -p.IloscJm);
            sub.Wykonaj("DELETE FROM dok__Dokument WHERE dok_Id = $1", Identyfikator);
        }

        /// <summary>
        /// Nothing to release in the stand-in.
        /// </summary>
        public void Zamknij()
        {
        }

        private void ZmienStan(int towarId, decimal zmiana)
        {
            sub.Wykonaj("INSERT INTO tw_Stan VALUES ($1, $2, $3) ON CONFLICT (st_TowId, st_MagId) DO UPDATE SET st_Stan = tw_Stan.st_Stan + $3",
                towarId, magazynId, zmiana);
        }
    }

    public class SuPozycje
    {
        private readonly Subiekt sub;
        internal readonly List<SuPozycja> Lista = new List<SuPozycja>();

        internal SuPozycje(Subiekt sub) => this.sub = sub;

        /// <summary>
        /// A position of the product, in the product's unit.
        /// </summary>
        public SuPozycja Dodaj(int towarId)
        {
            var towar = sub.Wiersze("SELECT tw_Symbol, tw_JednMiary, tw_CenaZakupu FROM tw__Towar WHERE tw_Id = $1", towarId);
            if (towar.Count == 0)
                throw new ArgumentException("Nie ma towaru o identyfikatorze " + towarId);
            var pozycja = new SuPozycja { TowarId = towarId, Symbol = (string)towar[0][0], Jm = (string)towar[0][1], Cena = (decimal)towar[0][2] };
            Lista.Add(pozycja);
            return pozycja;
        }
    }

    public class SuPozycja
    {
        internal int TowarId;
        internal string Symbol;
        internal decimal Cena;
        public string Jm { get; set; }
        public decimal IloscJm { get; set; }
        public decimal? WartoscNettoPoRabacie { get; set; }

        internal decimal Wartosc(bool rw) => !rw && WartoscNettoPoRabacie != null ? WartoscNettoPoRabacie.Value : Math.Round(IloscJm * Cena, 2);
    }

    public class SuBraki : IEnumerable<SuBrak>
    {
        internal readonly List<SuBrak> Lista = new List<SuBrak>();
        public bool PomijanieRezerwacji { get; set; }
        public IEnumerator<SuBrak> GetEnumerator() => Lista.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Lista.GetEnumerator();
    }

    public class SuBrak
    {
        public string TowarSymbol { get; internal set; }
        public decimal Brak { get; internal set; }
        public string Jm { get; internal set; }
    }
}
