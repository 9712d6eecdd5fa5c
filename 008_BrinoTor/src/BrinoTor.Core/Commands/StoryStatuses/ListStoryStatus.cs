/*
 * Lists every StoryStatus as its ID and Name, unfiltered and unordered, mapping each item from
 * results() into a new StoryStatus.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Extensions;
using BrinoTor.Core.Models;

namespace BrinoTor.Core.Commands.StoryStatuses
{
    public class ListStoryStatus : BaseCoreCommand
    {
        public ListStoryStatus(ICoreRepository Repository)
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
                        ID,
                        Name
                    FROM
                        StoryStatus";
        }

        /// <summary>
        /// Enumeration is deferred: results() is first called only when the caller starts
        /// enumerating. Each yielded StoryStatus is a separate object.
        /// </summary>
        public IEnumerable<StoryStatus> Result()
        {




            foreach (int index in this.results())
            {
                var model = new StoryStatus();

                model.From(this);

                yield return model;

            }
        }
    }
}
