namespace Uno.UI.HotDesign.Stories;

using System.Diagnostics;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;


/// <summary>
/// Picks one of four templates by tree node type.
/// </summary>
public class StoriesTemplateSelector : DataTemplateSelector
{
	/// <summary>
	/// The category template
	/// </summary>
	public DataTemplate? CategoryTemplate { get; set; }

	/// <summary>
	/// The type template
	/// </summary>
	public DataTemplate? TypeTemplate { get; set; }

	/// <summary>
	/// The style template
	/// </summary>
	public DataTemplate? StyleTemplate { get; set; }

	/// <summary>
	/// The item template
	/// </summary>
	public DataTemplate? ItemTemplate { get; set; }

	/// <summary>
	/// Selects the template for the given tree node
	/// </summary>
	/// <param name="item"></param>
	/// <param name="container"></param>
	/// <returns></returns>
	protected override DataTemplate? SelectTemplateCore(object item, DependencyObject container)
	{
		// Arms are tested in order, so a node matching several types gets the first match.
		// Anything unmatched, including null, gets CategoryTemplate. An unset template falls back
		// to the base selector.
		return item switch
		{
			// Switch between an StoriesItem Template if the item it self is a real story item
			StoriesTreeItemNode => ItemTemplate ?? base.SelectTemplateCore(item, container),

			//  or select the right template depending on the node type
			// if it is a special type
			StoriesStyleNode => StyleTemplate ?? base.SelectTemplateCore(item, container),
			StoriesTreeTypeNode => TypeTemplate ?? base.SelectTemplateCore(item, container),
			_ => CategoryTemplate ?? base.SelectTemplateCore(item, container)
		};
	}
}
