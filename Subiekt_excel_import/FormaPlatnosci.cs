/// <summary>
/// A payment form with its term in days.
/// </summary>
public class FormaPlatnosci
{
    public FormaPlatnosci(int id, string nazwa, int termin)
    {
        Id = id;
        Nazwa = nazwa;
        Termin = termin;
    }

    public int Id { get; }
    public string Nazwa { get; }
    public int Termin { get; }
}
