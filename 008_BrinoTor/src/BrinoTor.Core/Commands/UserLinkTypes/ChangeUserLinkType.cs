/*
 * Updates the UserLinkType row whose LinkTypeID matches ID and returns its values after the update
 * through OUTPUT INSERTED.*.
 */
using System;
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinkTypes
{
    public class ChangeUserLinkType : BaseCoreCommand
    {
        protected int ID;
        protected string LinkType;
        protected int? LinkOrder;

        public ChangeUserLinkType(ICoreRepository Repository, int ID, string LinkType, int? LinkOrder)
        {
            this.Repository = Repository;
            this.ID = ID;
            this.LinkType = LinkType;
            this.LinkOrder = LinkOrder;
        }

        /// <summary>
        /// Both columns are always overwritten. A null LinkOrder stores NULL rather than keeping
        /// the old order.
        /// </summary>
        public override SqlParameter[] getParamters()
        {
            var LinkOrderParameter = LinkOrder != null ? new SqlParameter("@LinkOrder", LinkOrder) : new SqlParameter("@LinkOrder", DBNull.Value);

            return new SqlParameter[] {
                new SqlParameter("@ID", ID),
                new SqlParameter("@LinkType", LinkType),
                LinkOrderParameter
            };
        }

        public override string getQuery()
        {
            return @"Update UserLinkType
                     SET
                        LinkType=@LinkType,
                        LinkOrder=@LinkOrder
                    OUTPUT INSERTED.*
                    WHERE
                        LinkTypeID=@ID";
        }

        /// <summary>
        /// When no row has the given ID, nothing is output and the result is an unfilled model, not
        /// null. With rows, only the first is copied.
        /// </summary>
        public UserLinkType Result()
        {
            var model = new UserLinkType();
            foreach (var row in this.results())
            {
                model.From(this);
                break;
            }

            return model;
        }
    }
}
