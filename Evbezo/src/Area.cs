using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Evbezo
{
    /// <summary>
    /// тип Area в пространстве имён Evbezo это основа для панели с двумя позиционированиями, по строкам и по столбцам.
    /// выставьте или нет Width\Height у элементов внутри Area: элементам с заданным размером будет выделен размер в пикселях,
    /// другим элементам - равная доля оставшегося места
    /// </summary>
    public class Area : Grid
    {
        public Area()
        {
        }
        /// <summary>
        /// Area of a fixed length: the Height of a row (Vertical) or the Width of a column
        /// (Horizontal), which AddRow and AddColum read.
        /// </summary>
        public Area(double length, Orientation orientation)
        {
            Orientation = orientation;
            if (orientation == Orientation.Vertical) Height = length;
            else Width = length;
        }
        /// <summary>
        /// The child at index, as an Area.
        /// </summary>
        public Area this[int index]
        {
            get { return Children[index] as Area; }
        }
        /// <summary>
        /// Shows fe alone in this area, with vm as its DataContext when one is given.
        /// </summary>
        public virtual void LoadContentToClearLayer(FrameworkElement fe, object vm = null)
        {
            if (vm != null) fe.DataContext = vm;
            fe.Independent();
            AddOne(fe);
        }
        /// <summary>
        /// Lays fe over all cells, on top of what the area holds.
        /// </summary>
        public void LoadContentToFormerLayer(FrameworkElement fe)
        {
            AddTo(fe);
        }
        /// <summary>
        /// позиционирование панели
        /// </summary>
        public Orientation Orientation { get; set; }
        /// <summary>
        /// разметить по строкам
        /// </summary>
        /// <param name="ps"></param>
        public void AddRow(params FrameworkElement[] ps)
        {
            Orientation = Orientation.Vertical;
            Children.Clear();
            int len = ps.Length;
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();
            for (int i = 0; i < len; i++)
            {
                // An unset (NaN) height fails the greater-than-0.1 test, so such elements, and
                // those with near-zero heights, get an equal star share instead of a pixel row.
                if (ps[i].Height != Double.NaN && ps[i].Height > 0.1)
                    RowDefinitions.Add(new RowDefinition { Height = new GridLength(ps[i].Height, GridUnitType.Pixel) });
                else
                    RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // Row i is added just above, so the row index set here always has a matching
                // definition.
                Children.Add(ps[i]);
                Grid.SetRow(ps[i], i);
            }
        }
        /// <summary>
        /// разметить по колонкам
        /// </summary>
        /// <param name="ps"></param>
        public void AddColum(params FrameworkElement[] ps)
        {
            Orientation = Orientation.Horizontal;
            Children.Clear();
            int len = ps.Length;
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();
            for (int i = 0; i < len; i++)
            {
                // An unset (NaN) width fails the greater-than-0.1 test, so such elements get an
                // equal star column, as in AddRow.
                if (ps[i].Width != Double.NaN && ps[i].Width > 0.1)
                    ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(ps[i].Width, GridUnitType.Pixel) });
                else 
                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                Children.Add(ps[i]);
                SetColumn(ps[i], i);
            }
        }
        /// <summary>
        /// очистить панель
        /// </summary>
        public void RemoveAll()
        {
            Children.Clear();
        }
        /// <summary>
        /// добавить единственный элемент
        /// </summary>
        /// <param name="fe"></param>
        public virtual void AddOne(FrameworkElement fe)
        {
            // Clearing both definition lists leaves one implicit cell, so the single element fills
            // the whole panel.
            Children.Clear();
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();
            Children.Add(fe);
        }
        /// <summary>
        /// добавить элемент поверх всех ячеек панели
        /// </summary>
        /// <param name="fe"></param>
        public void AddTo(FrameworkElement fe)
        {
            // Zero margin and stretch alignment make the overlay cover the spanned cells fully.
            fe.Margin = new Thickness(0);
            fe.VerticalAlignment = VerticalAlignment.Stretch;
            fe.HorizontalAlignment = HorizontalAlignment.Stretch;
            SetColumn(fe, 0);
            SetRow(fe, 0);
            // With no definitions the grid has one implicit cell, so the span is at least 1; a
            // 3-column layout gives span 3.
            SetColumnSpan(fe, ColumnDefinitions.Count == 0 ? 1 : ColumnDefinitions.Count);
            SetRowSpan(fe, RowDefinitions.Count == 0 ? 1 : RowDefinitions.Count);
            Children.Add(fe);
        }
        public void ClearAll()
        {
            // Children are copied first because removing them while enumerating the live
            // collection would break the enumeration.
            List<FrameworkElement> list = new List<FrameworkElement>();
            foreach (FrameworkElement fe in Children)
            {
                list.Add(fe);
            }
            foreach (FrameworkElement fe in list)
            {
                Area parentArea = fe.Parent as Area;
                parentArea.Children.Remove(fe);
            }
            Children.Clear();
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();

        }
    }
}
