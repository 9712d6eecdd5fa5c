/*
 * Ends a status without deleting it by setting the EndTimeStamp of one StatusTracking row. As a
 * non-query command it returns no row.
 */
using MivoTor.Database.Command;
using MivoTor.Database.SQLClient;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.UserStatuses
{
    public class RemoveUserStatus : BaseCoreNonQueryCommand
    {
        protected int ID;
        
        public RemoveUserStatus(ICoreRepository Repository, int ID)
        {
            this.Repository = Repository;
            this.ID = ID;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] {
                new SqlParameter("@ID", ID), 
                new SqlParameter("@End", DateTime.Now.AddSeconds(-10))
            };
        }
        public override string getQuery()
        {
            return @"UPDATE
                        StatusTracking
                     SET
                        EndTimeStamp=@End
                     WHERE
                        StatusTrackingID=@ID";
        }
    }
}
