/*
 * Disposable scope that the caller marks with complete before disposing it.
 */
using System;

namespace IXVONO.Hub.Core.Database.Repository
{
	public interface IScope : IDisposable
	{
		void complete();
	}
}
