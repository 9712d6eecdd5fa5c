/*
 * Inserts one row into UserLinks and hands back a UserLink model built after the insert. The
 * constructor stores every column value in a field, getParamters turns those fields into SQL
 * parameters, and getQuery supplies the INSERT whose OUTPUT INSERTED.* clause returns the stored
 * row. Result then makes at most one pass over results(). The fields must be set before the
 * parameter and query methods run, because both read only from them.
 */
using MivoTor.Database.Command;
using MivoTor.Database.SQLClient;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;
using System;
using System.Data.SqlClient;

namespace BrinoTor.Core.Commands.UserLinks
{
    public class AddUserLink : BaseCoreCommand
    {
        /// <summary>
        /// Each nullable field maps to a column that can be stored as NULL, and getParamters sends
        /// a null as DBNull.Value rather than leaving the parameter out.
        /// </summary>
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
        
        public AddUserLink(ICoreRepository Repository, int? UserID, string LinkDesc, string Link, string LinkTarget, int? LinkTypeID, int? LinkSubTypeId, int? MenuId, int? ItemId, int? ContentId, DateTime? DateCreated)
        {
            this.Repository = Repository;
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

        public override SqlParameter[] getParamters()
        {
            // Every nullable value still produces a parameter, so each placeholder in getQuery is
            // always bound. For example, a null MenuId sends @MenuId as DBNull.Value and the
            // MenuId column is stored as NULL.
            SqlParameter uid = (UserID.HasValue ? new SqlParameter("@UserID", UserID.Value) : new SqlParameter("@UserID", System.DBNull.Value));
            SqlParameter linktypeid = (LinkTypeID.HasValue ? new SqlParameter("@LinkTypeID", LinkTypeID.Value) : new SqlParameter("@LinkTypeID", System.DBNull.Value));
            SqlParameter linksubtypeId = (LinkSubTypeId.HasValue ? new SqlParameter("@LinkSubTypeId", LinkSubTypeId.Value) : new SqlParameter("@LinkSubTypeId", System.DBNull.Value));
            SqlParameter menuid = (MenuId.HasValue ? new SqlParameter("@MenuId", MenuId.Value) : new SqlParameter("@MenuId", System.DBNull.Value));
            SqlParameter itemid = (ItemId.HasValue ? new SqlParameter("@ItemID", ItemId.Value) : new SqlParameter("@ItemID", System.DBNull.Value));
            SqlParameter contentid = (ContentId.HasValue ? new SqlParameter("@ContentId", ContentId.Value) : new SqlParameter("@ContentId", System.DBNull.Value));
            SqlParameter datecreated = (DateCreated.HasValue ? new SqlParameter("@DateCreated", DateCreated) : new SqlParameter("@DateCreated", System.DBNull.Value));

            // SqlClient binds these parameters by name, so only the names have to match the
            // placeholders in getQuery. The order of the array does not matter.
            return new SqlParameter[] {
                uid,
                new SqlParameter("@LinkDesc", (object)LinkDesc ?? System.DBNull.Value),
                new SqlParameter("@Link", (object)Link ?? System.DBNull.Value),
                new SqlParameter("@LinkTarget", (object)LinkTarget ?? System.DBNull.Value),
                linktypeid,
                linksubtypeId,
                menuid,
                itemid,
                contentid,
                datecreated
            };
        }
        public override string getQuery()
        {
            // OUTPUT INSERTED.* makes the INSERT return the new row, including columns not listed
            // here, such as a generated key if the table has one. That returned row is what
            // results() yields.
            return "INSERT UserLinks (UserID, LinkDesc, Link, LinkTarget, LinkTypeID, LinkSubTypeId, MenuId, ItemId, ContentId, DateCreated) " +
                    @"OUTPUT INSERTED.*                        
                    VALUES 
                        (@UserID, @LinkDesc, @Link, @LinkTarget, @LinkTypeID, @LinkSubTypeId, @MenuId, @ItemId, @ContentId, @DateCreated);";
        }
        /// <summary>
        /// The loop breaks after its first pass, so at most one row is read. If results() yields
        /// nothing, the new, unfilled UserLink is returned instead of null.
        /// </summary>
        public UserLink Result()
        {
            UserLink model = new UserLink();

            foreach (var row in results())
            {
                model.From(this);
                break;
            }

            return model;
        }
    }
}
