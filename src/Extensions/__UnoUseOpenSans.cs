using Uno.UI.FeatureConfiguration;

internal static class __UnoUseOpenSansInitializer
{
	/// <summary>
	/// Set the OpenSans TTF as the default Uno's UI font
	/// </summary>
	[global::System.Runtime.CompilerServices.ModuleInitializer] // Requires LangVersion 9.0+
	internal static void Initialize() => global::Uno.UI.FeatureConfiguration.Font.DefaultTextFontFamily = "ms-appx:///Uno.Fonts.OpenSans/Fonts/OpenSans.ttf";
}
