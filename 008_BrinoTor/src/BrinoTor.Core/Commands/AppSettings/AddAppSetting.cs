/*
 * Inserts a named setting with its value and returns the stored row as an AppSetting. getParamters
 * binds Name and Value to the placeholders in getQuery, and Result reads back what OUTPUT
 * INSERTED.* produces.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.AppSettings
{
    public class AddAppSetting : BaseCoreCommand
    {
        protected string Name;
        protected string Value;

        public AddAppSetting(ICoreRepository Repository, string Name, string Value)
        {
            this.Repository = Repository;

            this.Name = Name;
            this.Value = Value;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { 
                new SqlParameter("@Name", Name), 
                new SqlParameter("@Value", Value) 
            };
        }

        public override string getQuery()
        {
            return @"INSERT AppSetting (Name, Value) 
                    OUTPUT INSERTED.*                        
                    VALUES 
                        (@Name, @Value);";
        }

        //----------------------------------------
        // Results
        public AppSetting Result()
        {
            // Built before the loop, so the method returns an unfilled AppSetting rather than null
            // if no row comes back. Only the first item is read.
            AppSetting Setting = new AppSetting();
            foreach (int index in this.results())
            {
                Setting.From(this);
                break;
            }
            return Setting;
        }
    }
}
