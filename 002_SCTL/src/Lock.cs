using System;
using System.Threading;

class Lock : IDisposable
{
    private object m_pObject;

    public Lock(object pObject)
    {
        m_pObject = pObject;
        Monitor.Enter(m_pObject);
    }

    private void ReleaseLock()
    {
        Monitor.Exit(m_pObject);
    }

    protected virtual void Dispose(bool Disposing)
    {
        if (Disposing)
    	{
            ReleaseLock();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
