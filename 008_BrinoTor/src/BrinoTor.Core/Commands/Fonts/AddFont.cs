/*
 * Adds a font face and returns the stored Font row. Because of OUTPUT INSERTED.*, the returned
 * Font carries every column of the new row, not just FontFace.
 */
using System.Data.SqlClient;
using MivoTor.Database.Command;
using BrinoTor.Core.Models;
using BrinoTor.Core.Extensions;

namespace BrinoTor.Core.Commands.Fonts
{
    public class AddFont : BaseCoreCommand
    {
        protected string FontFace;

        public AddFont(ICoreRepository Repository, string FontFace)
        {
            this.Repository = Repository;
            this.FontFace = FontFace;
        }

        public override SqlParameter[] getParamters()
        {
            return new SqlParameter[] { new SqlParameter("@FontFace", FontFace) };
        }

        public override string getQuery()
        {
            return @"INSERT Font (FontFace) 
                    OUTPUT INSERTED.*                        
                    VALUES 
                        (@FontFace);";
        }

        //----------------------------------------
        // Results
        public Font Result()
        {
            // If results() yields nothing, this unfilled Font is returned, never null. The break
            // keeps only the first item.
            Font Font = new Font();
            foreach (int index in base.results())
            {
                Font.From(this);
                break;
            }
            return Font;
        }
    }
}
