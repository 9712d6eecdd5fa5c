/*
 * Handle returned by transact: the caller calls complete to keep the work, then disposes it.
 */
using System;

namespace MivoTor.Database.Repository
{
    public interface IScope : IDisposable
    {
        void complete();
    }
}
