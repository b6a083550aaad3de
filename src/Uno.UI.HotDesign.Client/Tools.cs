/*
 * Tool windows; a member's name becomes its broker registration name, such as "Stories".
 */
namespace Uno.UI.HotDesign.Client;

public enum Tools
{
	Stories,
}
