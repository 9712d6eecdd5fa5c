/*
 * Looks up the status a user has at the present moment. getQuery picks the single latest-starting
 * row for that user whose start is not in the future. Result then rejects that row if its end has
 * already passed.
 */
using MivoTor.Database.Command;
using MivoTor.Database.SQLClient;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.UserStatuses
{
    public class FindUserStatus : BaseCoreCommand
    {
        protected int UserID;
        
        public FindUserStatus(ICoreRepository Repository
            , int UserID)
        {
            this.Repository = Repository;
            this.UserID = UserID;
        }

        public override SqlParameter[] getParamters()
        {
            // @Now is read when the parameters are built, while Result compares End with a
            // separate, later DateTime.Now.
            return new SqlParameter[] {
                new SqlParameter("@UserID", UserID),
                new SqlParameter("@Now", DateTime.Now)
            };
        }
        public override string getQuery()
        {
            return @"SELECT TOP 1
                        StatusTrackingID,
                        IconID,
                        UserID,
                        Comments,
                        StartTimeStamp,
                        EndTimeStamp
                    FROM
                        StatusTracking
                    WHERE
                        UserID=@UserID
                    AND
                        ISNULL(StartTimeStamp, @Now) <= @Now
                    ORDER BY
                        StartTimeStamp DESC";
        }
        public UserStatus Result()
        {
            UserStatus model = new UserStatus();

            foreach (var row in results())
            {
                model.From(this);
                // Example: start 09:00, end 10:00 and now 11:00 gives null, while a row with no
                // end is returned. Null is also returned when no row matches at all.
                if(!model.End.HasValue || model.End.Value > DateTime.Now)
                {
                    return model;
                }
            }

            return null;
        }
    }
}
