/*
 * Holds a result table. results moves current through its rows, and IsNull and Get read fields
 * from whichever row is current.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace IXVONO.Hub.Core.Database.Command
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

		/// <summary>
		/// This is lazy: current changes only as the caller enumerates, so fields must be read
		/// inside the loop.
		/// </summary>
		protected IEnumerable<int> results()
		{
			int i = 0;

			foreach (var row in data.Rows)
			{
				current = (row as DataRow);
				yield return i;
				i++;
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
