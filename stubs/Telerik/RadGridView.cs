// Stand-in for Telerik UI for WPF's RadGridView and its columns, on WPF's DataGrid. ExportToXlsx
// writes the rows the grid shows through MiniExcel.
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using MiniExcelLibs;

namespace Telerik.Windows.Controls
{
    public class RadGridView : DataGrid
    {
        /// <summary>
        /// A DataGrid has no group panel, so there is nothing to show.
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        public Visibility RowIndicatorVisibility
        {
            get { return HeadersVisibility == DataGridHeadersVisibility.All ? Visibility.Visible : Visibility.Collapsed; }
            set { HeadersVisibility = value == Visibility.Visible ? DataGridHeadersVisibility.All : DataGridHeadersVisibility.Column; }
        }

        /// <summary>
        /// The child rows of a row, shown as its row details.
        /// </summary>
        public DataTemplate HierarchyChildTemplate
        {
            get { return RowDetailsTemplate; }
            set { RowDetailsTemplate = value; }
        }

        public Collection<GridViewTableDefinition> ChildTableDefinitions { get; } = new Collection<GridViewTableDefinition>();

        /// <summary>
        /// Writes the rows the grid shows, under its data columns' headers, as an .xlsx workbook.
        /// </summary>
        public void ExportToXlsx(Stream stream)
        {
            var columns = Columns.OfType<GridViewDataColumn>().ToList();
            var table = new DataTable();
            foreach (var column in columns)
                table.Columns.Add(column.Header.ToString(), typeof(object));
            foreach (var item in Items)
            {
                table.Rows.Add(columns.Select(column =>
                    item.GetType().GetProperty(((Binding)column.DataMemberBinding).Path.Path).GetValue(item)).ToArray());
            }
            stream.SaveAs(table);
        }
    }

    public class GridViewDataColumn : DataGridTextColumn
    {
        public BindingBase DataMemberBinding
        {
            get { return Binding; }
            set { Binding = value; }
        }
    }

    public class GridViewColumn : DataGridTemplateColumn
    {
    }

    /// <summary>
    /// A button in each row that shows or hides the row's details.
    /// </summary>
    public class GridViewToggleRowDetailsColumn : DataGridColumn
    {
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var toggle = new ToggleButton { Content = "+" };
            toggle.Click += (s, e) => DataGridRow.GetRowContainingElement(cell).DetailsVisibility =
                toggle.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            return toggle;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateElement(cell, dataItem);
        }
    }

    public class GridViewTableDefinition
    {
    }
}
