/*
 * Overwrites every editable column of one StatusTracking row, chosen by its StatusTrackingID, and
 * returns the updated row as a UserStatus. getParamters supplies the key plus the new values.
 * getQuery runs the UPDATE with OUTPUT INSERTED.* so the row comes back in its changed state, and
 * Result reads the first row of that output.
 */
using MivoTor.Database.Command;
using MivoTor.Database.SQLClient;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.UserStatuses
{
    public class ChangeUserStatus : BaseCoreCommand
    {
        /// <summary>
        /// ID selects the row to change. It appears only in the WHERE clause and is never written.
        /// </summary>
        protected int ID;
        protected int? IconID;
        protected int UserID;
        protected string Comments;
        protected DateTime? Start;
        protected DateTime? End;

        public ChangeUserStatus(ICoreRepository Repository
            , int ID
            , int? IconID
            , int UserID
            , string Comments
            , DateTime? Start
            , DateTime? End)
        {
            this.Repository = Repository;
            this.ID = ID;
            this.IconID = IconID;
            this.UserID = UserID;
            this.Comments = Comments;
            this.Start = Start;
            this.End = End;
        }

        public override SqlParameter[] getParamters()
        {
            // A null IconID, Start or End is written as NULL and clears any earlier value. Because
            // the UPDATE sets every column, callers must pass the current values of any fields
            // they mean to keep.
            SqlParameter iconid = (IconID.HasValue ? new SqlParameter("@IconID", IconID.Value) : new SqlParameter("@IconID", System.DBNull.Value));
            SqlParameter start = (Start.HasValue ? new SqlParameter("@Start", Start) : new SqlParameter("@Start", System.DBNull.Value));
            SqlParameter end = (End.HasValue ? new SqlParameter("@End", End) : new SqlParameter("@End", System.DBNull.Value));

            return new SqlParameter[] {
                new SqlParameter("@ID", ID), 
                iconid,
                new SqlParameter("@UserID", UserID),
                new SqlParameter("@Comments", (object)Comments ?? System.DBNull.Value),
                start,
                end
            };
        }
        public override string getQuery()
        {
            // In an UPDATE, INSERTED holds the new column values, so the output shows the row as
            // it is after the change.
            return @"Update StatusTracking
                     SET
                        IconID=@IconID,
                        UserID=@UserID,
                        Comments=@Comments,
                        StartTimeStamp=@Start,
                        EndTimeStamp=@End
                    OUTPUT INSERTED.*
                    WHERE
                        StatusTrackingID=@ID";
        }
        /// <summary>
        /// If ID matches no row, the UPDATE outputs nothing and Result returns an unfilled
        /// UserStatus rather than null.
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
