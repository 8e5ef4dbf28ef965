using System;

/// <summary>
/// One row of the documents grid.
/// </summary>
public class DGVDokument
{
    public int IDSGT { get; set; }
    public DateTime DataWystawienia { get; set; }
    public string Numer { get; set; }
    public decimal Watrosc { get; set; }
    public string Kontrahent { get; set; }
    public string Status { get; set; }
}
