// Stand-in for Extended.Wpf.Toolkit's CheckComboBox (the toolkit is not served here).
// Only what XaiConnect uses: an ItemsControl that shows each item as a check box in a drop-down
// (Themes/Generic.xaml), the checked values on its button, the selected items (SelectedItems, or
// the list given in SelectedItemsOverride) and the ItemSelectionChanged routed event raised when an
// item is checked or unchecked.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit.Primitives;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.Primitives")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A list of check boxes whose checked items are the selection.
    /// </summary>
    public class CheckComboBox : ItemsControl
    {
        /// <summary>The list the selection is kept in when no override is given.</summary>
        private readonly List<object> selectedItems = new List<object>();

        /// <summary>Set while the check boxes are brought in line with the selection.</summary>
        private bool syncing;

        /// <summary>The drop-down button's text, which shows the checked values.</summary>
        private TextBlock text;

        public static readonly DependencyProperty SelectedItemsOverrideProperty = DependencyProperty.Register(
            "SelectedItemsOverride", typeof(IList), typeof(CheckComboBox),
            new FrameworkPropertyMetadata(null, (d, e) => ((CheckComboBox)d).SyncChecks()));

        public static readonly RoutedEvent ItemSelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "ItemSelectionChanged", RoutingStrategy.Bubble, typeof(ItemSelectionChangedEventHandler), typeof(CheckComboBox));

        /// <summary>
        /// The list that holds the selection instead of the control's own list.
        /// </summary>
        public IList SelectedItemsOverride
        {
            get { return (IList)GetValue(SelectedItemsOverrideProperty); }
            set { SetValue(SelectedItemsOverrideProperty, value); }
        }

        /// <summary>
        /// The checked items.
        /// </summary>
        public IList SelectedItems
        {
            get { return this.SelectedItemsOverride ?? this.selectedItems; }
        }

        /// <summary>
        /// Raised when an item is checked or unchecked.
        /// </summary>
        public event ItemSelectionChangedEventHandler ItemSelectionChanged
        {
            add { AddHandler(ItemSelectionChangedEvent, value); }
            remove { RemoveHandler(ItemSelectionChangedEvent, value); }
        }

        static CheckComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckComboBox), new FrameworkPropertyMetadata(typeof(CheckComboBox)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.text = GetTemplateChild("PART_Text") as TextBlock;
            this.ShowText();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CheckBox();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is CheckBox;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var box = (CheckBox)element;
            box.Content = item;
            box.IsChecked = this.SelectedItems.Contains(item);
            box.Checked += (s, e) => this.OnCheckChanged(item, true);
            box.Unchecked += (s, e) => this.OnCheckChanged(item, false);
        }

        private void OnCheckChanged(object item, bool isSelected)
        {
            if (this.syncing) return;
            if (isSelected && !this.SelectedItems.Contains(item)) this.SelectedItems.Add(item);
            if (!isSelected) this.SelectedItems.Remove(item);
            this.ShowText();
            RaiseEvent(new ItemSelectionChangedEventArgs(ItemSelectionChangedEvent, this, item, isSelected));
        }

        private void ShowText()
        {
            if (this.text != null) this.text.Text = string.Join(", ", this.SelectedItems.Cast<object>());
        }

        private void SyncChecks()
        {
            this.syncing = true;
            foreach (object item in this.Items)
            {
                if (this.ItemContainerGenerator.ContainerFromItem(item) is CheckBox box)
                {
                    box.IsChecked = this.SelectedItems.Contains(item);
                }
            }
            this.syncing = false;
            this.ShowText();
        }
    }
}

namespace Xceed.Wpf.Toolkit.Primitives
{
    /// <summary>
    /// Handler of CheckComboBox.ItemSelectionChanged.
    /// </summary>
    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

    /// <summary>
    /// The item that was checked or unchecked.
    /// </summary>
    public class ItemSelectionChangedEventArgs : RoutedEventArgs
    {
        public ItemSelectionChangedEventArgs(RoutedEvent routedEvent, object source, object item, bool isSelected)
            : base(routedEvent, source)
        {
            this.Item = item;
            this.IsSelected = isSelected;
        }

        /// <summary>The item.</summary>
        public object Item { get; private set; }

        /// <summary>True when the item was checked.</summary>
        public bool IsSelected { get; private set; }
    }
}
