/*
 * Loads the full Themes row for one ThemeID with SELECT * and maps it into a Theme model.
 */
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.Themes
{
    public class FindTheme : BaseCoreCommand
    {
        protected int ThemeID;

        public FindTheme(ICoreRepository Repository, int ThemeID)
        {
            this.Repository = Repository;
            this.ThemeID = ThemeID;
        }

        public override SqlParameter[] getParamters()
        {
            return new[]
            {
                new SqlParameter("@ThemeID", ThemeID)
            };
        }

        public override string getQuery()
        {
            return @"SELECT *
                     FROM 
                        Themes                     
                    WHERE 
                        ThemeID = @ThemeID;";

        }

        /// <summary>
        /// Returns the model filled from the first item results() yields, or null when no theme has
        /// that ThemeID, so callers must handle a null result.
        /// </summary>
        public Theme Result()
        {


            var model = new Theme();


            foreach (int index in this.results())
            {

                model.From(this);

                return model;

            }

            return null;

        }

    }


}
