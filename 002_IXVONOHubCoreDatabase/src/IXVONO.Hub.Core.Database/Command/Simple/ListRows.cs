/*
 * Runs a query returning a date, a number and a text column, and maps each result row to a
 * SampleRow through the base class's row cursor.
 */
using System.Data.Common;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using IXVONO.Hub.Core.Database.Model;

namespace IXVONO.Hub.Core.Database.Command.Simple
{
	public class ListRows : BaseDataTableCommand
	{
		public override SqlParameter[] getParameters()
		{
			return new SqlParameter[] { new SqlParameter("this", "that") };
		}

		public override string getQuery()
		{
			// The WHERE clause compares the literal 'that' with @this. Since getParameters passes
			// "that", the clause is true and one row comes back; any other value would return
			// none.
			return "SELECT GETDATE() as NOW, 1 as a_number, 'this' as a_string where 'that' = @this";
		}

		public DateTime getDate(string field) {
			return this.Get<DateTime>(field);
		}

		public string getText(string field)
		{
			return this.Get<string>(field);
		}

		public int getInt(string field)
		{
			return this.Get<int>(field);
		}

		/// <summary>
		/// Each SampleRow is built from the row that results has just made current, using the
		/// query's column aliases.
		/// </summary>
		public IEnumerable<SampleRow> rows()
		{
			foreach (int index in results())
			{
				SampleRow model = new SampleRow();
				model.now = getDate("NOW");
				model.number = getInt("a_number");
				model.text = getText("a_string");
				yield return model;
			}
		}
	}
}
