using System;
using System.Linq;
using System.Threading;

/// <summary>
/// Scoped monitor lock. It enters in the constructor and exits on Dispose, so it must be disposed
/// on the same thread that created it.
/// </summary>
class Lock : IDisposable
{
	private object m_pObject;

	public Lock(object pObject)
	{
		m_pObject = pObject;
		// Monitor.Enter throws on a null object, so the object passed in must not be null.
		Monitor.Enter(m_pObject);
	}

	/// <summary>
	/// Release the lock
	/// </summary>
	private void Release()
	{
		Monitor.Exit(m_pObject);
	}


	/// <summary>
	/// Release the lock when disposing
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		// Release happens only on an explicit Dispose, because without a finalizer nothing calls
		// this with false.
		if (disposing)
		{
			Release();
		}
	}

	/// <summary>
	/// Release managed and unmanaged resources
	/// </summary>
	public void Dispose()
	{
		// Release managed and unmanaged resources
		Dispose(true);
		// Prevent GC from running the finalizer
		GC.SuppressFinalize(this);
	}
}
