/*
 * An observable collection that can replace its whole contents with one Reset notification instead
 * of one notification per item, and that delivers notifications on each subscriber's own
 * dispatcher thread. CollectionChanged is redeclared and raised only from the overridden
 * OnCollectionChanged, where the suppression flag is checked.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

/// <summary>
/// Observalcollecton which can suppress notification
/// </summary>
/// <typeparam name="T"></typeparam>
public sealed class ObservableBulkList<T> : ObservableCollection<T>
{
    private bool _SuppressNotification = false;

    internal ObservableBulkList()
        : base()
    {
    }

    public override event NotifyCollectionChangedEventHandler CollectionChanged;

    /// <summary>
    /// Replaces rather than appends: existing items are cleared first. Any failure, including a
    /// null array, is rethrown as InvalidCastException. The finally still resumes notifications and
    /// sends one Reset, so views resync to whatever items were added.
    /// </summary>
    public void AddRange(T[] data)
    {
        SuspendNotifications();
        Clear();

        try
        {
            foreach (T t in data)
            {
                Add(t);
            }
        }
        catch (Exception ex)
        {
            throw new InvalidCastException(ResourceStrings.rd(2130857374), ex);
        }
        finally
        {
            NotifyReset();
        }
    }

    internal void NotifyReset()
    {
        ResumeNotifications();
        NotifyCollectionChangedEventArgs reset =
            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);

        OnCollectionChanged(reset);
    }

    public void ResumeNotifications()
    {
        _SuppressNotification = false;
    }

    public void SuspendNotifications()
    {
        _SuppressNotification = true;
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        // Handlers posted with BeginInvoke run after this block ends, so they fall outside the
        // reentrancy guard.
        using (BlockReentrancy())
        {
            if (!_SuppressNotification)
            {
                NotifyCollectionChangedEventHandler eventHandler =
                    CollectionChanged;

                if (eventHandler == null)
                {
                    return;
                }

                Delegate[] delegates =
                    eventHandler.GetInvocationList();
                
                // Walk thru invocation list.
                foreach (NotifyCollectionChangedEventHandler
                    handler in delegates)
                {
                    // A handler whose target is a DispatcherObject owned by another thread is
                    // queued at DataBind priority and runs later. All other handlers run
                    // synchronously on the calling thread.
                    var dispatcherObject =
                        handler.Target as
                        System.Windows.Threading.DispatcherObject;

                    // If the subscriber is a DispatcherObject and different 
                    // thread.
                    if (dispatcherObject != null &&
                        !dispatcherObject.CheckAccess())
                    {
                        // Invoke handler in the target dispatcher's thread.
                        dispatcherObject.Dispatcher.BeginInvoke(
                            System.Windows.Threading.DispatcherPriority.DataBind,
                            handler, this, e);
                    }
                    else // Execute handler as is.
                    {
                        handler(this, e);
                    }
                }
            }
        }
    }
 
    /// <summary>
    /// Returns a new array snapshot that later changes to the list do not affect.
    /// </summary>
    public T[] CopyToArray()
    {
        return (from t in this select t).ToArray();
    }
}
