/*
 * Inserts one UserLinkType row and reads the stored row back into a model through OUTPUT
 * INSERTED.*, including its generated key.
 */
using System;
using MivoTor.Database.Command;
using System.Data.SqlClient;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Repositories;

namespace BrinoTor.Core.Commands.UserLinkTypes
{
    public class AddUserLinkType : BaseCoreCommand
    {
        protected string LinkType;
        protected int? LinkOrder;

        public AddUserLinkType(ICoreRepository Repository, string LinkType, int? LinkOrder)
        {
            this.Repository = Repository;
            this.LinkType = LinkType;
            this.LinkOrder = LinkOrder;
        }

        public override SqlParameter[] getParamters()
        {
            // A SqlParameter whose Value is null counts as not supplied, so DBNull is used to
            // store SQL NULL when no order is given.
            var LinkOrderParameter = LinkOrder != null ? new SqlParameter("@LinkOrder", LinkOrder) : new SqlParameter("@LinkOrder", DBNull.Value);

            return new SqlParameter[] {
                new SqlParameter("@LinkType", LinkType),
                LinkOrderParameter
            };
        }

        public override string getQuery()
        {
            return @"INSERT UserLinkType (LinkType, LinkOrder) 
                    OUTPUT INSERTED.*                        
                    VALUES 
                        (@LinkType, @LinkOrder);";
        }

        /// <summary>
        /// Only the first result row is used. If no row comes back, an unfilled model is returned
        /// rather than null.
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
