/*
 * Event arguments carrying a success description; the parameterless constructor leaves it null.
 */
using System;
using System.Windows;

namespace Rentevia.UI.ViewModels
{
    public class SuccessEventArgs : EventArgs
    {
        public String Description;

        public SuccessEventArgs(string description)
        {
            Description = description;
        }

        public SuccessEventArgs()
        {
        }
    }
}
