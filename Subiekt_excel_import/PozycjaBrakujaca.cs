/*
 * Plain data pair: an integer IdTw and a decimal IloscBrakujaca.
 */
namespace Subiekt_excel_import
{

    public class PozycjaBrakujaca
    {
        public int IdTw { get; set; }
        public decimal IloscBrakujaca { get; set; }
    }

}
