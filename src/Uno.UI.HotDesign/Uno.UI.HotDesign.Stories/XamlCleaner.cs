/*
 * Strips the design-time `d:` prefix from XAML text using a source-generated regex with a
 * three-second match timeout.
 */
using System.Text.RegularExpressions;
using System;

namespace Uno.UI.HotDesign.Stories;

internal static partial class XamlCleaner
{
	/// <summary>
	/// `\b` skips `d:` inside longer names, so `Grid:` stays unchanged while `d:Text` becomes
	/// `Text`.
	/// </summary>
	private const string DesignTimeXAMLPrefixPattern = @"\bd:";

	[GeneratedRegex(DesignTimeXAMLPrefixPattern, RegexOptions.ExplicitCapture, 3000)]
	public static partial Regex DesignTimeXAMLPrefixRegex();
	public static string RemoveDesignTimePrefixes(this string xaml)
	{
		return DesignTimeXAMLPrefixRegex().Replace(xaml, string.Empty);
	}
}
