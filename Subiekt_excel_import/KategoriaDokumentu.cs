/// <summary>
/// A document category.
/// </summary>
public class KategoriaDokumentu
{
    public KategoriaDokumentu(int id, string nazwa)
    {
        Id = id;
        Nazwa = nazwa;
    }

    public int Id { get; }
    public string Nazwa { get; }
}
