using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace System.Text.RegularExpressions.Generated
{
    [GeneratedCode("System.Text.RegularExpressions.Generator", "9.0.12.36511")]
    [SkipLocalsInit]
    internal sealed class DesignPrefixRegex : Regex
    {
        private DesignPrefixRegex()
        {
            base.pattern = "\\bd:";
            base.roptions = RegexOptions.ExplicitCapture;
            internalMatchTimeout = TimeSpan.FromMilliseconds(3000);
            base.factory = new RunnerFactory();
            base.capsize = 1;
        }

        internal static readonly DesignPrefixRegex Instance = new();
        /// <summary>Provides a factory for creating <see cref="RegexRunner"/> instances to be used by methods on <see cref="Regex"/>.</summary>
        private sealed class RunnerFactory : RegexRunnerFactory
        {
            protected override RegexRunner CreateInstance() => new Runner();

            /// <summary>Provides the runner that contains the custom logic implementing the specified regular expression.</summary>
            private sealed class Runner : RegexRunner
            {
                /// <summary>Scan the <paramref name="inputSpan"/> starting from base.runtextstart for the next match.</summary>
                /// <param name="inputSpan">The text being scanned by the regular expression.</param>
                protected override void Scan(ReadOnlySpan<char> inputSpan)
                {
                    while (TryFindNextPossibleStartingPosition(inputSpan))
                    {
                        if (TryMatchAtCurrentPosition(inputSpan) || runtextpos == inputSpan.Length)
                        {
                            break;
                        }

                        runtextpos++;
                        CheckTimeout();
                    }
                }

                /// <summary>Search <paramref name="inputSpan"/> starting from base.runtextpos for the next location a match could possibly start.</summary>
                /// <param name="inputSpan">The text being scanned by the regular expression.</param>
                /// <returns>true if a possible match was found; false if no more matches are possible.</returns>
                private bool TryFindNextPossibleStartingPosition(ReadOnlySpan<char> inputSpan)
                {
                    int pos = runtextpos;

                    // Any possible match is at least 2 characters.
                    if (pos <= inputSpan.Length - 2)
                    {
                        int i = inputSpan.Slice(pos).IndexOfAny(RegexUtilities.s_indexOfString_C28D9FD81F7699BEF990279121C972E1FA0E4FB8943838CC51756B146D7FE850);
                        if (i >= 0)
                        {
                            runtextpos = pos + i;
                            return true;
                        }
                    }

                    runtextpos = inputSpan.Length;
                    return false;
                }

                /// <summary>Determine whether <paramref name="inputSpan"/> at base.runtextpos is a match for the regular expression.</summary>
                /// <param name="inputSpan">The text being scanned by the regular expression.</param>
                /// <returns>true if the regular expression matches at the current position; otherwise, false.</returns>
                private bool TryMatchAtCurrentPosition(ReadOnlySpan<char> inputSpan)
                {
                    int pos = runtextpos;
                    int matchStart = pos;
                    ReadOnlySpan<char> slice = inputSpan.Slice(pos);

                    // Validate that the previous character is on a word boundary.
                    if (!RegexUtilities.IsBoundary(inputSpan, pos))
                    {
                        return false;
                    }

                    // Match the string "d:"
                    if (!slice.StartsWith("d:"))
                    {
                        return false;
                    }

                    pos += 2;
                    runtextpos = pos;
                    Capture(0, matchStart, pos);
                    return true;
                }
            }
        }
    }
}
