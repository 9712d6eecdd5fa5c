/*
 * Contract for commands that receive a result table and read its fields by name.
 */
using System;
using System.Data;

namespace IXVONO.Hub.Core.Database.Command
{
	public interface IDataTable
	{
		void setData(DataTable data);

		Boolean IsNull(string field);

		T Get<T>(string field);
	}
}
