/*
 * Selects one computed row of time, number and text. A parameter filters it, so the row appears
 * only when @this equals 'that'. rows() turns each result row into a SampleRow.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MivoTor.Database.Model;

namespace MivoTor.Database.Command.Simple
{
    public class ListRows : BaseDataTableCommand
    {
        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { new SqlParameter("this", "that") };
        }

        public override string getQuery()
        {
            return @"SELECT GETDATE() as NOW, 1 as a_number, 'this' as a_string where 'that' = @this";
        }

        public DateTime getDate(String field)
        {
            return Get<DateTime>(field);
        }

        public string getText(String field)
        {
            return Get<String>(field);
        }

        public int getInt(String field)
        {
            return Get<Int32>(field);
        }

        public IEnumerable<SampleRow> rows()
        {
            // The index is unused; iterating results() is what moves current, so each get call
            // reads the row just reached.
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
