using System.Buffers;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace System.Text.RegularExpressions.Generated
{
    [GeneratedCode("System.Text.RegularExpressions.Generator", "9.0.12.36511")]
    internal static class RegexUtilities
    {
        /// <summary>Bitmap of the ASCII characters considered to be word characters.</summary>
        private static readonly byte[] s_wordCategories =
        {
            0, 0, 0, 0, 0, 0, 255, 3, 254, 255, 255, 135, 254, 255, 255, 7
        };

        /// <summary>Supports searching for characters in or not in "\bd:".</summary>
        internal static readonly SearchValues<string> s_indexOfString_C28D9FD81F7699BEF990279121C972E1FA0E4FB8943838CC51756B146D7FE850 = SearchValues.Create(["d:"], StringComparison.Ordinal);

        /// <summary>Gets whether the character is a word character.</summary>
        /// <param name="c">The character.</param>
        /// <returns>true if the char is a word character; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool IsWordChar(char c)
        {
            ReadOnlySpan<byte> asciiLookup = s_wordCategories;
            int chDiv8 = (int)c >> 3;
            return (uint)chDiv8 >= (uint)asciiLookup.Length ?
                (262463 & (1 << (int)CharUnicodeInfo.GetUnicodeCategory(c))) != 0 :
                (asciiLookup[chDiv8] & (1 << (c & 0x7))) != 0;
        }

        /// <summary>Gets whether the specified index is on a boundary.</summary>
        /// <param name="inputSpan">The text being processed.</param>
        /// <param name="index">The index.</param>
        /// <returns>true if the character of the specified index is a word-boundary; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static bool IsBoundary(ReadOnlySpan<char> inputSpan, int index)
        {
            static bool IsBoundaryWordChar(char c) =>
                IsWordChar(c) || (c is '\u200C' or '\u200D'); // ZeroWidthNonJoiner\ZeroWidthJoiner; see "Description of changes #2" in http://unicode.org/L2/L1999/99187-n1385.htm
            bool left = (uint)(index - 1) < (uint)inputSpan.Length && IsBoundaryWordChar(inputSpan[index - 1]);
            bool right = (uint)index < (uint)inputSpan.Length && IsBoundaryWordChar(inputSpan[index]);
            return left != right;
        }
    }
}
