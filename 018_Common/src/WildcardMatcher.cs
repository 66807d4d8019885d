/*
 * Decides whether a name matches a wildcard pattern with '?', '*' and the dot-aware '<', '>' and
 * '"'. Trivial patterns and a '*' followed by a literal suffix are answered first. After that, a
 * state machine reads the name one character at a time and keeps the reachable pattern positions
 * in two arrays that swap roles. The name matches when, after its last character, the final
 * reachable state is the pattern's end state.
 */
using System;

internal static class WildcardMatcher
{
    public static bool IsWildcardMatch(string p, string n)
    {
        // An empty or null name or pattern never matches, not even against "*".
        if (n == null || n.Length == 0 || p == null || p.Length == 0)
        {
            return false;
        }

        if (p.Equals("*.*") || p.Equals("*"))
        {
            return true;
        }

        // Most common case, "*.xxx"
        if (p[0] == '*' && p.IndexOf('*', 1) == -1)
        {
            // This suffix check ignores case, so "*.TXT" matches "a.txt" by comparing the last 4
            // characters. If it fails, the general machine still runs, and that machine compares
            // characters exactly.
            int patternLen = p.Length - 1;
            if (n.Length >= patternLen && String.Compare(p, 1, n, n.Length - patternLen, patternLen, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
        }

        var patternStates = new int[16];
        var nextStates = new int[16];
        char ch = '\0';

        // Pattern end state is twice the pattern length.
        int nameEnd = p.Length * 2;
        int lastPatternState = 1;
        int namePos = 0;
        bool ned = false; // (ned) name reached the end.

        patternStates[0] = 0;

        while (!ned)
        {
            if (namePos < n.Length)
            {
                ch = n[namePos]; // fetch next character
                namePos++;
            }
            else
            {
                // One more pass runs with ned set, so a trailing '*', '<', '>' or '"' can be
                // skipped as empty. Literals and '?' no longer advance.
                ned = true;
                if (patternStates[lastPatternState - 1] == nameEnd)
                {
                    break;
                }
            }

            int stateIndex = 0;
            int newCount = 0;
            int insertIndex = 0;

            while (stateIndex < lastPatternState)
            {
                // An even state 2k waits before pattern char k. An odd state 2k+1, left by a '*'
                // or '<', resumes at k+1. Integer division maps both cases: 4 gives 2 and 5 gives
                // 3.
                int patternPos = (patternStates[stateIndex++] + 1) / 2;
                int step = 0;

                while (patternPos != p.Length)
                {
                    // Step is zero on the first pass, so pattern char k is tried first. After a
                    // '*' or '<' the step is one, and the next pattern char is tried against the
                    // same name char, which lets those wildcards match nothing.
                    patternPos += step;
                    int state = patternPos * 2;

                    if (patternPos == p.Length) // end state of pattern is reached
                    {
                        nextStates[newCount++] = nameEnd;
                        break;
                    }

                    char cp = p[patternPos]; // fetch next pattern char
                    step = 1;

                    // Keeps room for the two entries a '*' or '<' may add; both arrays grow
                    // together because they swap roles after every character.
                    if (newCount >= nextStates.Length - 2)
                    {
                        int newLength = nextStates.Length * 2;
                        var grown = new int[newLength];
                        Array.Copy(nextStates, grown, nextStates.Length);
                        nextStates = grown;
                        grown = new int[newLength];
                        Array.Copy(patternStates, grown, patternStates.Length);
                        patternStates = grown;
                    }

                    // state keeps the '*' active for more characters; state + 1 consumes this
                    // character and moves past the '*'.
                    if (cp == '*')
                    {
                        // set '*' and '**' paths
                        nextStates[newCount++] = state;
                        nextStates[newCount++] = state + 1;
                        continue;
                    }

                    if (cp == '<')
                    {
                        // set '<' and '<<' paths
                        bool foundDot = false;
                        // A '<' at a dot may consume that dot only if another dot follows later in
                        // the name.
                        if (!ned && ch == '.')
                        {
                            for (int i = namePos; i < n.Length; i++)
                            {
                                if (n[i] == '.')
                                {
                                    foundDot = true;
                                    break;
                                }
                            }
                        }

                        // With no later dot, only state + 1 is kept, so a '<' cannot stay active
                        // past the name's last dot.
                        if (ned || ch != '.' || foundDot)
                        {
                            nextStates[newCount++] = state;
                            nextStates[newCount++] = state + 1;
                        }
                        else
                        {
                            nextStates[newCount++] = state + 1;
                        }
                        continue;
                    }

                    // A plain char consumes one name char, so a match leads to the state two
                    // higher: the start of the next pattern char.
                    state += 2;

                    // '>' consumes any character except a dot; at a dot or at the end of the name
                    // it is skipped as empty.
                    if (cp == '>')
                    {
                        if (ned || ch == '.')
                        {
                            continue;
                        }
                        nextStates[newCount++] = state;
                        break;
                    }

                    if (cp == '\"')
                    {
                        if (ned)
                        {
                            continue;
                        }
                        if (ch == '.')
                        {
                            nextStates[newCount++] = state;
                            break;
                        }
                    }

                    // '?' takes any single char and a literal takes only an exact, case-sensitive
                    // match. Neither matches past the end of the name.
                    if (!ned && (cp == '?' || cp == ch))
                    {
                        nextStates[newCount++] = state;
                    }
                    break;
                }

                if (stateIndex < lastPatternState)
                {
                    // now move to the next insert-point: leave out unused states.
                    while (insertIndex < newCount)
                    {
                        while (stateIndex < patternStates.Length && patternStates[stateIndex] < nextStates[insertIndex])
                        {
                            stateIndex++;
                        }
                        insertIndex++;
                    }
                }
            }

            if (newCount == 0) // no way to match.
            {
                return false;
            }

            var swap = patternStates;
            patternStates = nextStates;
            nextStates = swap;
            lastPatternState = newCount;
        }

        // For "a*c" against "abc": 'a' gives state 2, 'b' leaves the '*' states 2 and 3, and 'c'
        // reaches 6, twice the pattern length. At the end of the name the last state is 6, so the
        // result is a match.
        return patternStates[lastPatternState - 1] == nameEnd;
    }
}
