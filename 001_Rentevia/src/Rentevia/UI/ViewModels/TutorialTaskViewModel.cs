using System;
using Fenvivia.Common.Helpers;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// One step of the tutorial and whether the user has done it (read from the tutorial settings).
    /// </summary>
    public class TutorialTaskViewModel : SecObservableObject
    {
        private readonly Func<bool> isDone;

        public TutorialTaskViewModel(string name, Func<bool> isDone, Action open)
        {
            Name = name;
            this.isDone = isDone;
            Open = open;
        }

        public string Name { get; }

        public bool IsDone => isDone();

        public Action Open { get; }

        public override string ToString() => Name;
    }
}
