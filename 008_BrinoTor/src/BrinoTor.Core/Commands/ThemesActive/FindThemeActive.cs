/*
 * Fetches one ThemesActive row by its ID with SELECT * and maps it into a ThemeActive.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.ThemesActive
{
    public class FindThemeActive : BaseCoreCommand
    {
        /// <summary>
        /// This is the ThemesActive row key, the same value ChangeThemeActive and RemoveThemeActive
        /// match on, not a ThemeID.
        /// </summary>
        protected int ID;

        public FindThemeActive(ICoreRepository Repository, int ID)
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
            return @"SELECT *
                     FROM 
                        ThemesActive                       
                    WHERE 
                        ID = @ID;";

        }

        /// <summary>
        /// Returns the first item's model, or null when no row has that ID; in that case the model
        /// created before the loop is dropped.
        /// </summary>
        public ThemeActive Result()
        {


            var model = new ThemeActive();


            foreach (int index in this.results())
            {

                model.From(this);

                return model;

            }

            return null;

        }

    }


}
