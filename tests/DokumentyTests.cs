/*
 * Runs SGTHelper's document functions against the shared BazaTests.Conn database and checks the
 * result both through SGTHelper and through raw stock queries. xUnit builds a new instance for
 * each test, so the constructor binds the helper to a fresh session every time. Each test that
 * creates an RW or PW deletes it at the end, so stock levels and document counts return to where
 * they started. One test closes the helper's connections, and the next constructor reopens them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SGTHelper's document functions through the ERP stand-in; kit 3 is 2 m of DESKA (id 1) and 1 op of
    /// WKRETY (id 2).
    /// </summary>
    public class DokumentyTests
    {
        private static readonly DateTime Data = new DateTime(2026, 12, 13);

        public DokumentyTests()
        {
            // This has to run before every test, because CzyPoprawnyNIP_NipPodmiotuLubDemo closes
            // the helper's connections with ZamknijPolaczenia.
            SGTHelper.UstawHelper(new Subiekt(BazaTests.Conn, 1), BazaTests.Conn);
        }

        /// <summary>
        /// Reads the st_Stan column from the first row of the query, as a decimal, straight from
        /// the database, so stock changes are checked apart from SGTHelper.
        /// </summary>
        private static decimal Stan(string query)
        {
            var rs = new ADODB.Recordset();
            rs.Open(query, BazaTests.Conn);
            decimal stan = (decimal)rs.Fields["st_Stan"].Value;
            rs.Close();
            return stan;
        }

        /// <summary>
        /// Counts documents of kind 12 dated exactly Data; the failed-RW test compares this count
        /// before and after.
        /// </summary>
        private static int LiczbaRW() => SGTHelper.PobierzDokumenty(new List<int> { 12 }, Data, Data, 1).Count;

        [Fact]
        public void UtworzRW_Skladnikow_IloscRazyKompletyWJednostkachSkladnikow()
        {
            decimal deska = Stan("SELECT st_Stan FROM tw_Stan WHERE st_TowId = 1 AND st_MagId = 1");

            // Kit 3, 5 kits, category 2: 5 × 2 m of DESKA gives 10 m, and 5 × 1 op of WKRETY gives
            // 5 op, one line per component.
            int id = SGTHelper.UtworzRW_Skladnikow(3, 5, 2, Data, "Kompletacja", false);
            SuDokument rw = SGTHelper.PobierzDokument(id);

            Assert.Equal(new[] { (1, "m", 10m), (2, "op", 5m) }, rw.Pozycje.Lista.Select(p => (p.TowarId, p.Jm, p.IloscJm)));
            Assert.Equal(Data, rw.DataWystawienia);
            Assert.Equal("Kompletacja", rw.Uwagi);
            Assert.Equal(2, rw.KategoriaId);
            // Saving the RW takes the 10 m off DESKA's stock in warehouse 1.
            Assert.Equal(deska - 10, Stan("SELECT st_Stan FROM tw_Stan WHERE st_TowId = 1 AND st_MagId = 1"));
            SGTHelper.UsunDokument(id);
        }

        [Fact]
        public void UtworzRW_Skladnikow_BrakiWKomunikacieINicNieZapisane()
        {
            int przed = LiczbaRW();

            // With 100 kits, the components needed exceed stock, so the call throws instead of
            // returning an id.
            var e = Assert.Throws<Exception>(() => SGTHelper.UtworzRW_Skladnikow(3, 100, 0, Data, "", false));

            // The date and amounts are formatted with the current culture, four decimals each, and
            // every shortage ends in " | ", so the check matches however the test machine is set
            // up.
            Assert.Contains("BRAKI na dzień " + Data.ToShortDateString() + ": ", e.Message);
            Assert.Contains("DESKA-" + 180m.ToString("0.0000") + " m | ", e.Message);
            Assert.Contains("WKRETY-" + 92m.ToString("0.0000") + " op | ", e.Message);
            // An unchanged count shows that a refused RW leaves no partial document behind.
            Assert.Equal(przed, LiczbaRW());
        }

        [Fact]
        public void UtworzPW_Kompletu_JednostkaIloscIWartosc()
        {
            // Category 0 and an explicit net value of 400; the PW holds one line of 5 kpl of kit
            // 3.
            int id = SGTHelper.UtworzPW_Kompletu(3, 5, "kpl", 0, Data, "", 400m, false);
            SuDokument pw = SGTHelper.PobierzDokument(id);

            Assert.Equal(new[] { (3, "kpl", 5m) }, pw.Pozycje.Lista.Select(p => (p.TowarId, p.Jm, p.IloscJm)));
            Assert.Equal(400m, pw.WartoscNetto);
            Assert.Equal(0, pw.KategoriaId);
            SGTHelper.UsunDokument(id);
        }

        [Fact]
        public void WartoscNettoRW_WgCenZakupu_ZeroGdyBrakDokumentu()
        {
            int id = SGTHelper.UtworzRW_Skladnikow(3, 5, 0, Data, "", false);

            // Valued at purchase prices: 10 m × 30 plus 5 op × 12.5 gives 362.5.
            Assert.Equal(10 * 30m + 5 * 12.5m, SGTHelper.WartoscNettoRW(id));
            SGTHelper.UsunDokument(id);
            // For an id with no document, the value is 0 rather than an exception.
            Assert.Equal(0m, SGTHelper.WartoscNettoRW(id));
        }

        [Fact]
        public void UsunDokument_UsuwaIOddajeStan()
        {
            decimal wkrety = Stan("SELECT st_Stan FROM tw_Stan WHERE st_TowId = 2 AND st_MagId = 1");
            int id = SGTHelper.UtworzRW_Skladnikow(3, 5, 0, Data, "", false);

            SGTHelper.UsunDokument(id);

            // Looking up a deleted id throws ArgumentException.
            Assert.Throws<ArgumentException>(() => SGTHelper.PobierzDokument(id));
            Assert.Equal(wkrety, Stan("SELECT st_Stan FROM tw_Stan WHERE st_TowId = 2 AND st_MagId = 1"));
        }

        [Fact]
        public void ZmienSkutekDokumentu_Wywoluje_IdPonizej1Pomijane()
        {
            // Document 5 becomes Wywolany; ids 0 and -1 are skipped without throwing.
            SGTHelper.ZmienSkutekDokumentu(5);
            SGTHelper.ZmienSkutekDokumentu(0);
            SGTHelper.ZmienSkutekDokumentu(-1);

            Assert.Equal(SubiektDokumentStatusEnum.gtaSubiektDokumentStatusWywolany, SGTHelper.PobierzDokument(5).StatusDokumentu);
        }

        [Fact]
        public void CzyPoprawnyNIP_NipPodmiotuLubDemo()
        {
            // The same number is accepted with or without dashes, and so is "demo".
            Assert.True(SGTHelper.CzyPoprawnyNIP("1234563218"));
            Assert.True(SGTHelper.CzyPoprawnyNIP("123-456-32-18"));
            Assert.True(SGTHelper.CzyPoprawnyNIP("demo"));
            Assert.False(SGTHelper.CzyPoprawnyNIP("5260001246"));
            Assert.False(SGTHelper.CzyPoprawnyNIP(null));
            // With the connections closed, even the number accepted above is rejected.
            SGTHelper.ZamknijPolaczenia();
            Assert.False(SGTHelper.CzyPoprawnyNIP("1234563218"));
        }
    }
}
