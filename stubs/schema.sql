-- Stand-in for the ERP's database: the tables and columns that SGTHelper's SQL names and that the
-- InsERT stand-in needs, with a little demo data. Created afresh by db.sh.
-- Document types here: 1 FZ, 2 FS (subtype 1: a correction), 3 PA, 10 PZ, 11 WZ, 12 RW, 13 PW.
CREATE TABLE sl_Magazyn (mag_Id int PRIMARY KEY, mag_Symbol varchar(3) NOT NULL);
CREATE TABLE kh__Kontrahent (kh_Id int PRIMARY KEY, kh_Symbol varchar(20) NOT NULL);
CREATE TABLE pd_Podmiot (pd_Id int PRIMARY KEY, pd_NIP varchar(20) NOT NULL);
CREATE TABLE tw__Towar (tw_Id int PRIMARY KEY, tw_Symbol varchar(20) NOT NULL, tw_Nazwa varchar(50) NOT NULL,
    tw_JednMiary varchar(10) NOT NULL, tw_CenaZakupu numeric(19,4) NOT NULL DEFAULT 0);
CREATE TABLE tw_Komplet (kpl_IdKomplet int NOT NULL REFERENCES tw__Towar, kpl_IdSkladnik int NOT NULL REFERENCES tw__Towar,
    kpl_Liczba numeric(19,4) NOT NULL);
CREATE TABLE tw_Stan (st_TowId int REFERENCES tw__Towar, st_MagId int REFERENCES sl_Magazyn, st_Stan numeric(19,4) NOT NULL,
    PRIMARY KEY (st_TowId, st_MagId));
CREATE TABLE sl_Kategoria (kat_Id int PRIMARY KEY, kat_Nazwa varchar(50) NOT NULL);
CREATE TABLE sl_FormaPlatnosci (fp_Id int PRIMARY KEY, fp_Nazwa varchar(50) NOT NULL, fp_Termin int NOT NULL, fp_Typ int NOT NULL);
CREATE TABLE sl_CechaTw (ctw_Id int PRIMARY KEY, ctw_Nazwa varchar(50) NOT NULL);
CREATE TABLE sl_GrupaTw (grt_Id int PRIMARY KEY, grt_Nazwa varchar(50) NOT NULL);
CREATE TABLE ins_ident (ido_nazwa varchar(50) PRIMARY KEY, ido_wartosc int NOT NULL);
CREATE TABLE rb__RachBankowy (rb_Id int PRIMARY KEY, rb_Nazwa varchar(50) NOT NULL, rb_IdWaluty varchar(3) NOT NULL,
    rb_Podstawowy boolean NOT NULL, rb_TypObiektu int NOT NULL);
CREATE TABLE nz__Finanse (nzf_Id int PRIMARY KEY, nzf_IdObiektu int NOT NULL, nzf_Typ int NOT NULL, nzf_Splata int NOT NULL,
    nzf_Wartosc numeric(19,4) NOT NULL);
CREATE TABLE dok__Dokument (dok_Id serial PRIMARY KEY, dok_Typ int NOT NULL, dok_Podtyp int NOT NULL DEFAULT 0,
    dok_MagId int REFERENCES sl_Magazyn, dok_NrPelny varchar(30) NOT NULL, dok_NrPelnyOryg varchar(30),
    dok_DataWyst timestamp NOT NULL, dok_OdbiorcaId int REFERENCES kh__Kontrahent, dok_Status int NOT NULL DEFAULT 0,
    dok_Uwagi varchar(500), dok_KatId int REFERENCES sl_Kategoria, dok_WartNetto numeric(19,4) NOT NULL DEFAULT 0,
    dok_WartBrutto numeric(19,4) NOT NULL DEFAULT 0);
CREATE TABLE dok_Pozycja (ob_Id serial PRIMARY KEY, ob_DokId int NOT NULL REFERENCES dok__Dokument ON DELETE CASCADE,
    ob_TowId int NOT NULL REFERENCES tw__Towar, ob_Jm varchar(10) NOT NULL, ob_Ilosc numeric(19,4) NOT NULL,
    ob_WartNetto numeric(19,4) NOT NULL);

INSERT INTO sl_Magazyn VALUES (1, 'MAG'), (2, 'SKL');
INSERT INTO kh__Kontrahent VALUES (1, 'ABC'), (2, 'KOWALSKI');
INSERT INTO pd_Podmiot VALUES (1, '123-456-32-18');
-- Kit 3 (POLKA) = 2 m of DESKA + 1 op of WKRETY.
INSERT INTO tw__Towar VALUES (1, 'DESKA', 'Deska sosnowa', 'm', 30), (2, 'WKRETY', 'Wkręty 4x40', 'op', 12.5),
    (3, 'POLKA', 'Półka sosnowa', 'szt', 0);
INSERT INTO tw_Komplet VALUES (3, 1, 2), (3, 2, 1);
INSERT INTO tw_Stan VALUES (1, 1, 20), (2, 1, 8), (1, 2, 5);
INSERT INTO sl_Kategoria VALUES (1, 'Domyślna'), (2, 'Produkcja');
INSERT INTO sl_FormaPlatnosci VALUES (1, 'gotówka', 0, 0), (2, 'przelew', 14, 0), (3, 'karta', 0, 1);
INSERT INTO sl_CechaTw VALUES (1, 'Promocja'), (2, 'Nowość');
INSERT INTO sl_GrupaTw VALUES (1, 'Podstawowa');
INSERT INTO ins_ident VALUES ('sl_CechaTw', 3), ('sl_GrupaTw', 2);
INSERT INTO rb__RachBankowy VALUES (1, 'Konto główne', 'PLN', true, 0), (2, 'Konto walutowe', 'EUR', false, 0),
    (3, 'Konto kontrahenta', 'PLN', true, 2);
INSERT INTO nz__Finanse VALUES (1, 1, 39, 0, 1230), (2, 1, 39, 1, 1230), (3, 1, 39, 0, 500), (4, 2, 39, 0, 1230),
    (5, 1, 39, 0, 1230), (6, 2, 39, 0, 61.5);
INSERT INTO dok__Dokument (dok_Typ, dok_Podtyp, dok_MagId, dok_NrPelny, dok_NrPelnyOryg, dok_DataWyst, dok_OdbiorcaId,
        dok_Status, dok_Uwagi, dok_WartNetto, dok_WartBrutto) VALUES
    (2, 0, 1, 'FS 1/2026', NULL, '2026-12-01', 1, 0, 'zamówienie ZAM-17', 1000, 1230),
    (2, 1, 1, 'FSK 1/2026', NULL, '2026-12-02', 1, 0, NULL, -100, -123),
    (11, 0, 1, 'WZ 1/2026', NULL, '2026-12-03', NULL, 3, 'zamówienie ZAM-17', 200, 246),
    (3, 0, 1, 'PA 1/2026', NULL, '2026-12-04', 2, 1, NULL, 50, 61.5),
    (1, 0, 1, 'FZ 1/2026', 'F/100/2026', '2026-12-05', 2, 0, NULL, 400, 492),
    (10, 0, 2, 'PZ 1/2026', 'F/100/2026(2)', '2026-12-06', 2, 0, NULL, 100, 123),
    (2, 0, 2, 'FS 2/2026', 'ZK-5', '2026-12-07', 2, 0, 'zamówienie ZAM-18', 300, 369);
