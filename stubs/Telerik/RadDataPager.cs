// Stand-in for Telerik UI for WPF's RadDataPager: shows one page of PageSize items of Source (a
// grid's Items) at a time, with buttons for the previous and the next page.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadDataPager : StackPanel
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            "Source", typeof(ICollectionView), typeof(RadDataPager), new PropertyMetadata(OnSourceChanged));

        private readonly TextBlock pageText = new TextBlock { Margin = new Thickness(10, 0, 10, 0), VerticalAlignment = VerticalAlignment.Center };
        private IEnumerable pagedList;
        private int pageSize;
        private int pageIndex;

        public RadDataPager()
        {
            Orientation = Orientation.Horizontal;
            HorizontalAlignment = HorizontalAlignment.Center;
            var previous = new Button { Content = "<", Width = 30 };
            previous.Click += (s, e) => ShowPage(pageIndex - 1);
            var next = new Button { Content = ">", Width = 30 };
            next.Click += (s, e) => ShowPage(pageIndex + 1);
            Children.Add(previous);
            Children.Add(pageText);
            Children.Add(next);
        }

        /// <summary>
        /// Source is an ICollectionView in this stub, where Telerik's RadDataPager takes any
        /// IEnumerable.
        /// </summary>
        public ICollectionView Source
        {
            get { return (ICollectionView)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Items on a page; setting it goes back to the first page.
        /// </summary>
        public int PageSize
        {
            get { return pageSize; }
            set
            {
                pageSize = value;
                ShowPage(0);
            }
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pager = (RadDataPager)d;
            ((ICollectionView)e.NewValue).CollectionChanged += pager.Source_CollectionChanged;
            pager.ShowPage(0);
        }

        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A new list in the grid starts at its first page.
            if (Source.SourceCollection != pagedList)
                Dispatcher.BeginInvoke(new Action(() => ShowPage(0)));
            else
                ShowCount();
        }

        private void ShowPage(int index)
        {
            if (Source == null || pageSize <= 0)
                return;
            var list = (IList)Source.SourceCollection;
            if (index < 0 || (index > 0 && index * pageSize >= list.Count))
                return;
            pageIndex = index;
            pagedList = list;
            // This stub pages by replacing the view's Filter, so a filter set elsewhere on the
            // same view is lost; Telerik's pager pages through its PagedSource instead.
            Source.Filter = item => list.IndexOf(item) / pageSize == pageIndex;
            ShowCount();
        }

        private void ShowCount()
        {
            int count = ((IList)Source.SourceCollection).Count;
            pageText.Text = (pageIndex + 1) + " / " + Math.Max(1, (count + pageSize - 1) / pageSize);
        }
    }
}
