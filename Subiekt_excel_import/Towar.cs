/*
 * Holds one product's data in public fields: ustawTowar fills the core values, and dodajCeche
 * stores up to eight feature strings in call order.
 */
using System.Data.SqlClient;
using System.Windows.Forms;


namespace Subiekt_excel_import
{
    public class Towar {

        public string Symbol;
        public string Nazwa;
        public string Opis;
        public int RodzajId;
        public string JednostkaMiary;
        public int DostawcaId;
        public string GrupaNazwa;
        public int GrupaId;
        public int ProducentId;
        public string SymbolDostawcy;
        public string Uwagi;
        public string Aktywny;
        
        public decimal StawkaVatSprzedazy;
        public decimal StawlaVatZakupu;
        
        public decimal CenaNettoZakupu = 0.00M;
        
        public decimal CenaNetto1 = 0.00M;
        public decimal CenaNetto2 = 0.00M;
        public decimal CenaNetto3 = 0.00M;
        
        /// <summary>
        /// Eight slots, each null until dodajCeche fills it.
        /// </summary>
        public string[] Cechy = new string[8];
        
        public SqlConnection conn;

        /// <summary>
        /// Counts dodajCeche calls and picks the next Cechy slot to fill.
        /// </summary>
        private int i_c;
        
        
        /// <summary>
        /// The single vat argument sets both the sales and the purchase VAT rate, so the two match
        /// after this call.
        /// </summary>
        public void ustawTowar(string symbol, string  nazwa, int rodzaj, string jm, decimal vat)
        {
            Symbol = symbol;
            Nazwa = nazwa;
            RodzajId = rodzaj;
            JednostkaMiary = jm;
            StawkaVatSprzedazy = vat;
            StawlaVatZakupu = vat;
        }
        
        /// <summary>
        /// Calls past the eighth are ignored but still increment i_c, so a ninth call leaves Cechy
        /// unchanged and sets i_c to 9.
        /// </summary>
        public void dodajCeche(string cecha)
        {
            if (i_c < 8)
            {
                Cechy[i_c] = cecha;
            }   
            i_c++;
        }
        
    }
}
