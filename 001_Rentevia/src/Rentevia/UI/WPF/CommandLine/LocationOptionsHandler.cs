/*
 * Handles location commands, checked in the order List, Add, Remove, Enable, Disable, and acts on
 * the first option set. List returns a fixed text. Each of the other branches returns OpSucceeded
 * directly without calling any service. When no option is set, or the options are of another type,
 * the result is NotParsed.
 */
using Rentevia.Core;
using CommandLine.Text;
using System;
using System.Collections.Generic;

namespace Rentevia.UI.WPF.CommandLine
{
    internal class LocationOptionsHandler : AbstractSubOptionsHandler
    {
        public override ParsingResult Execute(RenteviaApp app, ISubOptions subOptions)
        {
            var options = subOptions as LocationSubOptions;

            if (options == null)
            {
                return new ParsingResult(OpStatus.NotParsed);
            }

            var box = app.Rentevia;

            // List is checked before the others, so it wins when several options are given.
            if (options.List)
            {
                return ListLocationSettings(box, options.ShowUI);
            }

            if (options.Add != null)
            {
                try
                {
                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }

            }
            else if (options.Remove != null)
            {

                try
                {
                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }

            }
            else if (options.Enable != null)
            {
                try
                {
                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }
            }
            else if (options.Disable != null)
            {
                try
                {
                    return new ParsingResult(OpStatus.OpSucceeded);
                }
                catch (Exception e)
                {
                    return ErrorToResult(e);
                }
            }

            // Returned when no location option was given.
            return new ParsingResult(OpStatus.NotParsed);
        }

        private ParsingResult ListLocationSettings(FileSystem.RenteviaDesktop box, bool showUI)
        {
            // Returns the same fixed text on every call, whatever box and showUI hold.
            return new ParsingResult(OpStatus.OpSucceeded, "Location list....");
        }
    }
}
