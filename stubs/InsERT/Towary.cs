// Stand-in for the ERP program's products (InsERT): a product with its kit components, read from
// tw__Towar and tw_Komplet.
using System;
using System.Collections.Generic;

namespace InsERT
{
    public class TowaryManager
    {
        private readonly Subiekt sub;

        internal TowaryManager(Subiekt sub) => this.sub = sub;

        public Towar WczytajTowar(int id)
        {
            if (sub.Wiersze("SELECT tw_Id FROM tw__Towar WHERE tw_Id = $1", id).Count == 0)
                throw new ArgumentException("Nie ma towaru o identyfikatorze " + id);
            var towar = new Towar();
            foreach (var w in sub.Wiersze("SELECT kpl_IdSkladnik, kpl_Liczba FROM tw_Komplet WHERE kpl_IdKomplet = $1 ORDER BY kpl_IdSkladnik", id))
                towar.Skladniki.Lista.Add(new TwSkladnik { TowarId = (int)w[0], Ilosc = (decimal)w[1] });
            return towar;
        }

        /// <summary>
        /// A new product, not saved.
        /// </summary>
        public Towar DodajTowar() => new Towar();
    }

    public class Towar
    {
        public TwSkladniki Skladniki { get; } = new TwSkladniki();
    }

    public class TwSkladniki
    {
        internal readonly List<TwSkladnik> Lista = new List<TwSkladnik>();

        public int Liczba => Lista.Count;

        /// <summary>
        /// Indexed from 1.
        /// </summary>
        public TwSkladnik this[int i] => Lista[i - 1];
    }

    public class TwSkladnik
    {
        public int TowarId { get; internal set; }
        public decimal Ilosc { get; internal set; }
    }
}
