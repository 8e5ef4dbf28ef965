// The caller's part, in short: joins SGTHelper to the ERP stand-in and the database, lists what is
// there, builds one kit (demo product 3) and opens the mail settings window.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Subiekt_excel_import;

static class Program
{
    /// <summary>
    /// Windows Forms needs the single-threaded apartment for the window opened at the end.
    /// </summary>
    [STAThread]
    static void Main()
    {
        const int idMagazynu = 1;
        var conn = new ADODB.Connection();
        // With no arguments, Open keeps the connection string the ADODB class sets up by default.
        conn.Open();
        // The Subiekt object and SGTHelper get the same open connection, so both read and write
        // one database.
        SGTHelper.UstawHelper(new InsERT.Subiekt(conn, idMagazynu), conn);
        UstawieniaUI.PobierzUstawienia();
        UstawieniaUI.ZablokujZapis = false;

        foreach (var magazyn in SGTHelper.PobierzMagazyny())
            Console.WriteLine("Magazyn " + magazyn.Id + ": " + magazyn.Symbol);
        var typy = new List<int> { 1, 2, 3, 10, 11, 12, 13 };
        foreach (var dok in SGTHelper.PobierzDokumenty(typy, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31), idMagazynu))
            Console.WriteLine(dok.DataWystawienia.ToShortDateString() + "  " + dok.Numer + "  " + dok.Kontrahent + "  " + dok.Watrosc);

        const int idKompletu = 3;
        try
        {
            // The RW's net value is read back and given to the kit's PW. If creating the RW
            // throws, no PW is made and only the message is printed.
            int idRW = SGTHelper.UtworzRW_Skladnikow(idKompletu, 1, 0, DateTime.Today, "Kompletacja", UstawieniaUI.PomijajRezerwacje);
            decimal wartosc = SGTHelper.WartoscNettoRW(idRW);
            int idPW = SGTHelper.UtworzPW_Kompletu(idKompletu, 1, SGTHelper.PobierzJmTowaru(idKompletu), 0, DateTime.Today,
                "Kompletacja", wartosc, UstawieniaUI.PomijajRezerwacje);
            Console.WriteLine("Komplet: RW " + idRW + " o wartości " + wartosc + ", PW " + idPW);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }

        // Run blocks until the mail settings window is closed.
        Application.Run(new FormUstawieniaEmail());
    }
}
