/*
 * Matches a name against a wildcard expression using "*", "?", and the period-aware "<", ">" and
 * '"'. After the quick exits, it runs a state machine over the name one character at a time. State
 * 2k stands for expression offset k, with a star able to take more characters, and state 2k+1 for
 * going on at offset k+1. The states reached after each character go into currentMatches, then the
 * two arrays swap. The name matches when the highest state left is maxState, twice the expression
 * length. Plain characters compare exactly, and only the suffix shortcut ignores case.
 */
using System;

namespace Rentevia.Desktop
{
    internal static class WildcardMatcher
    {
        public static bool IsMatch(string expression, string name)
        {
            int nameOffset, exprOffset, length, srcCount, destCount, previousDestCount, matchCount;
            char nameChar = '\0';
            int[] previousMatches = new int[16];
            int[] currentMatches = new int[16];
            int maxState;
            int currentState = 0;
            bool nameFinished = false;

            // An empty or null name or expression never matches, even against "*".
            if (name == null || name.Length == 0 || expression == null || expression.Length == 0)
            {
                return false;
            }

            if (expression.Equals("*") || expression.Equals("*.*"))
            {
                return true;
            }

            // An expression with a single leading star and no other star is a suffix check. For
            // example, "*.txt" matches "a.TXT" because ".txt" equals the last four characters,
            // ignoring case. If the check fails, the state machine still runs.
            if (expression[0] == '*' && expression.IndexOf('*', 1) == -1)
            {
                int rightLength = expression.Length - 1;
                if (name.Length >= rightLength && string.Compare(expression, 1, name, name.Length - rightLength, rightLength, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }

            previousMatches[0] = 0;
            matchCount = 1;
            nameOffset = 0;
            // For example, "a?c" against "abc" moves through states 0, 2, 4 and 6 over the three
            // characters. It ends on 6, which is maxState, so the match succeeds.
            maxState = expression.Length * 2;

            while (!nameFinished)
            {
                if (nameOffset < name.Length)
                {
                    nameChar = name[nameOffset];
                    nameOffset++;
                }
                else
                {
                    nameFinished = true;
                    // When the name runs out, one more pass runs without consuming a character, so
                    // trailing "*", ">" or '"' can still reach maxState. The loop stops early if
                    // maxState is already reached.
                    if (previousMatches[matchCount - 1] == maxState)
                    {
                        break;
                    }
                }

                srcCount = 0;
                destCount = 0;
                previousDestCount = 0;

                while (srcCount < matchCount)
                {
                    // Maps a state back to an offset: state 4 gives offset 2, and state 5 gives
                    // offset 3, the spot past the star.
                    exprOffset = (previousMatches[srcCount++] + 1) / 2;
                    length = 0;
                    char exprChar = '\0';
                    bool stateResolved = false;

                    while (true)
                    {
                        // A state already at the end of the expression has no moves left, so it
                        // drops out here.
                        if (exprOffset == expression.Length)
                        {
                            stateResolved = true;
                            break;
                        }

                        exprOffset += length;
                        currentState = exprOffset * 2;

                        // Zero-width moves past "*", ">" or '"' reached the end of the expression,
                        // so the name may end here.
                        if (exprOffset == expression.Length)
                        {
                            currentMatches[destCount++] = maxState;
                            stateResolved = true;
                            break;
                        }

                        exprChar = expression[exprOffset];
                        length = 1;

                        // The buffers grow while two free slots remain, because "*" and "<" each
                        // add two states. Both arrays grow together so they can keep swapping.
                        if (destCount >= currentMatches.Length - 2)
                        {
                            int newSize = currentMatches.Length * 2;
                            var grown = new int[newSize];
                            Array.Copy(currentMatches, grown, currentMatches.Length);
                            currentMatches = grown;
                            grown = new int[newSize];
                            Array.Copy(previousMatches, grown, previousMatches.Length);
                            previousMatches = grown;
                        }

                        if (exprChar == '*')
                        {
                            // 2k lets the star take further characters. 2k+1 goes on after it, and
                            // because the loop keeps going, the next expression character is tried
                            // at once, which lets the star match nothing.
                            currentMatches[destCount++] = currentState;
                            currentMatches[destCount++] = currentState + 1;
                        }
                        else if (exprChar == '<')
                        {
                            bool periodFollows = false;
                            // "<" stays in place unless the name is at a "." that is its last
                            // period.
                            if (!nameFinished && nameChar == '.')
                            {
                                for (int index = nameOffset; index < name.Length; index++)
                                {
                                    char followingChar = name[index];
                                    length = 1;
                                    if (followingChar == '.')
                                    {
                                        periodFollows = true;
                                        break;
                                    }
                                }
                            }

                            if (nameFinished || nameChar != '.' || periodFollows)
                            {
                                currentMatches[destCount++] = currentState;
                                currentMatches[destCount++] = currentState + 1;
                            }
                            else
                            {
                                // At the name's last period only the state past "<" is kept, so
                                // "<" cannot take characters beyond that period.
                                currentMatches[destCount++] = currentState + 1;
                            }
                        }
                        else
                        {
                            // currentState now names the state past this one-character element,
                            // which is what a match adds.
                            currentState += length * 2;

                            if (exprChar == '>')
                            {
                                // At a period or at the end of the name, ">" matches nothing and
                                // the loop moves on to the next expression character. Otherwise it
                                // takes one character.
                                if (nameFinished || nameChar == '.')
                                {
                                    continue;
                                }

                                currentMatches[destCount++] = currentState;
                                stateResolved = true;
                                break;
                            }

                            if (exprChar == '"')
                            {
                                // At the end of the name '"' matches nothing. At a period it takes
                                // the period, and before any other character it fails.
                                if (nameFinished)
                                {
                                    continue;
                                }

                                if (nameChar == '.')
                                {
                                    currentMatches[destCount++] = currentState;
                                    stateResolved = true;
                                    break;
                                }
                            }

                            break;
                        }
                    }

                    // A literal or "?" that the loop stopped on takes this character only if it is
                    // "?" or exactly equal.
                    if (!stateResolved && !nameFinished)
                    {
                        if (exprChar == '?' || exprChar == nameChar)
                        {
                            currentMatches[destCount++] = currentState;
                        }
                    }

                    // The lists stay in ascending order, so source states lower than the newest
                    // destination state are skipped, which keeps currentMatches from filling with
                    // repeats.
                    if (srcCount < matchCount && previousDestCount < destCount)
                    {
                        for (; previousDestCount < destCount; previousDestCount++)
                        {
                            for (int matchesLength = previousMatches.Length; srcCount < matchesLength && previousMatches[srcCount] < currentMatches[previousDestCount]; srcCount++)
                            {
                            }
                        }
                    }
                }

                // No state is alive, so no continuation can match and the method returns early.
                if (destCount == 0)
                {
                    return false;
                }

                int[] swap = previousMatches;
                previousMatches = currentMatches;
                currentMatches = swap;
                matchCount = destCount;
            }

            // States are stored in ascending order, so the last one is the furthest reached.
            currentState = previousMatches[matchCount - 1];
            return currentState == maxState;
        }
    }
}
