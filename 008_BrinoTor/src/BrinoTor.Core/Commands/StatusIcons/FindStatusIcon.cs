/*
 * Looks up a single status icon by IconID, selecting its five columns, and maps it through From
 * into a StatusIcon.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Data.SqlClient;
namespace BrinoTor.Core.Commands.StatusIcons
{
    public class FindStatusIcon : BaseCoreCommand
    {
        protected int ID;

        public FindStatusIcon(ICoreRepository Repository, int ID)
        {
            this.Repository = Repository;
            this.ID = ID;
        }

        public override SqlParameter[] getParamters()
        {
            return new[]
            {
                new SqlParameter("@ID", ID)
            };
        }

        public override string getQuery()
        {
            return @"SELECT 
                        IconID,
                        IconName,
                        IconGraphic,
                        IconDisplay,
                        IconOrderNum
                    FROM
                        StatusIcons
                    WHERE
                        IconID=@ID";
        }

        /// <summary>
        /// Returns the model filled from the first item results() yields, or null when no icon has
        /// that ID. In the null case the model built before the loop is discarded.
        /// </summary>
        public StatusIcon Result()
        {


            var model = new StatusIcon();


            foreach (int index in this.results())
            {

                model.From(this);

                return model;

            }

            return null;

        }

    }


}
