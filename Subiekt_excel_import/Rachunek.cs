/// <summary>
/// One of the company's own bank accounts.
/// </summary>
public class Rachunek
{
    public Rachunek(int id, string nazwa, bool podstawowy)
    {
        Id = id;
        Nazwa = nazwa;
        Podstawowy = podstawowy;
    }

    public int Id { get; }
    public string Nazwa { get; }
    public bool Podstawowy { get; }
}
