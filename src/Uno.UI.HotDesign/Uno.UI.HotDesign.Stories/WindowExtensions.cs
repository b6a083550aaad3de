/*
 * Adds a `Window` extension method, hidden from editor completion, whose body does nothing.
 */
using System.ComponentModel;
using Microsoft.UI.Xaml;

namespace Uno.UI.HotDesign.Stories;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class WindowExtensions
{
	public static void SetWindowIcon(this Window window)
	{
	}
}
