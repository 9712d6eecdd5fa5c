/*
 * Overwrites all four editable columns of the StatusIcons row whose IconID equals the given ID,
 * and returns the row as it reads after the update. The values flow from the constructor through
 * getParamters into the placeholders in getQuery. Result maps the OUTPUT INSERTED.* row into a
 * StatusIcon.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.StatusIcons
{
    public class ChangeStatusIcon : BaseCoreCommand
    {
        protected int ID;
        protected string IconName;
        protected string IconGraphic;
        protected string IconDisplay;
        protected int? IconOrderNum;

        public ChangeStatusIcon(ICoreRepository Repository, int ID, string IconName, string IconGraphic, string IconDisplay, int? IconOrderNum)
        {
            this.Repository = Repository;
            this.ID = ID;
            this.IconName = IconName;
            this.IconGraphic = IconGraphic;
            this.IconDisplay = IconDisplay;
            this.IconOrderNum = IconOrderNum;
        }

        public override SqlParameter[] getParamters()
        {
            // Null is handled the same way as on insert. Because every column is written, a null
            // order number clears the stored value to NULL instead of leaving it as it was.
            SqlParameter IconOrderNumParameter = IconOrderNum.HasValue ? new SqlParameter("@IconOrderNum", IconOrderNum.Value) : new SqlParameter("@IconOrderNum", System.DBNull.Value);

            return new[]
            {
                new SqlParameter("@ID", ID),
                new SqlParameter("@IconName", IconName),
                new SqlParameter("@IconGraphic", IconGraphic),
                new SqlParameter("@IconDisplay", IconDisplay),
                IconOrderNumParameter
            };
        }

        public override string getQuery()
        {
            return @"Update StatusIcons
                     SET
                        IconName=@IconName,
                        IconGraphic=@IconGraphic,
                        IconDisplay=@IconDisplay,
                        IconOrderNum=@IconOrderNum
                    OUTPUT INSERTED.*
                    WHERE
                        IconID=@ID";
        }

        /// <summary>
        /// When no row has that IconID, the update outputs nothing and this returns an unfilled
        /// StatusIcon, not null. A null check therefore cannot tell a caller that nothing matched.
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
