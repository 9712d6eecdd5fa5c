/*
 * Holds a filled DataTable and walks it one row at a time: results() moves current from row to
 * row, and IsNull and Get read from whichever row it last reached.
 */
using System.Collections.Generic;
using System.Data;

namespace MivoTor.Database.Command
{
    public abstract class BaseDataTableCommand : BaseCommand, IDataTable
    {
        protected DataTable data;
        protected DataRow current;

        public void setData(DataTable data)
        {
            this.data = data;
            Success();
        }

        protected IEnumerable<int> results()
        {
            int index = 0;
            // current is set before each index is yielded, so field reads are valid only inside
            // the loop body; before any iteration current is null.
            foreach (DataRow row in data.Rows)
            {
                current = row;
                yield return index;
                index++;
            }
        }

        public bool IsNull(string field)
        {
            return current.IsNull(field);
        }

        public T Get<T>(string field)
        {
            return current.Field<T>(field);
        }
    }
}
