/*
 * Returns every font as a lazily built sequence of Font objects, sorted by FontFace.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.Fonts
{
    public class ListFonts : BaseCoreCommand
    {
        public ListFonts(ICoreRepository Repository)
        {
            this.Repository = Repository;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { };
        }

        public override string getQuery()
        {
            // ORDER BY FontFace ASC fixes the order callers see; rows with equal faces have no set
            // order among themselves. Only FontID and FontFace are read.
            return @"SELECT
                        FontID,
                        FontFace
                    FROM
                        Font
                    ORDER BY
                        FontFace ASC";
        }

        //----------------------------------------
        // Results

        public IEnumerable<Font> Result()
        {
            // Each item gets its own Font, so a caller that keeps earlier items does not see them
            // change.
            foreach (int index in this.results())
            {
                Font model = new Font();
                model.From(this);
                yield return model;
            }
        }
    }
}
