// Stand-in for Silverlight's controls (System.Windows.Controls in System.Windows.dll and the SDK's
// System.Windows.Controls.dll, .Data.dll and .Navigation.dll): each property keeps what is set,
// each collection keeps what is added. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows.Navigation;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public static readonly DependencyProperty IsEnabledProperty = new DependencyProperty(true);

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        public Brush Background { get; set; }

        public Brush Foreground { get; set; }

        /// <summary>There is no keyboard here, so no control takes the focus.</summary>
        public bool Focus()
        {
            return false;
        }

        protected virtual void OnGotFocus(RoutedEventArgs e)
        {
        }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    /// <summary>
    /// A modal window. Show opens it, which runs OnOpened; setting DialogResult closes it, which
    /// runs OnClosed.
    /// </summary>
    public class ChildWindow : ContentControl
    {
        private bool? dialogResult;

        public object Title { get; set; }

        public bool? DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                Close();
            }
        }

        public void Show()
        {
            OnOpened();
        }

        public void Close()
        {
            // Here Close runs OnClosed straight away. Silverlight's ChildWindow first raises
            // Closing, and a handler can cancel the close there; this stub has no such step.
            OnClosed(EventArgs.Empty);
        }

        protected virtual void OnOpened()
        {
        }

        protected virtual void OnClosed(EventArgs e)
        {
        }
    }

    public class Page : UserControl
    {
        /// <summary>
        /// Every page gets its own service here, even when no frame hosts it. In Silverlight the
        /// property is null until a Frame navigates to the page.
        /// </summary>
        private readonly NavigationService navigationService = new NavigationService();

        public NavigationService NavigationService
        {
            get { return navigationService; }
        }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    /// <summary>The navigation frame: it keeps its URI mapper.</summary>
    public class Frame : ContentControl
    {
        public UriMapper UriMapper { get; set; }
    }

    public class Panel : FrameworkElement
    {
        private readonly UIElementCollection children = new UIElementCollection();

        public UIElementCollection Children
        {
            get { return children; }
        }
    }

    public sealed class UIElementCollection : Collection<UIElement>
    {
    }

    public class Grid : Panel
    {
    }

    public class Canvas : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class Border : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }

        public Brush Foreground { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; }
    }

    /// <summary>Keeps the blocks added to it; nothing is laid out.</summary>
    public class RichTextBox : Control
    {
        private readonly System.Windows.Documents.BlockCollection blocks = new System.Windows.Documents.BlockCollection();
        private readonly System.Windows.Documents.TextPointer contentEnd = new System.Windows.Documents.TextPointer();
        private readonly System.Windows.Documents.TextSelection selection = new System.Windows.Documents.TextSelection();

        public System.Windows.Documents.BlockCollection Blocks
        {
            get { return blocks; }
        }

        public System.Windows.Documents.TextPointer ContentEnd
        {
            get { return contentEnd; }
        }

        public System.Windows.Documents.TextSelection Selection
        {
            get { return selection; }
        }
    }

    public class Label : ContentControl
    {
    }

    public class Image : FrameworkElement
    {
        public static readonly DependencyProperty SourceProperty = new DependencyProperty(null);

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }

    public class ToolTip : ContentControl
    {
    }

    public static class ToolTipService
    {
        private static readonly DependencyProperty ToolTipProperty = new DependencyProperty(null);

        public static object GetToolTip(DependencyObject element)
        {
            return element.GetValue(ToolTipProperty);
        }
    }

    public class MediaElement : FrameworkElement
    {
        public Uri Source { get; set; }

        /// <summary>There is no media pipeline here: playing and stopping do nothing.</summary>
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public sealed class ItemCollection : Collection<object>
    {
    }

    public class ComboBox : Control
    {
        private readonly ItemCollection items = new ItemCollection();

        public ItemCollection Items
        {
            get { return items; }
        }

        /// <summary>
        /// Starts at 0 here and nothing checks it. Silverlight's SelectedIndex is -1 until an item
        /// is selected.
        /// </summary>
        public int SelectedIndex { get; set; }
    }

    public class TabControl : Control
    {
        public int SelectedIndex { get; set; }
    }

    public class TabItem : ContentControl
    {
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class RangeBase : Control
    {
        /// <summary>
        /// Any value is kept exactly as set. Silverlight's RangeBase coerces Value into its Minimum
        /// to Maximum range.
        /// </summary>
        public double Value { get; set; }
    }

    public class Slider : RangeBase
    {
    }

    public class ProgressBar : RangeBase
    {
    }

    /// <summary>There is no pointer here, so Click is raised by no one.</summary>
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
    }

    public class ToggleButton : ButtonBase
    {
        public bool? IsChecked { get; set; }
    }

    public class CheckBox : ToggleButton
    {
    }

    public class RadioButton : ToggleButton
    {
    }

    public struct DataGridLength
    {
        private readonly double value;

        public DataGridLength(double value)
        {
            this.value = value;
        }
    }

    public abstract class DataGridColumn
    {
        public object Header { get; set; }

        public DataGridLength Width { get; set; }

        public bool CanUserSort { get; set; }
    }

    public class DataGridTextColumn : DataGridColumn
    {
        public System.Windows.Data.Binding Binding { get; set; }
    }

    public class DataGrid : Control
    {
        private readonly ObservableCollection<DataGridColumn> columns = new ObservableCollection<DataGridColumn>();

        public ObservableCollection<DataGridColumn> Columns
        {
            get { return columns; }
        }

        public IEnumerable ItemsSource { get; set; }

        public bool AutoGenerateColumns { get; set; }

        public int SelectedIndex { get; set; }
    }

    /// <summary>A grid row; its DataContext is the item it shows.</summary>
    public class DataGridRow : Control
    {
    }

    public class DataGridRowEventArgs : EventArgs
    {
        public DataGridRow Row { get; internal set; }
    }
}
