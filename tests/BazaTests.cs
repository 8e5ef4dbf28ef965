using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// SGTHelper is static: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// SGTHelper's queries on the database that stubs/db.sh makes, joined as the program joins it.
    /// </summary>
    public class BazaTests
    {
        /// <summary>
        /// Static, so it is opened once and kept for the whole run; Open without arguments uses the
        /// default connection string.
        /// </summary>
        internal static readonly ADODB.Connection Conn = Otworz();

        private static ADODB.Connection Otworz()
        {
            var conn = new ADODB.Connection();
            conn.Open();
            return conn;
        }

        public BazaTests()
        {
            // xUnit makes a new instance for each test, so this runs before each one.
            SGTHelper.UstawHelper(new InsERT.Subiekt(Conn, 1), Conn);
        }

        /// <summary>
        /// Reads the int column ido_wartosc from the query's first row; a query with no rows or
        /// without that column makes the read throw.
        /// </summary>
        private static int Licznik(string query)
        {
            var rs = new ADODB.Recordset();
            rs.Open(query, Conn);
            int wartosc = (int)rs.Fields["ido_wartosc"].Value;
            rs.Close();
            return wartosc;
        }

        [Fact]
        public void PobierzDokumenty_TypyMagazynIOkres_WgDaty()
        {
            // Expects only the FS and the WZ in that range, FS first, with "---" as the WZ's
            // Kontrahent text.
            var lista = SGTHelper.PobierzDokumenty(new List<int> { 11, 2 }, new DateTime(2026, 12, 1), new DateTime(2026, 12, 3), 1);

            Assert.Equal(new[] { "FS 1/2026", "WZ 1/2026" }, lista.Select(d => d.Numer));
            Assert.Equal(new[] { "ABC", "---" }, lista.Select(d => d.Kontrahent));
            Assert.Equal(1230m, lista[0].Watrosc);
            Assert.Equal(new DateTime(2026, 12, 1), lista[0].DataWystawienia);
        }

        [Fact]
        public void PobierzDokumenty_StatusyIPustaListaTypow()
        {
            var typy = new List<int> { 2, 3, 11 };
            var okres = new[] { new DateTime(2026, 12, 1), new DateTime(2026, 12, 7) };

            Assert.Contains("PA 1/2026", SGTHelper.PobierzDokumenty(typy, okres[0], okres[1], 1).Select(d => d.Numer));
            // Passing false as the fifth argument drops PA 1/2026, which the default call lists.
            Assert.Equal(new[] { "FS 1/2026", "WZ 1/2026" }, SGTHelper.PobierzDokumenty(typy, okres[0], okres[1], 1, false).Select(d => d.Numer));
            // An empty type list gives an empty result rather than every type.
            Assert.Empty(SGTHelper.PobierzDokumenty(new List<int>(), okres[0], okres[1], 1));
        }

        [Fact]
        public void IdKontrahentaNaFsZUwaga_UwagaDataIKwota()
        {
            Assert.Equal(1, SGTHelper.IdKontrahentaNaFsZUwaga("ZAM-17", new DateTime(2026, 12, 2), 1230m));
        }

        [Fact]
        public void IdKontrahentaNaFsZUwaga_BledyRzucaja()
        {
            // Each failure must throw exactly SystemException: an empty note, the right note a day
            // later, and the right date with another amount, which is reported as one document
            // found.
            var pusta = Assert.Throws<SystemException>(() => SGTHelper.IdKontrahentaNaFsZUwaga("", new DateTime(2026, 12, 2), 1230m));
            Assert.Contains("Puste pole", pusta.Message);
            var pozaOkresem = Assert.Throws<SystemException>(() => SGTHelper.IdKontrahentaNaFsZUwaga("ZAM-17", new DateTime(2026, 12, 3), 1230m));
            Assert.Contains("Nie znaleziono faktury", pozaOkresem.Message);
            var kwota = Assert.Throws<SystemException>(() => SGTHelper.IdKontrahentaNaFsZUwaga("ZAM-17", new DateTime(2026, 12, 2), 1000m));
            Assert.Contains("Znaleziono dokumenty(1)", kwota.Message);
        }

        [Fact]
        public void Dokumenty_ZnajdzWgNrOryg_DokladnyZPrzyrostkiemLubBrak()
        {
            // The second argument picks the exact suffix: 1 gives 5 and 10 gives 6, so "1" does
            // not match "10" as a prefix. -1 means none, which is also the result without the
            // suffix.
            Assert.Equal(5, SGTHelper.Dokumenty_ZnajdzWgNrOryg("F/100/2026", "1"));
            Assert.Equal(6, SGTHelper.Dokumenty_ZnajdzWgNrOryg("F/100/2026", "10"));
            Assert.Equal(-1, SGTHelper.Dokumenty_ZnajdzWgNrOryg("F/100/2026", "2"));
            Assert.Equal(-1, SGTHelper.Dokumenty_ZnajdzWgNrOryg("F/100"));
        }

        [Fact]
        public void PobierzRachunkiPodmiotu_TylkoWlasne()
        {
            var rachunki = SGTHelper.PobierzRachunkiPodmiotu().OrderBy(r => r.Id).ToList();

            Assert.Equal(new[] { "Konto główne", "Konto walutowe" }, rachunki.Select(r => r.Nazwa));
            Assert.Equal(new[] { true, false }, rachunki.Select(r => r.Podstawowy));
        }

        [Fact]
        public void PobierzIdRozrachunku_NierozliczoneZTaKwota()
        {
            // Sorted before comparing, since two ids come back for first argument 1 and their
            // order is not fixed.
            Assert.Equal(new[] { 1, 5 }, SGTHelper.PobierzIdRozrachunku(1, 1230m).OrderBy(i => i));
            Assert.Equal(new[] { 6 }, SGTHelper.PobierzIdRozrachunku(2, 61.5m));
        }

        [Fact]
        public void DodajCecheTw_IdZLicznikaILicznikDalej()
        {
            int licznik = Licznik("SELECT ido_wartosc FROM ins_ident WHERE ido_nazwa = 'sl_CechaTw'");
            // A Guid makes the name new on every run, so adding it never meets an earlier one.
            string nazwa = "Cecha " + Guid.NewGuid().ToString("N");

            Assert.True(SGTHelper.DodajCecheTw(nazwa));
            Assert.Equal(licznik, SGTHelper.PobierzIdCechy(nazwa));
            Assert.Equal(licznik + 1, Licznik("SELECT ido_wartosc FROM ins_ident WHERE ido_nazwa = 'sl_CechaTw'"));
        }

        [Fact]
        public void DodajGrupeTw_NazwaUcietaDo50()
        {
            int licznik = Licznik("SELECT ido_wartosc FROM ins_ident WHERE ido_nazwa = 'sl_GrupaTw'");
            // 6 + 32 + 20 = 58 characters, so the stored name is expected to be its first 50.
            string nazwa = "Grupa " + Guid.NewGuid().ToString("N") + new string('x', 20);

            Assert.True(SGTHelper.DodajGrupeTw(nazwa));
            Assert.Equal(licznik, SGTHelper.PobierzIdGrupy(nazwa.Substring(0, 50)));
            Assert.Equal(licznik + 1, Licznik("SELECT ido_wartosc FROM ins_ident WHERE ido_nazwa = 'sl_GrupaTw'"));
        }

        [Fact]
        public void Wyszukiwanie_IdIJednostka_BrakDaje_Minus1LubNull()
        {
            Assert.Equal(1, SGTHelper.PobierzIdCechy("Promocja"));
            Assert.Equal(1, SGTHelper.PobierzIdGrupy("Podstawowa"));
            Assert.Equal(2, SGTHelper.PobierzIdTowaru("Wkręty 4x40"));
            Assert.Equal("op", SGTHelper.PobierzJmTowaru(2));
            Assert.Equal(-1, SGTHelper.PobierzIdCechy("Brak"));
            Assert.Equal(-1, SGTHelper.PobierzIdGrupy("Brak"));
            Assert.Equal(-1, SGTHelper.PobierzIdTowaru("Brak"));
            // Lookups that find nothing give -1, and the unit lookup gives null.
            Assert.Null(SGTHelper.PobierzJmTowaru(99));
        }

        [Fact]
        public void Slowniki_FormyPlatnosciKategorieMagazyny()
        {
            var formy = SGTHelper.PobierzFormyPlatnosci().OrderBy(f => f.Id).ToList();
            Assert.Equal(new[] { "gotówka", "przelew" }, formy.Select(f => f.Nazwa));
            Assert.Equal(14, formy[1].Termin);
            // Categories are compared without sorting, so their returned order is checked too.
            Assert.Equal(new[] { "Domyślna", "Produkcja" }, SGTHelper.PobierzKategorieDokumentow().Select(k => k.Nazwa));
            Assert.Equal(new[] { "MAG", "SKL" }, SGTHelper.PobierzMagazyny().OrderBy(m => m.Id).Select(m => m.Symbol));
        }
    }
}
