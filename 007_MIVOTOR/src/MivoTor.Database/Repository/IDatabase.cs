/*
 * Runs a command on its own, or as the first step of a scope that the caller completes and
 * disposes.
 */
using MivoTor.Database.Command;

namespace MivoTor.Database.Repository
{
    public interface IDatabase
    {
        void execute(IDatabaseCommand adapter);
        IScope transact(IDatabaseCommand adapter);
    }
}
