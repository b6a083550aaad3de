/*
 * Walks from an element up through Parent links and returns the first object, the element
 * included, that is an instance of the given type, or null if none is found; the walk stops after
 * checking a parent that is not a FrameworkElement.
 */
using Microsoft.UI.Xaml;

namespace Uno.UI.HotDesign.CommunityToolkit;

public static class FrameworkElementExtensions
{
	public static DependencyObject? FindParentOrSelf(this FrameworkElement element, Type type)
	{
		for (DependencyObject? current = element; current is not null; current = (current as FrameworkElement)?.Parent)
		{
			if (type.IsInstanceOfType(current))
			{
				return current;
			}
		}

		return null;
	}
}
