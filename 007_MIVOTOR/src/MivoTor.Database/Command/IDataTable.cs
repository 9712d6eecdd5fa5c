/*
 * Contract for commands that receive a whole result table and read named fields from it.
 */
using System;
using System.Data;

namespace MivoTor.Database.Command
{
    public interface IDataTable
    {
        void setData(DataTable data);

        Boolean IsNull(String field);

        T Get<T>(String field);
    }
}
