// Stand-in for Uno Platform's WinUI (Microsoft.UI.Xaml), which no registry here serves: only the members this project calls.
namespace Microsoft.UI.Xaml;

public class DependencyObject;

public class UIElement : DependencyObject;

public class FrameworkElement : UIElement
{
	public object? DataContext { get; set; }

	public DependencyObject? Parent { get; set; }
}

public class Application;

public class Window;

public class DataTemplate : DependencyObject;

public class Style : DependencyObject;
