/// <summary>
/// A warehouse, by its symbol.
/// </summary>
public class Magazyn
{
    public Magazyn(string symbol, int id)
    {
        Symbol = symbol;
        Id = id;
    }

    public string Symbol { get; }
    public int Id { get; }
}
