/*
 * Reads every setting as a sequence of AppSetting objects. There is no filter and no ORDER BY, so
 * the row order is whatever the database gives.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.AppSettings
{
    public class ListAppSettings : BaseCoreCommand
    {
        public ListAppSettings(ICoreRepository Repository)
        {
            this.Repository = Repository;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { };
        }

        public override string getQuery()
        {
            return @"SELECT
                        Name,
                        Value
                    FROM
                        AppSetting";
        }

        //----------------------------------------
        // Results

        public IEnumerable<AppSetting> Result()
        {
            // As an iterator, this body runs only when the caller enumerates it. A new AppSetting
            // is made for each item, so earlier results are not overwritten.
            foreach (int index in this.results())
            {
                AppSetting model = new AppSetting();
                model.From(this);
                yield return model;
            }
        }
    }
}
