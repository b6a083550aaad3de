// Stand-in for Uno Platform's WinUI (Microsoft.UI.Xaml.Controls), which no registry here serves: only the members this project calls.
namespace Microsoft.UI.Xaml.Controls;

public class Control : FrameworkElement
{
	public object? DefaultStyleKey { get; set; }
}

public class ContentControl : Control
{
	public object? Content { get; set; }
}

public class UserControl : Control;

public class Page : UserControl;

public class TreeViewItem : ContentControl
{
	public bool IsSelected { get; set; }
}

public class DataTemplateSelector
{
	public DataTemplate? SelectTemplate(object item, DependencyObject container) => SelectTemplateCore(item, container);

	protected virtual DataTemplate? SelectTemplateCore(object item, DependencyObject container) => null;
}
