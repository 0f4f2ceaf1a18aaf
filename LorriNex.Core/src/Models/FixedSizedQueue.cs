using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;

namespace LorriNex.Core.Models
{
    /// <summary>
    /// A Fixed sized queue that limits the length of the queue
    /// </summary>
    /// <typeparam name="T">the type of queue</typeparam>
    [Serializable]
    [DebuggerDisplay("Count = {Count}, Limit = {Limit}")]
    public class FixedSizedQueue<T> : IReadOnlyCollection<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Count, Enqueue, Clear and GetEnumerator all take _lock before touching _queue.
        /// </summary>
        private readonly Queue<T> _queue = new Queue<T>();
        private readonly object _lock = new object();

        /// <summary>
        /// Initializes a new instance of the FixedSizedQueue class.
        /// </summary>
        /// <param name="limit">the maximum size of the queue</param>
        /// <exception cref="ArgumentOutOfRangeException">throws if the limit is zero or less</exception>
        public FixedSizedQueue(int limit)
        {
            // With a limit of zero, Enqueue would drop every item it adds, leaving the queue
            // always empty.
            if (limit < 1)
            {
                throw new ArgumentOutOfRangeException("limit");
            }

            Limit = limit;
        }
        /// <summary>
        /// Initializes a new instance of the FixedSizedQueue class.
        /// </summary>
        /// <param name="collection">a populated <see cref="T:List"/> of the same type.</param>
        public FixedSizedQueue(IEnumerable<T> collection)
        {
            // An empty collection would give a limit of zero, which the limit-only constructor
            // rejects.
            if (collection == null || !collection.Any())
            {
                throw new ArgumentException("Can not initialize the Queue with a null or empty collection", nameof(collection));
            }

            _queue = new Queue<T>(collection);
            // The limit is the starting count, e.g. three items give a limit of 3, so each later
            // Enqueue drops the oldest.
            Limit = _queue.Count;
        }
        /// <summary>
        /// Initializes a new instance of the FixedSizedQueue class.
        /// </summary>
        /// <param name="collection">a populated <see cref="T:List"/> of the same type.</param>
        /// <param name="limit">the maximum number of items that can be stored in the queue.</param>
        public FixedSizedQueue(IEnumerable<T> collection, int limit)
        {
            if (collection == null || !collection.Any())
            {
                throw new ArgumentException("Can not initialize the Queue with a null or empty collection", nameof(collection));
            }

            _queue = new Queue<T>(collection);
            // Items beyond the limit stay until the next Enqueue trims them, e.g. five items with
            // limit 3 stay five until an Enqueue leaves three.
            Limit = limit;
        }

        /// <summary>
        /// Gets the number of items in the queue.
        /// </summary>
        public int Count
        {
            get
            {
                lock (_lock)
                {
                    return _queue.Count;
                }
            }
        }

        /// <summary>
        /// Gets the limit of the queeue.
        /// </summary>
        public int Limit { get; }

        /// <summary>
        /// Adds an item to the queue, dropping the oldest items while the limit is exceeded.
        /// </summary>
        /// <param name="item">the item to be added</param>
        public void Enqueue(T item)
        {
            lock (_lock)
            {
                // The lock is reentrant on the same thread, so a CollectionChanged handler that
                // calls Enqueue gets here; this check stops it when more than one handler is
                // attached.
                CheckReentrancy();
                _queue.Enqueue(item);

                // A loop, not a single Dequeue, because a queue built from a larger collection can
                // be several items over. With limit 3 holding a, b, c, enqueuing d leaves b, c, d.
                while (_queue.Count > Limit)
                {
                    _queue.Dequeue();
                }

                // Handlers run while _lock is still held. Reset is raised rather than Add or
                // Remove because one Enqueue can both add and drop items.
                OnCountPropertyChanged();
                OnIndexerPropertyChanged();
                OnCollectionReset();
            }
        }

