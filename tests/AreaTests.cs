using System.Windows;
using System.Windows.Controls;
using Evbezo;
using Xunit;

public class AreaTests
{
    static readonly GridLength Star = new GridLength(1, GridUnitType.Star);

    [Fact]
    public void Rows_and_columns_size_fixed_children_in_pixels_and_share_the_rest()
    {
        var area = new Area();
        var top = new Border { Height = 40 };
        var middle = new Border();                  // no Height: a star row
        var thin = new Border { Height = 0.05 };    // too small to count: a star row
        area.AddRow(top, middle, thin);

        Assert.Equal(Orientation.Vertical, area.Orientation);
        Assert.Equal(new UIElement[] { top, middle, thin }, area.Children);
        Assert.Equal(new[] { new GridLength(40), Star, Star }, area.RowDefinitions.ConvertAll(r => r.Height));
        Assert.Equal(new[] { 0, 1, 2 }, new[] { Grid.GetRow(top), Grid.GetRow(middle), Grid.GetRow(thin) });
        Assert.Same(area, middle.Parent);

        var cols = new Area();
        var left = new Border { Width = 120 };
        var right = new Border();
        cols.AddColum(left, right);
        Assert.Equal(Orientation.Horizontal, cols.Orientation);
        Assert.Equal(new UIElement[] { left, right }, cols.Children);
        Assert.Equal(new[] { new GridLength(120), Star }, cols.ColumnDefinitions.ConvertAll(c => c.Width));
        Assert.Equal(1, Grid.GetColumn(right));

        // AddTo lays an overlay over every cell, on top.
        var overlay = new Border { Margin = new Thickness(7), HorizontalAlignment = HorizontalAlignment.Left };
        Grid.SetColumn(overlay, 1);
        cols.AddTo(overlay);
        Assert.Same(overlay, cols.Children[2]);
        Assert.Equal(0, Grid.GetColumn(overlay));
        Assert.Equal(2, Grid.GetColumnSpan(overlay));
        Assert.Equal(1, Grid.GetRowSpan(overlay));
        Assert.Equal(0, overlay.Margin.Left);
        Assert.Equal(HorizontalAlignment.Stretch, overlay.HorizontalAlignment);
        Assert.Equal(VerticalAlignment.Stretch, overlay.VerticalAlignment);

        // RemoveAll empties the panel but keeps the cells.
        cols.RemoveAll();
        Assert.Empty(cols.Children);
        Assert.Null(left.Parent);
        Assert.Equal(2, cols.ColumnDefinitions.Count);

        // A page loaded on a clear layer drops the cells: it fills the panel with its model, and
        // the old children are free again.
        var only = new Border();
        var vm = new object();
        area.LoadContentToClearLayer(only, vm);
        Assert.Equal(new UIElement[] { only }, area.Children);
        Assert.Same(vm, only.DataContext);
        Assert.Empty(area.RowDefinitions);
        Assert.Null(top.Parent);

        // ClearAll takes out children and cells alike.
        cols.AddColum(top, left);
        cols.AddTo(new Border());
        cols.ClearAll();
        Assert.Empty(cols.Children);
        Assert.Empty(cols.ColumnDefinitions);
        Assert.Null(top.Parent);
    }
}
