// Stand-in for Telerik UI for WPF's RadComboBox, RadAutoCompleteBox and RadNumericUpDown, on WPF's
// ComboBox and TextBox.
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadComboBox : ComboBox
    {
        /// <summary>
        /// The text in the box: the selected item's text, "" when empty.
        /// </summary>
        public string SearchText
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    public enum AutoCompleteSelectionMode
    {
        Single
    }

    /// <summary>
    /// An editable combo box: the user types into it and picks one of the items it is given.
    /// </summary>
    public class RadAutoCompleteBox : ComboBox
    {
        public RadAutoCompleteBox()
        {
            IsEditable = true;
            AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler((s, e) => SearchTextChanged?.Invoke(this, EventArgs.Empty)));
        }

        public event EventHandler SearchTextChanged;

        /// <summary>
        /// The typed text, "" when empty.
        /// </summary>
        public string SearchText
        {
            get { return Text; }
        }

        /// <summary>
        /// The item property that typed text is matched against.
        /// </summary>
        public string TextSearchPath
        {
            get { return TextSearch.GetTextPath(this); }
            set { TextSearch.SetTextPath(this, value); }
        }

        /// <summary>
        /// One item is picked at a time, as in the combo box it is built on.
        /// </summary>
        public AutoCompleteSelectionMode SelectionMode { get; set; }
    }

    public class RadNumericUpDown : TextBox
    {
        /// <summary>
        /// The number in the box, null when it holds none.
        /// </summary>
        public double? Value
        {
            get
            {
                double value;
                return double.TryParse(Text, out value) ? value : (double?)null;
            }
            set { Text = Convert.ToString(value); }
        }
    }
}
