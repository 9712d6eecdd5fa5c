/*
 * Overwrites every column of one UserLinks row, chosen by ID, with the constructor arguments. The
 * row comes back as stored after the update through OUTPUT INSERTED.*. getParamters maps each null
 * argument to DBNull, and Result copies the first output row into a UserLink.
 */
using System;
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinks
{
    public class ChangeUserLink : BaseCoreCommand
    {
        protected int ID;
        protected int? UserID;
        protected string LinkDesc;
        protected string Link;
        protected string LinkTarget;
        protected int? LinkTypeID;
        protected int? LinkSubTypeId;
        protected int? MenuId;
        protected int? ItemId;
        protected int? ContentId;
        protected DateTime? DateCreated;

        public ChangeUserLink(ICoreRepository Repository, int ID, int? UserID, string LinkDesc, string Link, string LinkTarget, 
                               int? LinkTypeID, int? LinkSubTypeId, int? MenuId, int? ItemId, int? ContentId, DateTime? DateCreated)
        {
            this.Repository = Repository;
            this.ID = ID;
            this.UserID = UserID;
            this.LinkDesc = LinkDesc;
            this.Link = Link;
            this.LinkTarget = LinkTarget;
            this.LinkTypeID = LinkTypeID;
            this.LinkSubTypeId = LinkSubTypeId;
            this.MenuId = MenuId;
            this.ItemId = ItemId;
            this.ContentId = ContentId;
            this.DateCreated = DateCreated;
        }

        /// <summary>
        /// Null ints, strings and dates become DBNull because a SqlParameter with a null Value
        /// counts as unsupplied. Passing null therefore clears the column instead of keeping it:
        /// with MenuId null, the row's MenuId becomes NULL. DateCreated is rewritten the same way.
        /// </summary>
        public override SqlParameter[] getParamters()
        {
            var UserIDParameter = UserID != null ? new SqlParameter("@UserID", UserID.Value) : new SqlParameter("@UserID", DBNull.Value);
            var LinkTypeIDParameter = LinkTypeID != null ? new SqlParameter("@LinkTypeID", LinkTypeID.Value) : new SqlParameter("@LinkTypeID", DBNull.Value);
            var LinkSubTypeIdParameter = LinkSubTypeId != null ? new SqlParameter("@LinkSubTypeId", LinkSubTypeId.Value) : new SqlParameter("@LinkSubTypeId", DBNull.Value);
            var MenuIdParameter = MenuId != null ? new SqlParameter("@MenuId", MenuId.Value) : new SqlParameter("@MenuId", DBNull.Value);
            var ItemIDParameter = ItemId != null ? new SqlParameter("@ItemId", ItemId.Value) : new SqlParameter("@ItemId", DBNull.Value);
            var ContentIdParameter = ContentId != null ? new SqlParameter("@ContentId", ContentId.Value) : new SqlParameter("@ContentId", DBNull.Value);
            var DateCreatedParameter = DateCreated != null ? new SqlParameter("@DateCreated", DateCreated) : new SqlParameter("@DateCreated", DBNull.Value);

            return new SqlParameter[] {
                new SqlParameter("@ID", ID),
                UserIDParameter,
                new SqlParameter("@LinkDesc", (object)LinkDesc ?? DBNull.Value),
                new SqlParameter("@Link", (object)Link ?? DBNull.Value),
                new SqlParameter("@LinkTarget", (object)LinkTarget ?? DBNull.Value),
                LinkTypeIDParameter,
                LinkSubTypeIdParameter,
                MenuIdParameter,
                ItemIDParameter,
                ContentIdParameter,
                DateCreatedParameter                
            };
        }

        /// <summary>
        /// In an UPDATE, OUTPUT INSERTED.* yields the new values, so Result sees exactly what was
        /// written. In this form the OUTPUT clause sits before WHERE.
        /// </summary>
        public override string getQuery()
        {
            return @"Update UserLinks                     
                     SET
                        UserID=@UserID,
                        LinkDesc=@LinkDesc,
                        Link=@Link,
                        LinkTarget=@LinkTarget,
                        LinkTypeID=@LinkTypeID,
                        LinkSubTypeId=@LinkSubTypeId,
                        MenuId=@MenuId,
                        ItemId=@ItemId,
                        ContentId=@ContentId,
                        DateCreated=@DateCreated
                    OUTPUT INSERTED.*
                    WHERE
                        ID=@ID";
        }

        /// <summary>
        /// If no row has the ID, nothing is output and an unfilled UserLink is returned, not null.
        /// </summary>
        public UserLink Result()
        {
            var model = new UserLink();
            foreach (var row in this.results())
            {
                model.From(this);
                break;
            }

            return model;
        }
    }
}
