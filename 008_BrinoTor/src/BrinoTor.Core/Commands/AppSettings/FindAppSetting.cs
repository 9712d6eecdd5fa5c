/*
 * Reads one setting by name and returns it, or null when no row has that name.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.AppSettings
{
    public class FindAppSetting : BaseCoreCommand
    {
        protected string Name;

        public FindAppSetting(ICoreRepository Repository, string Name)
        {
            this.Repository = Repository;

            this.Name = Name;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { new SqlParameter("@Name", Name) };
        }

        public override string getQuery()
        {
            // Selects only Name and Value, the same two columns that ListAppSettings reads.
            return @"SELECT Name, Value
                    FROM 
                        AppSetting
                    WHERE
                        Name=@Name;";
        }

        //----------------------------------------
        // Results
        public AppSetting Result()
        {
            AppSetting Setting = new AppSetting();
            // Returns inside the loop on the first item. Falling out of the loop means no row
            // matched, so null is returned instead of the unfilled Setting.
            foreach (int index in this.results())
            {
                Setting.From(this);
                return Setting;
            }
            return null;
        }
    }
}