        /// <summary>
        /// Removes all objects from the queue.
        /// </summary>
        public void Clear()
        {
            lock (_lock)
            {
                CheckReentrancy();
                _queue.Clear();

                OnCountPropertyChanged();
                OnIndexerPropertyChanged();
                OnCollectionReset();
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="T:FixedSizedQueue"/>.
        /// </summary>
        /// <returns>An <see cref="T:IEnumerable"/> for the <see cref="T:FixedSizedQueue"/>.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            lock (_lock)
            {
                // The copy is taken inside the lock, so callers can enumerate after it is released
                // without seeing later changes.
                return new List<T>(_queue).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// PropertyChanged event (per <see cref="T:INotifyPropertyChanged"/>).
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            // The protected PropertyChanged event is reachable from outside only through
            // INotifyPropertyChanged.
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }

        /// <summary>
        /// Only _monitor is serialized; the reentrancy count travels inside it as _busyCount.
        /// </summary>
        private SimpleMonitor _monitor;
        [NonSerialized]
        private int _blockReentrancyCount;

        /// <summary>
        /// Occurs when an item is added, removed, changed, moved, or the entire list is refreshed.
        /// </summary>
        [field: NonSerialized]
        public virtual event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Raises the PropertyChanged event with the provided arguments.
        /// </summary>
        /// <param name="e">the event</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        protected virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the CollectionChanged event with the provided arguments.
        /// </summary>
        /// <param name="e">event</param>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Copied to a local so the null check and the call use the same handler list.
            var eventHandler = CollectionChanged;
            if (eventHandler is null)
            {
                return;
            }

            // The raised count tells CheckReentrancy a notification is in progress; finally
            // restores it even if a handler throws.
            _blockReentrancyCount++;
            try
            {
                eventHandler(this, e);
            }
            finally
            {
                _blockReentrancyCount--;
            }
        }

        /// <summary>
        /// Disallow reentrant attempts to change this collection. E.g. a event handler
        /// of the CollectionChanged event is not allowed to make changes to this collection.
        /// </summary>
        /// <returns>
        /// An IDisposable object that can be used to suppress notifications (via Dispose)
        /// in a thread-safe way within reentrant calls.
        /// </returns>
        protected IDisposable BlockReentrancy()
        {
            // The count is lowered again only when the returned monitor is disposed.
            _blockReentrancyCount++;
            return EnsureMonitorInitialized();
        }

        /// <summary>
        /// Check and assert for reentrant attempts to change this collection.
        /// </summary>
        /// <exception cref="InvalidOperationException"> raised when changing the collection
        /// while another collection change is still being notified to other listeners </exception>
        protected void CheckReentrancy()
        {
            if (_blockReentrancyCount > 0)
            {
                // we can allow changes if there's only one listener - the problem
                // only arises if reentrant changes make the original event args
                // invalid for later listeners.  This keeps existing code working
                // (e.g. Selector.SelectedItems).
                if (CollectionChanged?.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Observable Collection Reentrancy Not Allowed");
                }
            }
        }

        /// <summary>
        /// Helper to raise a PropertyChanged event for the Count property
        /// </summary>
        private void OnCountPropertyChanged()
        {
            OnPropertyChanged(EventArgsCache.CountPropertyChanged);
        }

        /// <summary>
        /// Helper to raise a PropertyChanged event for the indexer
        /// </summary>
        private void OnIndexerPropertyChanged()
        {
            OnPropertyChanged(EventArgsCache.IndexerPropertyChanged);
        }

        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index));
        }

        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index, int oldIndex)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index, oldIndex));
        }

        private void OnCollectionChanged(NotifyCollectionChangedAction action, object oldItem, object newItem, int index)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, newItem, oldItem, index));
        }


        /// <summary>
        /// Helper to raise CollectionChanged event with action == Reset to any listeners
        /// </summary>
        private void OnCollectionReset()
        {
            OnCollectionChanged(EventArgsCache.ResetCollectionChanged);
        }

        [Serializable]
        private sealed class SimpleMonitor : IDisposable
        {
            internal int _busyCount; // Only used during (de)serialization to maintain compatibility
            // with desktop. Do not rename (binary serialization)

            [NonSerialized]
            internal FixedSizedQueue<T> _collection;

            public SimpleMonitor(FixedSizedQueue<T> collection)
            {
                _collection = collection;
            }

            public void Dispose()
            {
                _collection._blockReentrancyCount--;
            }
        }

        private SimpleMonitor EnsureMonitorInitialized()
        {
            // Created once and reused, so every BlockReentrancy call returns the same monitor.
            return _monitor ?? (_monitor = new SimpleMonitor(this));
        }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            EnsureMonitorInitialized();
            // _blockReentrancyCount is not serialized, so its value is carried in the monitor.
            _monitor._busyCount = _blockReentrancyCount;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // With no monitor, the count keeps its default of zero.
            if (_monitor == null)
                return;

            _blockReentrancyCount = _monitor._busyCount;
            // _collection is not serialized, so the back-reference is restored before Dispose can
            // lower this queue's count.
            _monitor._collection = this;
        }
    }

    /// <summary>
    /// Shared event args, so each notification reuses them instead of allocating new ones. "Item[]"
    /// is the name used for indexer change notifications.
    /// </summary>
    internal static class EventArgsCache
    {
        internal static readonly PropertyChangedEventArgs CountPropertyChanged = new PropertyChangedEventArgs("Count");
        internal static readonly PropertyChangedEventArgs IndexerPropertyChanged = new PropertyChangedEventArgs("Item[]");
        internal static readonly NotifyCollectionChangedEventArgs ResetCollectionChanged = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
    }
}
