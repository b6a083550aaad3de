/*
 * Toolbox tabs; Standard is the only one and the default of ToolboxItem.Tab.
 */
namespace Uno.UI.HotDesign.Models;

public enum ToolboxTab
{
	Standard,
}
