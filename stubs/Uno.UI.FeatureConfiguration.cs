// Stand-in for Uno Platform's Uno.UI.FeatureConfiguration, which no registry here serves: only the members this project calls.
namespace Uno.UI.FeatureConfiguration;

public static class Font
{
	public static string? DefaultTextFontFamily { get; set; }
}
