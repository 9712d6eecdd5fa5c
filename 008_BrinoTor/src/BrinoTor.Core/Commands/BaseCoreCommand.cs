/*
 * Base for row-returning commands. execute hands the command to the Repository that the subclass
 * constructor assigns and reports isSuccess.
 */
using System.Web;
using MivoTor.Database.Command;
using MivoTor.Database.Attribute;
using MivoTor.Database.Execute;

namespace BrinoTor.Core.Commands
{
    public abstract class BaseCoreCommand : BaseDataTableCommand
    {
        protected ICoreRepository Repository;

        public bool execute()
        {
            Repository.execute(this);
            return this.isSuccess();
        }
    }
}
