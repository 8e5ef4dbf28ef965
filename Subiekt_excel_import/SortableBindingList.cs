/*
 * Lets a bound grid sort the list. ApplySortCore sorts the inner List<T> in place by one
 * property's values, records the property and direction the grid reads back, and raises a Reset so
 * every row is redrawn. RemoveSortCore only clears that record, and the items keep their sorted
 * order.
 */
using System.Collections.Generic;
using System.ComponentModel;

/// <summary>
/// A BindingList that a grid can sort by one of T's properties, e.g. by clicking a column header.
/// </summary>
public class SortableBindingList<T> : BindingList<T>
{
    private bool posortowana;
    private ListSortDirection kierunek;
    private PropertyDescriptor wlasciwosc;

    protected override bool SupportsSortingCore => true;
    protected override bool IsSortedCore => posortowana;
    protected override ListSortDirection SortDirectionCore => kierunek;
    protected override PropertyDescriptor SortPropertyCore => wlasciwosc;

    protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
    {
        // Flipping the sign reverses each comparison: comparing 3 with 5 gives -1 ascending and 1
        // descending.
        int znak = direction == ListSortDirection.Ascending ? 1 : -1;
        ((List<T>)Items).Sort((a, b) => znak * Comparer<object>.Default.Compare(prop.GetValue(a), prop.GetValue(b)));
        posortowana = true;
        kierunek = direction;
        wlasciwosc = prop;
        OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
    }

    protected override void RemoveSortCore()
    {
        posortowana = false;
        wlasciwosc = null;
    }
}
