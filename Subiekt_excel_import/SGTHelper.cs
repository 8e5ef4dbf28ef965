/*
 * Keeps one Subiekt session and its ADO connection in static fields. Document and goods work goes
 * through the InsERT managers, while the lookups run raw SQL over subConn. UstawHelper must run
 * first, because it stores both objects and caches the managers that the other methods read.
 * UtworzRW_Skladnikow saves a document with one line per component in a goods item's Skladniki and
 * returns its id. WartoscNettoRW reads a saved document's net value, and UtworzPW_Kompletu saves a
 * one-line document for the item itself, optionally at a given net value. Many lookups return -1,
 * null or a partial list when nothing matches or a query throws, while others let the exception
 * reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT;
using ADODB;



public static class SGTHelper
{
    /// <summary>
    /// Connection read by every raw SQL method. Only UstawHelper sets it and ZamknijPolaczenia
    /// clears it, so queries run outside that window have no connection to use.
    /// </summary>
    private static ADODB.Connection subConn = null;
    public static InsERT.Subiekt sub = null;
    private static string warningiDodawaniaTw;
    private static string warningiDodawaniaKh;
    /// <summary>
    /// Cached from sub in UstawHelper. ZamknijPolaczenia clears sub and subConn but leaves these
    /// three set.
    /// </summary>
    public static InsERT.KontrahenciManager khManager = null;
    public static InsERT.SuDokumentyManager dokManager = null;
    public static InsERT.TowaryManager twManager = null;

    /// <summary>
    /// Call this before any other method here, and again after ZamknijPolaczenia, since the
    /// managers are read from the session passed in.
    /// </summary>
    public static void UstawHelper(InsERT.Subiekt subP, ADODB.Connection subConnP)
    {
        subConn = subConnP;
        sub = subP;
        khManager = sub.KontrahenciManager;
        dokManager = sub.SuDokumentyManager;
        twManager = sub.TowaryManager;
    }
    /// <summary>
    /// Only drops the two references. Neither object is closed here, and the cached managers keep
    /// pointing at the old session.
    /// </summary>
    public static void ZamknijPolaczenia()
    {
        sub = null;
        subConn = null;
    }
    /// <summary>
    /// Returns one warehouse's documents issued between two dates whose types appear in
    /// TypyDokumentow, sorted by issue date ascending. An empty type list skips the query and gives
    /// an empty list. A failure mid-read is caught, so the list then holds only the rows read
    /// before it.
    /// </summary>
    public static SortableBindingList<DGVDokument> PobierzDokumenty(List<int> TypyDokumentow, DateTime dateFrom, DateTime dateTo, int IdMagazynu, bool wszystkieStatusy = true)
    {
        SortableBindingList<DGVDokument> lista = new SortableBindingList<DGVDokument>();
        if (TypyDokumentow.Count > 0)
        {
            // Builds an OR chain inside AND ( ... ). For example, types {2, 6} give " AND
            // ((d.dok_Typ = 2 AND d.dok_Podtyp!=1) OR d.dok_Typ = 6 OR " before trimming.
            string typDokumentu = " AND (";
            foreach (var dok in TypyDokumentow)
            {
                if (dok == 2)
                {
                    typDokumentu += "(d.dok_Typ = " + dok + " AND d.dok_Podtyp!=1) OR ";
                }
                else
                {
                    typDokumentu += "d.dok_Typ = " + dok + " OR ";
                }
            }
            // Removes the trailing " OR " (four characters) left by the loop and closes the
            // bracket, so {2, 6} ends as " AND ((d.dok_Typ = 2 AND d.dok_Podtyp!=1) OR d.dok_Typ =
            // 6)".
            typDokumentu = typDokumentu.Remove(typDokumentu.Length - 4);
            typDokumentu += ")";
            // Both dates are cut to yyyy-MM-dd, so their time of day is dropped before the
            // comparison.
            string date1 = dateFrom.ToString("yyyy-MM-dd");
            string date2 = dateTo.ToString("yyyy-MM-dd");
            try
            {
                ADODB.Recordset rs = new ADODB.Recordset();
                string query = @"SELECT d.dok_Id, d.dok_DataWyst, d.dok_Typ, d.dok_MagId, d.dok_NrPelny, d.dok_WartBrutto, k.kh_Symbol 
                                FROM dok__Dokument d
                                LEFT OUTER JOIN kh__Kontrahent k ON k.kh_Id = d.dok_OdbiorcaId";
                query += " WHERE d.dok_DataWyst >= '" + date1 + "' AND " +
                        " d.dok_DataWyst <= '" + date2 + "' AND d.dok_MagId = " + IdMagazynu;
                // When false, only rows with status 0 or 3 are kept.
                if (!wszystkieStatusy)
                {
                    query += " AND d.dok_Status IN (0,3)";
                }
                query += typDokumentu;
                query += " ORDER BY d.Dok_DataWyst";

                // Client-side static read-only cursor: the whole result is fetched once and walked
                // forward with MoveNext. Every query method below uses the same setup.
                rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
                 ADODB.LockTypeEnum.adLockReadOnly, -1);

                while (!rs.EOF)
                {
                    DGVDokument dokument = new DGVDokument();
                    // These direct casts need non-null values. A DBNull throws, lands in the
                    // catch, and the method returns the rows added so far.
                    dokument.IDSGT = (int)rs.Fields["dok_Id"].Value;
                    dokument.DataWystawienia = (DateTime)rs.Fields["dok_DataWyst"].Value;
                    dokument.Numer = rs.Fields["dok_NrPelny"].Value.ToString();
                    dokument.Watrosc = (decimal)rs.Fields["dok_WartBrutto"].Value;
                    // kh_Symbol comes from a LEFT OUTER JOIN, so a document without a recipient
                    // gives NULL, which comes back as DBNull. Such rows show "---".
                    dokument.Kontrahent = rs.Fields["kh_Symbol"].Value == DBNull.Value ? "---" : rs.Fields["kh_Symbol"].Value.ToString();
                    dokument.Status = "Nieskonwertowany";
                    lista.Add(dokument);
                    rs.MoveNext();
                }

                rs.Close();
            }
            catch (System.Exception e)
            {
            }
        }
        return lista;
    }
    /// <summary>
    /// Unlike the other document methods here, this leaves the loaded document open for the caller
    /// to use and close.
    /// </summary>
    public static SuDokument PobierzDokument(int idDok)
    {
        return dokManager.WczytajDokument(idDok);
    }
    /// <summary>
    /// Saves a new document whose lines are the components of idKpl, each scaled by ilosc, and
    /// returns its id. For example, a component with Ilosc 2 and ilosc 3 gets IloscJm 6.
    /// </summary>
    public static int UtworzRW_Skladnikow(int idKpl, decimal ilosc, int idKat, DateTime data, string uwagi, bool pomijajRezerwacje)
    {
        SuDokument rw = dokManager.DodajRW();
        SuPozycje pozycjeRW = rw.Pozycje;
        rw.PominAsortymentPowiazany = true;
        var tow = twManager.WczytajTowar(idKpl);
        var skladniki = tow.Skladniki;
        for (int j = 0; j < skladniki.Liczba; j++)
        {
            // The Skladniki collection is indexed from 1, so j runs from 0 to Liczba - 1 and reads
            // entry j + 1.
            TwSkladnik sklad = skladniki[j + 1];
            SuPozycja poz = pozycjeRW.Dodaj(sklad.TowarId);
            // Each line takes the component's unit from tw__Towar. When that lookup returns null
            // or blank text, the line keeps the unit it was given by Dodaj.
            string jmSkladnika = PobierzJmTowaru(sklad.TowarId);
            if (!String.IsNullOrWhiteSpace(jmSkladnika))
                poz.Jm = jmSkladnika;
            poz.IloscJm = sklad.Ilosc * ilosc;
        }
        rw.Przelicz();
        rw.DataWystawienia = data;
        rw.Uwagi = uwagi;
        // A category id of 0 or less leaves the document's category as created.
        if (idKat > 0)
        {
            rw.KategoriaId = idKat;
        }
        if (pomijajRezerwacje)
        {
            rw.PozycjeBrakujace.PomijanieRezerwacji = true;
        }
        rw.StatusDokumentu = SubiektDokumentStatusEnum.gtaSubiektDokumentStatusWywolany;
        // On a failed save, each shortage in PozycjeBrakujace is appended to the message, for
        // example "BRAKI na dzień <date>: ABC-2 szt | ". The document is closed before a plain
        // Exception is thrown, so the original exception type is not kept.
        try
        {
            rw.Zapisz();
        }
        catch (Exception e)
        {
            string brakiTxt = "";
            foreach (SuBrak brak in rw.PozycjeBrakujace)
                brakiTxt += brak.TowarSymbol + "-" + brak.Brak.ToString() + " " + brak.Jm + " | ";

            if (!String.IsNullOrWhiteSpace(brakiTxt))
                brakiTxt = "BRAKI na dzień " + data.ToShortDateString() + ": " + brakiTxt;

            rw.Zamknij();
            throw new System.Exception(e.Message + brakiTxt);
        }
        // The id is read before Zamknij, after which the object is no longer used.
        int idRW = rw.Identyfikator;
        rw.Zamknij();
        return idRW;
    }
    /// <summary>
    /// Saves a document with a single line for idKpl in unit jm and quantity ilosc, and returns its
    /// id. A null wartoscNetto leaves the line's value as the manager sets it; otherwise a value
    /// such as the one from WartoscNettoRW can be given.
    /// </summary>
    public static int UtworzPW_Kompletu(int idKpl, decimal ilosc, string jm, int idKat, DateTime data, string uwagi, decimal? wartoscNetto, bool pomijajRezerwacje)
    {
        SuDokument pw = dokManager.DodajPW();
        SuPozycje pozycjePW = pw.Pozycje;
        pw.PominAsortymentPowiazany = true;
        SuPozycja komplet = pozycjePW.Dodaj(idKpl);

        komplet.Jm = jm;
        komplet.IloscJm = ilosc;
        if (wartoscNetto != null)
            komplet.WartoscNettoPoRabacie = wartoscNetto;
        pw.DataWystawienia = data;
        pw.Uwagi = uwagi;
        if (idKat > 0)
        {
            pw.KategoriaId = idKat;
        }
        if (pomijajRezerwacje)
        {
            pw.PozycjeBrakujace.PomijanieRezerwacji = true;
        }
        pw.StatusDokumentu = SubiektDokumentStatusEnum.gtaSubiektDokumentStatusWywolany;
        pw.Zapisz();
        int idPW = pw.Identyfikator;
        pw.Zamknij();
        return idPW;
    }
    /// <summary>
    /// Returns 0 when loading fails, so a 0 result cannot tell a failed read from a document worth
    /// nothing.
    /// </summary>
    public static decimal WartoscNettoRW(int idRW)
    {
        decimal wartoscNetto = 0;
        try
        {
            SuDokument rw = dokManager.Wczytaj(idRW);
            wartoscNetto = rw.WartoscNetto;
            rw.Zamknij();
        }
        catch (Exception e)
        {
        }
        return wartoscNetto;
    }
    /// <summary>
    /// Ids of 0 or less are ignored. Any exception from loading or deleting is caught and dropped,
    /// so the caller gets no sign of whether the row went away.
    /// </summary>
    public static void UsunDokument(int idDok)
    {
        try
        {
            if (idDok > 0)
            {
                SuDokument rw = dokManager.WczytajDokument(idDok);
                rw.Usun(false);
                rw.Zamknij();
            }
        }
        catch (System.Exception e)
        {

        }
    }
    /// <summary>
    /// Passes positive ids to SkutekMagazynowyWywolaj. Ids of 0 or less do nothing.
    /// </summary>
    public static void ZmienSkutekDokumentu(int idDok)
    {
        if (idDok > 0)
            dokManager.SkutekMagazynowyWywolaj(idDok);
    }
    /// <summary>
    /// Finds the recipient of a type-2 document whose dok_Uwagi contains the text and whose issue
    /// date is within zakresDni days either side of DataFs. For example, DataFs on the 10th with
    /// zakresDni 1 searches the 9th to the 11th. It throws on empty text, on no match, or when no
    /// gross value equals KwotaFs, so -1 is never returned.
    /// </summary>
    public static int IdKontrahentaNaFsZUwaga(string WartoscUwagiNaFs, DateTime DataFs, decimal KwotaFs, int zakresDni = 1)
    {
        List<int> listaIdKh = new List<int>();
        List<decimal> listaKwota = new List<decimal>();
        int idKontrahenta = -1;
        ADODB.Recordset rs = new ADODB.Recordset();
        int rsCount;
        DateTime dataMin = DataFs.AddDays(-zakresDni);
        DateTime dataMax = DataFs.AddDays(zakresDni);

        if (WartoscUwagiNaFs != null && WartoscUwagiNaFs != "")
        {
            // Single quotes are doubled to keep the text inside its SQL literal. These dates use
            // ToShortDateString, so their format follows the current culture, unlike the fixed
            // yyyy-MM-dd used in PobierzDokumenty.
            string query = "SELECT dok_OdbiorcaId, dok_WartBrutto FROM dok__Dokument " +
                "WHERE dok_Typ = 2 and dok_Uwagi like '%" + WartoscUwagiNaFs.Replace("'", "''") + "%' " +
                    "and dok_DataWyst >= '" + dataMin.ToShortDateString() + "' " +
                    "and dok_DataWyst <= '" + dataMax.ToShortDateString() + "'";

            rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
                  ADODB.LockTypeEnum.adLockReadOnly, -1);

            rsCount = 0;
            while (!rs.EOF)
            {
                listaIdKh.Add((int)rs.Fields["dok_OdbiorcaId"].Value);
                listaKwota.Add((decimal)rs.Fields["dok_WartBrutto"].Value);
                rsCount++;
                rs.MoveNext();
            }
            rs.Close();

            if (rsCount > 0)
            {
                // FindIndex takes the first exact match in recordset order, so when several
                // documents carry the amount, the first read wins.
                int i = listaKwota.FindIndex(w => w == KwotaFs);
                if (i > -1)
                {
                    idKontrahenta = listaIdKh[i];
                    return idKontrahenta;
                }
                else
                {
                    throw new SystemException("Znaleziono dokumenty(" + rsCount + "), ale na żadnym nie zgadza się wartość płatności.");
                }
            }
            else if (rsCount == 0)
            {
                throw new SystemException("Nie znaleziono faktury z uwagą \"" + WartoscUwagiNaFs + "\" w przedziale czasowym " + dataMin.ToShortDateString() + "-" + dataMax.ToShortDateString());
            }
        }
        else
        {
            throw new SystemException("Puste pole \"Wartość z pola Uwagi na FS\"");
        }

        return idKontrahenta;
    }
    /// <summary>
    /// Returns the id of a document whose dok_NrPelnyOryg equals the number or the number followed
    /// by a bracketed suffix, so "FV/1" matches "FV/1" and "FV/1(2)". It returns -1 when none
    /// matches. A non-numeric typDok throws in int.Parse, which is caught and also gives -1.
    /// </summary>
    public static int Dokumenty_ZnajdzWgNrOryg(string numer_oryginalny, string typDok = null)
    {
        int idDok = -1;
        try
        {
            numer_oryginalny = numer_oryginalny.Replace("'", "''");
            ADODB.Recordset rs = new ADODB.Recordset();
            string query = "SELECT dok_Id FROM dok__Dokument " +
                           "WHERE (dok_NrPelnyOryg = '" + numer_oryginalny + "'" +
                           " or dok_NrPelnyOryg like '" + numer_oryginalny + "(%)')";
            if (typDok != null)
                query += " and dok_Typ = " + int.Parse(typDok);

            rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
                  ADODB.LockTypeEnum.adLockReadOnly, -1);
            // The body breaks at once, so at most the first row is read. With no ORDER BY, which
            // of several matches comes first is up to the database. The later lookups use the same
            // pattern.
            while (!rs.EOF)
            {
                idDok = (int)rs.Fields["dok_Id"].Value;
                break;
            }
            rs.Close();
        }
        catch (System.Exception e)
        {

        }
        return idDok;
    }
    public static List<Rachunek> PobierzRachunkiPodmiotu()
    {
        List<Rachunek> rachunki = new List<Rachunek>();
        ADODB.Recordset rs = new ADODB.Recordset();
        string query = "SELECT rb_Id, rb_Nazwa, rb_IdWaluty, rb_Podstawowy FROM rb__RachBankowy WHERE rb_TypObiektu = 0";
        rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
        rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
              ADODB.LockTypeEnum.adLockReadOnly, -1);

        while (!rs.EOF)
        {
            rachunki.Add(new Rachunek((int)rs.Fields["rb_Id"].Value, rs.Fields["rb_Nazwa"].Value.ToString(), (bool)rs.Fields["rb_Podstawowy"].Value));
            rs.MoveNext();
        }
        rs.Close();
        return rachunki;
    }
    /// <summary>
    /// Returns the ids of nz__Finanse rows for this contractor that have type 39, nzf_Splata 0 and
    /// exactly this value. The comma is replaced because a comma-decimal culture prints 12,50,
    /// which the SQL must receive as 12.50.
    /// </summary>
    public static List<int> PobierzIdRozrachunku(int idKontrahenta, decimal kwota)
    {
        List<int> listaIdRoz = new List<int>();
        ADODB.Recordset rs = new ADODB.Recordset();
        string query = "SELECT nzf_Id FROM nz__Finanse WHERE nzf_IdObiektu = " +
                        idKontrahenta + " AND nzf_Typ = 39 AND nzf_Splata = 0 AND nzf_Wartosc = " + kwota.ToString().Replace(",", ".");

        rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
        rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
              ADODB.LockTypeEnum.adLockReadOnly, -1);
        int idRoz = -1;
        while (!rs.EOF)
        {
            idRoz = (int)rs.Fields["nzf_Id"].Value;
            listaIdRoz.Add(idRoz);
            rs.MoveNext();
        }
        rs.Close();
        return listaIdRoz;
    }

    //Cechy
    public static bool DodajCecheTw(string nazwaCechy)
    {
        sub.TowaryManager.DodajTowar();
        ADODB.Recordset rs = new ADODB.Recordset();
        try
        {
            // Reads the counter row from ins_ident, inserts the name under that id, then stores id
            // + 1 back. For example, counter 15 inserts id 15 and leaves 16. A missing counter row
            // leaves id at 0. If the insert throws, the counter update never runs and false is
            // returned.
            string query = "SELECT ido_wartosc FROM ins_ident WHERE ido_nazwa = 'sl_CechaTw'";
            rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
                  ADODB.LockTypeEnum.adLockReadOnly, -1);
            int id = 0;
            while (!rs.EOF)
            {
                id = (int)rs.Fields["ido_wartosc"].Value;
                break;
            }

            string query2 = "INSERT INTO sl_CechaTW (ctw_Id,ctw_Nazwa) VALUES(?,?);";
            ADODB.Command dodajCommand = new ADODB.Command();
            dodajCommand.ActiveConnection = subConn;
            dodajCommand.CommandText = query2;
            dodajCommand.CommandType = ADODB.CommandTypeEnum.adCmdText;

            // The parameters bind to the ? placeholders by position, so they must be appended in
            // column order.
            ADODB.Parameter idParam = dodajCommand.CreateParameter
                ("ctw_Id", ADODB.DataTypeEnum.adInteger,
                ADODB.ParameterDirectionEnum.adParamInput, 10000, id);
            dodajCommand.Parameters.Append(idParam);

            ADODB.Parameter nazwaParam = dodajCommand.CreateParameter
                ("ctw_Nazwa", ADODB.DataTypeEnum.adVarChar,
                ADODB.ParameterDirectionEnum.adParamInput, 50, nazwaCechy);
            dodajCommand.Parameters.Append(nazwaParam);

            object missing = Type.Missing;
            // adExecuteNoRecords means no recordset is built. Type.Missing fills the out and ref
            // arguments that the call requires.
            dodajCommand.Execute(out missing, ref missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

            ADODB.Command ustawIdentCommand = new ADODB.Command();
            ustawIdentCommand.ActiveConnection = subConn;
            ustawIdentCommand.CommandText = "UPDATE ins_ident SET ido_wartosc = ? WHERE ido_nazwa = 'sl_CechaTw';";
            ustawIdentCommand.CommandType = ADODB.CommandTypeEnum.adCmdText;

            ADODB.Parameter identParam = ustawIdentCommand.CreateParameter
                ("ido_wartosc", ADODB.DataTypeEnum.adInteger,
                ADODB.ParameterDirectionEnum.adParamInput, 10000, id + 1);
            missing = Type.Missing;
            ustawIdentCommand.Parameters.Append(identParam);
            ustawIdentCommand.Execute(out missing, ref missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            rs.Close();
            return true;
        }
        catch (System.Exception e)
        {
            // In ADO, state 1 means open, so only an open recordset is closed before false is
            // returned.
            if (rs != null && rs.State == 1)
                rs.Close();

            return false;
        }
    }

    //Grupy
    public static bool DodajGrupeTw(string nazwa)
    {
        // Names longer than 50 characters are cut to fit the 50-character grt_Nazwa parameter
        // below.
        if (nazwa.Count() > 50)
            nazwa = nazwa.Substring(0, 50);

        ADODB.Recordset rs = new ADODB.Recordset();
        try
        {
            // Same counter, insert, then counter + 1 order as DodajCecheTw, using the sl_GrupaTw
            // counter row and table.
            string query = "SELECT ido_wartosc FROM ins_ident WHERE ido_nazwa = 'sl_GrupaTw'";
            rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
                  ADODB.LockTypeEnum.adLockReadOnly, -1);
            int id = 0;
            while (!rs.EOF)
            {
                id = (int)rs.Fields["ido_wartosc"].Value;
                break;
            }

            string query2 = "INSERT INTO sl_GrupaTW (grt_Id,grt_Nazwa) VALUES(?,?);";
            ADODB.Command dodajCommand = new ADODB.Command();
            dodajCommand.ActiveConnection = subConn;
            dodajCommand.CommandText = query2;
            dodajCommand.CommandType = ADODB.CommandTypeEnum.adCmdText;

            ADODB.Parameter idParam = dodajCommand.CreateParameter
                ("grt_Id", ADODB.DataTypeEnum.adInteger,
                ADODB.ParameterDirectionEnum.adParamInput, 10000, id);
            dodajCommand.Parameters.Append(idParam);

            ADODB.Parameter nazwaParam = dodajCommand.CreateParameter
                ("grt_Nazwa", ADODB.DataTypeEnum.adVarChar,
                ADODB.ParameterDirectionEnum.adParamInput, 50, nazwa);
            dodajCommand.Parameters.Append(nazwaParam);

            object missing = Type.Missing;
            dodajCommand.Execute(out missing, ref missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

            ADODB.Command ustawIdentCommand = new ADODB.Command();
            ustawIdentCommand.ActiveConnection = subConn;
            ustawIdentCommand.CommandText = "UPDATE ins_ident SET ido_wartosc = ? WHERE ido_nazwa = 'sl_GrupaTw';";
            ustawIdentCommand.CommandType = ADODB.CommandTypeEnum.adCmdText;

            ADODB.Parameter identParam = ustawIdentCommand.CreateParameter
                ("ido_wartosc", ADODB.DataTypeEnum.adInteger,
                ADODB.ParameterDirectionEnum.adParamInput, 10000, id + 1);
            missing = Type.Missing;
            ustawIdentCommand.Parameters.Append(identParam);
            ustawIdentCommand.Execute(out missing, ref missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
            rs.Close();
            return true;
        }
        catch (System.Exception e)
        {
            if (rs != null && rs.State == 1)
                rs.Close();

            return false;
        }
    }

    /// <summary>
    /// Exact-name match, with quotes doubled before the name enters the literal. Returns -1 when
    /// the name is absent or the query throws.
    /// </summary>
    public static int PobierzIdCechy(string nazwa)
    {
        int id = -1;
        try
        {
            nazwa = nazwa.Replace("'", "''");
            ADODB.Recordset rs = new ADODB.Recordset();
            string query = "SELECT ctw_Id FROM sl_CechaTw WHERE ctw_Nazwa = '" + nazwa + "'";
            rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
                  ADODB.LockTypeEnum.adLockReadOnly, -1);
            while (!rs.EOF)
            {
                id = (int)rs.Fields["ctw_Id"].Value;
                break;
            }
            rs.Close();
        }
        catch (System.Exception e)
        {

        }
        return id;
    }
    /// <summary>
    /// Same exact-name lookup as PobierzIdCechy, against sl_GrupaTw.
    /// </summary>
    public static int PobierzIdGrupy(string nazwa)
    {
        int id = -1;
        try
        {
            nazwa = nazwa.Replace("'", "''");
            ADODB.Recordset rs = new ADODB.Recordset();
            string query = "SELECT grt_Id FROM sl_GrupaTw WHERE grt_Nazwa = '" + nazwa + "'";
            rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
                  ADODB.LockTypeEnum.adLockReadOnly, -1);
            while (!rs.EOF)
            {
                id = (int)rs.Fields["grt_Id"].Value;
                break;
            }
            rs.Close();
        }
        catch (System.Exception e)
        {

        }
        return id;
    }
    /// <summary>
    /// Matches tw_Nazwa exactly, so a name shared by several items yields whichever row comes
    /// first. Returns -1 when none matches.
    /// </summary>
    public static int PobierzIdTowaru(string opisTowaru)
    {
        int id = -1;
        try
        {
            opisTowaru = opisTowaru.Replace("'", "''");
            ADODB.Recordset rs = new ADODB.Recordset();
            string query = "SELECT tw_Id FROM tw__Towar WHERE tw_Nazwa = '" + opisTowaru + "'";
            rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
                  ADODB.LockTypeEnum.adLockReadOnly, -1);
            while (!rs.EOF)
            {
                id = (int)rs.Fields["tw_Id"].Value;
                break;
            }
            rs.Close();
        }
        catch (System.Exception e)
        {

        }
        return id;
    }
    /// <summary>
    /// Returns the unit as text, or null when the id has no row or the query throws.
    /// UtworzRW_Skladnikow then keeps the line's own unit.
    /// </summary>
    public static string PobierzJmTowaru(int idTw)
    {
        string jm = null;
        try
        {
            ADODB.Recordset rs = new ADODB.Recordset();
            string query = "SELECT tw_JednMiary FROM tw__Towar WHERE tw_Id = " + idTw.ToString() ;
            rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
                  ADODB.LockTypeEnum.adLockReadOnly, -1);
            while (!rs.EOF)
            {
                jm = rs.Fields["tw_JednMiary"].Value.ToString();
                break;
            }
            rs.Close();
        }
        catch (System.Exception e)
        {

        }
        return jm;
    }


    /// <summary>
    /// Accepts the NIP when, with hyphens removed, it equals the session's own NIP, or when it is
    /// "demo". For example, "123-456-78-90" matches "1234567890". With no session, or on any
    /// exception such as a null argument, it returns false.
    /// </summary>
    public static bool CzyPoprawnyNIP(string nip)
    {
        if (sub != null)
        {
            try
            {
                string nipIntegracja = sub.DanePodmiotu.NIP.Replace("-", string.Empty);
                nip = nip.Replace("-", string.Empty);
                if (nipIntegracja.Equals(nip) || nip.Equals("demo"))
                {
                    return true;
                }
                else
                    return false;

            }
            catch (Exception ex)
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Lists payment forms of fp_Typ 0. Nothing here catches errors, so a null fp_Termin, which the
    /// int cast cannot take, throws to the caller.
    /// </summary>
    public static List<FormaPlatnosci> PobierzFormyPlatnosci()
    {
        List<FormaPlatnosci> listaFormPlat = new List<FormaPlatnosci>();
        ADODB.Recordset rs = new ADODB.Recordset();
        string query = "SELECT fp_Id, fp_Nazwa, fp_Termin FROM sl_FormaPlatnosci WHERE fp_Typ = 0";
        rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
        rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
              ADODB.LockTypeEnum.adLockReadOnly, -1);

        while (!rs.EOF)
        {
            listaFormPlat.Add(new FormaPlatnosci((int)rs.Fields["fp_Id"].Value, rs.Fields["fp_Nazwa"].Value.ToString(), (int)rs.Fields["fp_Termin"].Value));
            rs.MoveNext();
        }
        rs.Close();
        return listaFormPlat;
    }
    /// <summary>
    /// Categories come back sorted by name. As with the other list methods without a try, query
    /// errors reach the caller.
    /// </summary>
    public static List<KategoriaDokumentu> PobierzKategorieDokumentow()
    {
        List<KategoriaDokumentu> kategorie = new List<KategoriaDokumentu>();
        ADODB.Recordset rs = new ADODB.Recordset();
        string query = "SELECT kat_Id, kat_Nazwa FROM sl_Kategoria ORDER BY kat_Nazwa";
        rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
        rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
              ADODB.LockTypeEnum.adLockReadOnly, -1);

        while (!rs.EOF)
        {
            kategorie.Add(new KategoriaDokumentu((int)rs.Fields["kat_Id"].Value, rs.Fields["kat_Nazwa"].Value.ToString()));
            rs.MoveNext();
        }
        rs.Close();
        return kategorie;
    }
    /// <summary>
    /// Lists every warehouse. Magazyn takes the symbol first and the id second, the reverse of the
    /// column order in the query.
    /// </summary>
    public static List<Magazyn> PobierzMagazyny()
    {
        List<Magazyn> lista = new List<Magazyn>();
        ADODB.Recordset rs = new ADODB.Recordset();
        string query = "SELECT mag_Id, mag_Symbol FROM sl_Magazyn";
        rs.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
        rs.Open(query, subConn, ADODB.CursorTypeEnum.adOpenStatic,
              ADODB.LockTypeEnum.adLockReadOnly, -1);

        while (!rs.EOF)
        {
            lista.Add(new Magazyn(rs.Fields["mag_Symbol"].Value.ToString(), (int)rs.Fields["mag_Id"].Value));
            rs.MoveNext();
        }
        rs.Close();
        return lista;

    }
}
