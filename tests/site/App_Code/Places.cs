/*
 * Supplies the data-binding page with three rows that form a triangle, the first with a name and
 * the others with a point only.
 */
using System.Collections.Generic;
using Subgurim.Controles;

/// <summary>Rows for the data-binding page's ObjectDataSource.</summary>
public class Places
{
    public List<DataSourceField> Triangle()
    {
        return new List<DataSourceField> {
            new DataSourceField(10, 10, "first"), new DataSourceField(11, 10), new DataSourceField(11, 11) };
    }
}
