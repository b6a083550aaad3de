// Stand-in for Uno Platform's WinUI (Microsoft.UI.Xaml.Input), which no registry here serves: only the members this project calls.
namespace Microsoft.UI.Xaml.Input;

public class TappedRoutedEventArgs
{
	public object? OriginalSource { get; init; }
}
