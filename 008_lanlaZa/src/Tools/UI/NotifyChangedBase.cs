/*
 * Base for observable model classes. Subclasses call OnPropertyChanged or OnCollectionChanged to
 * raise the matching event, which does nothing when no handler is attached.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace lanlaZa.Tools.UI
{
    public abstract class NotifyChangedBase : INotifyPropertyChanged, INotifyCollectionChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnCollectionChanged(NotifyCollectionChangedAction action = NotifyCollectionChangedAction.Reset)
        {
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action));
        }
    }
}
