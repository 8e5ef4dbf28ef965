/*
 * Holds the main options of the program as static fields shared by the whole process, seeded with
 * built-in defaults. PobierzUstawienia copies each of them from Settings.Default. ZapiszUstawienia
 * copies them back and saves, but only while ZablokujZapis is false; it starts true, so saving
 * stays off until some caller clears it. Five of the reads are guarded one by one, so a failure on
 * one keeps that field's default and lets the rest load.
 */
using System;
using Subiekt_excel_import.Properties;

namespace Subiekt_excel_import
{
    public static class UstawieniaUI
    {
        public static bool Dok_FS = false;

        public static bool Dok_PA = false;

        public static bool Dok_FZ = false;

        public static bool Dok_WZ = false;

        public static bool Dok_PZ = false;

        /// <summary>
        /// Evaluated once, when the class is first initialised. The default range is about the 24
        /// hours up to that moment, and it does not move forward later.
        /// </summary>
        public static DateTime DateFrom = DateTime.Now.AddDays(-1);

        public static DateTime DateTo = DateTime.Now;

        public static bool PokazujZWywolanymSkutkiem = true;

        public static bool PomijajRezerwacje = false;

        public static bool Logi_EmailWysylaj = false;

        public static string Logi_Email = "biuro@mojafirma.pl";

        public static bool Logi_PlikZapisuj = false;

        public static string Logi_PlikSciezka = "C://logi.txt";

        public static bool TrybAuto = false;

        public static int TrybAutoCoIle = 12;

        /// <summary>
        /// While this is true, ZapiszUstawienia returns without writing anything; nothing in this
        /// class sets it to false.
        /// </summary>
        public static bool ZablokujZapis = true;

        /// <summary>
        /// Null until PobierzUstawienia reads it.
        /// </summary>
        public static string Magazyn;

        public static bool TylkoZaznaczone = false;

        public static bool UsunRwPwGdyBlad = true;

        public static bool ProbujZapisuBezMontowania = true;

        public static string KategoriaRW = "Domyślna";

        public static string KategoriaPW = "Domyślna";

        public static bool PrzenosWartoscRWnaPW = false;

        /// <summary>
        /// A failure on any unguarded read, meaning those before the first try and the last one,
        /// leaves this method through an exception. Every later field then stays unchanged.
        /// </summary>
        public static void PobierzUstawienia()
        {
            Dok_FS = Settings.Default.UI_DokFS;
            Dok_PA = Settings.Default.UI_DokPA;
            Dok_FZ = Settings.Default.UI_DokFZ;
            Dok_WZ = Settings.Default.UI_DokWZ;
            Dok_PZ = Settings.Default.UI_DokPZ;
            DateFrom = Settings.Default.UI_DataFrom;
            DateTo = Settings.Default.UI_DateTo;
            PokazujZWywolanymSkutkiem = Settings.Default.UI_PokazujZWywolanymSkutkiem;
            Logi_EmailWysylaj = Settings.Default.UI_Logi_EmailWysylaj;
            Logi_Email = Settings.Default.UI_Logi_Email;
            Logi_PlikZapisuj = Settings.Default.UI_Logi_PlikZapisuj;
            Logi_PlikSciezka = Settings.Default.UI_Logi_PlikSciezka;
            TrybAuto = Settings.Default.UI_TrybAuto;
            TrybAutoCoIle = Settings.Default.UI_TrybAutoCoIle;
            Magazyn = Settings.Default.UI_Magazyn;
            TylkoZaznaczone = Settings.Default.UI_TylkoZaznaczone;
            // Each of these five reads has its own try, so one that throws keeps the field's
            // current value and the next read still runs.
            try
            {
                UsunRwPwGdyBlad = Settings.Default.UI_UsunRwPw;
            }
            catch (Exception)
            {
            }
            try
            {
                ProbujZapisuBezMontowania = Settings.Default.UI_ProbujZapisac;
            }
            catch (Exception)
            {
            }
            try
            {
                PomijajRezerwacje = Settings.Default.UI_PomijajRezerwacje;
            }
            catch (Exception)
            {
            }
            try
            {
                KategoriaRW = Settings.Default.UI_KatRW;
            }
            catch (Exception)
            {
            }
            try
            {
                KategoriaPW = Settings.Default.UI_KatPW;
            }
            catch (Exception)
            {
            }
            PrzenosWartoscRWnaPW = Settings.Default.UI_PrzenosWartoscRwNaPw;
        }

        public static void ZapiszUstawienia()
        {
            if (!ZablokujZapis)
            {
                // An exception on any assignment skips the rest and Save, so nothing is persisted.
                // The values assigned before it stay changed in memory in Settings.Default.
                try
                {
                    Settings.Default.UI_DokFS = Dok_FS;
                    Settings.Default.UI_DokPA = Dok_PA;
                    Settings.Default.UI_DokFZ = Dok_FZ;
                    Settings.Default.UI_DokWZ = Dok_WZ;
                    Settings.Default.UI_DokPZ = Dok_PZ;
                    Settings.Default.UI_DataFrom = DateFrom;
                    Settings.Default.UI_DateTo = DateTo;
                    Settings.Default.UI_Logi_EmailWysylaj = Logi_EmailWysylaj;
                    // This is the recipient that FormUstawieniaEmail reads for its test message.
                    Settings.Default.UI_Logi_Email = Logi_Email;
                    Settings.Default.UI_Logi_PlikZapisuj = Logi_PlikZapisuj;
                    Settings.Default.UI_Logi_PlikSciezka = Logi_PlikSciezka;
                    Settings.Default.UI_TrybAuto = TrybAuto;
                    Settings.Default.UI_TrybAutoCoIle = TrybAutoCoIle;
                    Settings.Default.UI_Magazyn = Magazyn;
                    Settings.Default.UI_TylkoZaznaczone = TylkoZaznaczone;
                    Settings.Default.UI_PokazujZWywolanymSkutkiem = PokazujZWywolanymSkutkiem;
                    Settings.Default.UI_ProbujZapisac = ProbujZapisuBezMontowania;
                    Settings.Default.UI_UsunRwPw = UsunRwPwGdyBlad;
                    Settings.Default.UI_PomijajRezerwacje = PomijajRezerwacje;
                    Settings.Default.UI_KatPW = KategoriaPW;
                    Settings.Default.UI_KatRW = KategoriaRW;
                    Settings.Default.UI_PrzenosWartoscRwNaPw = PrzenosWartoscRWnaPW;
                    Settings.Default.Save();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
