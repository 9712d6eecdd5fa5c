/*
 * Inserts one StatusTracking row for a user and returns it as a UserStatus model. The constructor
 * captures the values and getParamters maps them to parameters. The INSERT in getQuery echoes the
 * stored row through OUTPUT INSERTED.*, and Result reads the first returned row.
 */
using MivoTor.Database.Command;
using MivoTor.Database.SQLClient;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.UserStatuses
{
    public class AddUserStatus : BaseCoreCommand
    {
        protected int? IconID;
        protected int UserID;
        protected string Comments;
        protected DateTime? Start;
        protected DateTime? End;

        public AddUserStatus(ICoreRepository Repository, int? IconID
            , int UserID
            , string Comments
            , DateTime? Start
            , DateTime? End)
        {
            this.Repository = Repository;
            this.IconID = IconID;
            this.UserID = UserID;
            this.Comments = Comments;
            this.Start = Start;
            this.End = End;
        }

        public override SqlParameter[] getParamters()
        {
            SqlParameter iconid = (IconID.HasValue ? new SqlParameter("@IconID", IconID.Value) : new SqlParameter("@IconID", System.DBNull.Value));
            // A null Start or End is stored as NULL. FindUserStatus treats a NULL start as already
            // started and a NULL end as never ending, so a status with both left null is current
            // at once and indefinitely.
            SqlParameter start = (Start.HasValue ? new SqlParameter("@Start", Start) : new SqlParameter("@Start", System.DBNull.Value));
            SqlParameter end = (End.HasValue ? new SqlParameter("@End", End) : new SqlParameter("@End", System.DBNull.Value));

            return new SqlParameter[] {
                iconid,
                new SqlParameter("@UserID", UserID),
                new SqlParameter("@Comments", (object)Comments ?? System.DBNull.Value),
                start,
                end
            };
        }
        public override string getQuery()
        {
            // @Start fills StartTimeStamp and @End fills EndTimeStamp, so the parameter names
            // differ from the column names.
            return "INSERT StatusTracking (IconID, UserID, Comments, StartTimeStamp, EndTimeStamp) " +
                    @"OUTPUT INSERTED.*                        
                    VALUES 
                        (@IconID, @UserID, @Comments, @Start, @End);";
        }
        /// <summary>
        /// Returns an unfilled UserStatus, not null, when the insert outputs no row.
        /// </summary>
        public UserStatus Result()
        {
            UserStatus model = new UserStatus();

            foreach (var row in results())
            {
                model.From(this);
                break;
            }

            return model;
        }
    }
}
