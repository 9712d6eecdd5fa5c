using MivoTor.Database.Repository;

namespace BrinoTor.Core
{
    /// <summary>
    /// Adds nothing to IDatabase. Every command here takes this type as its Repository.
    /// </summary>
    public interface ICoreRepository : IDatabase
    {
    }
}
