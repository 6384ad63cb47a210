using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FennoLin.Controls
{
    /// <summary>
    /// Keeps a list box's selection (multiple selection mode) and a bound list in step both ways.
    /// A new list assigned to the bound property is followed and shown as the selection.
    /// </summary>
    public static class ListSelection
    {
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.RegisterAttached(
            "SelectedItems", typeof(IList), typeof(ListSelection), new PropertyMetadata(null, OnSelectedItemsChanged));

        private static readonly DependencyProperty SyncProperty = DependencyProperty.RegisterAttached(
            "Sync", typeof(Sync), typeof(ListSelection));

        static ListSelection()
        {
            // A class handler runs before the list box's own SelectionChanged handlers, so these
            // see the bound list already updated.
            EventManager.RegisterClassHandler(typeof(ListBox), Selector.SelectionChangedEvent,
                new SelectionChangedEventHandler(ListBox_SelectionChanged));
        }

        public static IList GetSelectedItems(DependencyObject element)
        {
            return (IList)element.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject element, IList value)
        {
            element.SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// True while the list box's selection is being set from the bound list, so handlers can
        /// tell such changes from the user's.
        /// </summary>
        public static bool IsSyncing(ListBox listBox)
        {
            var sync = (Sync)listBox.GetValue(SyncProperty);
            return sync != null && sync.Busy;
        }

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var listBox = (ListBox)d;
            var sync = (Sync)listBox.GetValue(SyncProperty);
            if (sync == null)
            {
                sync = new Sync(listBox);
                listBox.SetValue(SyncProperty, sync);
            }

            sync.Attach((IList)e.NewValue);
        }

        private static void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var sync = (Sync)((ListBox)sender).GetValue(SyncProperty);
            // Selection changes of selectors inside the list box bubble up here too.
            if (sync != null && e.OriginalSource == sender)
            {
                sync.CopyToList(e);
            }
        }

        /// <summary>
        /// The link between one list box and the list currently bound to it.
        /// </summary>
        private class Sync
        {
            private readonly ListBox _listBox;
            private IList _items;

            public Sync(ListBox listBox)
            {
                _listBox = listBox;
            }

            public bool Busy { get; private set; }

            public void Attach(IList items)
            {
                var old = _items as INotifyCollectionChanged;
                if (old != null)
                {
                    old.CollectionChanged -= Items_CollectionChanged;
                }

                _items = items;
                var observable = items as INotifyCollectionChanged;
                if (observable != null)
                {
                    observable.CollectionChanged += Items_CollectionChanged;
                }

                CopyToListBox();
            }

            /// <summary>
            /// Applies the list box's selection change to the bound list.
            /// </summary>
            public void CopyToList(SelectionChangedEventArgs e)
            {
                if (Busy || _items == null)
                {
                    return;
                }

                Busy = true;
                try
                {
                    foreach (var item in e.RemovedItems)
                    {
                        _items.Remove(item);
                    }

                    foreach (var item in e.AddedItems)
                    {
                        if (!_items.Contains(item))
                        {
                            _items.Add(item);
                        }
                    }
                }
                finally
                {
                    Busy = false;
                }
            }

            private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                CopyToListBox();
            }

            /// <summary>
            /// Makes the list box select exactly the bound list's items.
            /// </summary>
            private void CopyToListBox()
            {
                if (Busy)
                {
                    return;
                }

                Busy = true;
                try
                {
                    _listBox.SelectedItems.Clear();
                    if (_items != null)
                    {
                        foreach (var item in _items)
                        {
                            _listBox.SelectedItems.Add(item);
                        }
                    }
                }
                finally
                {
                    Busy = false;
                }
            }
        }
    }
}
