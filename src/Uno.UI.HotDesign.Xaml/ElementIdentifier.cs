/*
 * Wraps any object; IsValid holds only when that object is a DependencyObject.
 */
using Microsoft.UI.Xaml;

namespace Uno.UI.HotDesign.Xaml;

public sealed record ElementIdentifier(object Element)
{
	public bool IsValid => Element is DependencyObject;
}
