/*
 * Inserts one StatusIcon row and hands back the stored row as a StatusIcon model. The constructor
 * captures the four column values, and getParamters binds them to the named placeholders in
 * getQuery. Result reads the row that OUTPUT INSERTED.* returns, including columns the insert does
 * not set itself, such as IconID.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Commands.StatusIcons
{
    public class AddStatusIcon : BaseCoreCommand
    {
        protected string IconName;
        protected string IconGraphic;
        protected string IconDisplay;
        protected int? IconOrderNum;

        public AddStatusIcon(ICoreRepository Repository, string IconName, string IconGraphic, string IconDisplay, int? IconOrderNum)
        {
            this.Repository = Repository;
            this.IconName = IconName;
            this.IconGraphic = IconGraphic;
            this.IconDisplay = IconDisplay;
            this.IconOrderNum = IconOrderNum;
        }

        public override SqlParameter[] getParamters()
        {
            // A missing order number is bound as DBNull.Value, which SqlClient sends as SQL NULL.
            // For example, an IconOrderNum of null stores NULL in the column, while 3 stores 3.
            SqlParameter IconOrderNumParameter = IconOrderNum.HasValue ? new SqlParameter("@IconOrderNum", IconOrderNum.Value) : new SqlParameter("@IconOrderNum", System.DBNull.Value);

            return new[]
            {
                new SqlParameter("@IconName", IconName),
                new SqlParameter("@IconGraphic", IconGraphic),
                new SqlParameter("@IconDisplay", IconDisplay),
                IconOrderNumParameter
            };
        }

        public override string getQuery()
        {
            return @"INSERT StatusIcons (IconName, IconGraphic, IconDisplay, IconOrderNum) 
                    OUTPUT INSERTED.*                        
                    VALUES 
                        (@IconName, @IconGraphic, @IconDisplay, @IconOrderNum);";
        }

        /// <summary>
        /// Stops after the first item. If results() yields nothing, the freshly constructed
        /// StatusIcon comes back unfilled rather than null.
        /// </summary>
        public StatusIcon Result()
        {


            var model = new StatusIcon();


            foreach (int index in this.results())
            {

                model.From(this);

                break;

            }

            return model;
        }

    }
}
