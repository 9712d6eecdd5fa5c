/*
 * Pages another data-table command's rows by their Ordinal value. The inner SQL becomes a CTE,
 * each row is numbered and tagged with the total count, and only rows inside the page's range are
 * returned. The range parameters are added after the inner command's own parameters, and the total
 * is captured in setData before the table is passed on. All other calls go to the wrapped command.
 */
using System.Collections.Generic;
using System.Linq;
using MivoTor.Database.Command;
using System.Data.SqlClient;
using System.Data;

// pages based on an ordinal value
namespace BrinoTor.Core.Adapter
{
    public class PagedByOrdinalAdapter<T> : IDataTable, IDatabaseCommand where T : BaseDataTableCommand
    {
        protected T innerCommand;
        protected int start;
        protected int end;
        protected int total;

        /// <summary>
        /// A NULL Ordinal is ranked as 0, so such rows sort together with zero ordinals at the
        /// front. Rows with equal ordinals get row numbers in no guaranteed order.
        /// </summary>
        protected readonly string paginationString = @"
            WITH _pagination_data AS(
                {0}
                ), _pagination AS(
                select
                    *,
                    row_number() OVER(ORDER BY ISNULL(Ordinal,0) ASC) As _pagination_rownum,
                   (select COUNT(*) from _pagination_data) As _pagination_totalrows
                FROM _pagination_data
                )
                SELECT *
                    FROM
                _pagination
                WHERE _pagination_rownum between @_pagination_start and @_pagination_end ";

        public PagedByOrdinalAdapter(T command, int page, int perPage)
        {
            this.innerCommand = command;
            // The bounds are inclusive: page 2 with perPage 25 covers rows 26 to 50. A page of 1
            // or below always yields 1 to perPage.
            this.start = page > 1 ? ((page - 1) * perPage) + 1 : 1;
            this.end = page > 1 ? (page * perPage) : perPage;
        }

        // shared calls

        public T1 Get<T1>(string field)
        {
            return this.innerCommand.Get<T1>(field);
        }

        public SqlParameter[] getParamters()
        {
            var parameters = new List<SqlParameter>();

            // the parameters from the command we are decorating
            parameters.AddRange(this.innerCommand.getParamters());

            // the paging data the decorated command (this) is providing
            parameters.AddRange(new SqlParameter[]{
               new SqlParameter("@_pagination_start", this.start),
               new SqlParameter("@_pagination_end", this.end),
            });

            return parameters.ToArray();
        }

        public string getQuery()
        {
            return string.Format(this.paginationString, this.innerCommand.getQuery());
        }

        public bool IsNull(string field)
        {
            return this.innerCommand.IsNull(field);
        }

        public void setData(DataTable data)
        {
            // An empty page leaves total unchanged, which is 0 unless it was set before.
            if (data.Rows.Count > 0)
            {
                this.total = data.Rows[0].Field<int>("_pagination_totalrows");
            }

            this.innerCommand.setData(data);
        }

        public bool isSuccess()
        {
            return this.innerCommand.isSuccess();
        }

        public T InnerCommand()
        {
            return this.innerCommand;
        }

        public int GetTotal()
        {
            return this.total;
        }
    }
}
