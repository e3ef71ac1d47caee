/*
 * Carries the number and label of a clicked die to click handlers; both are fixed once
 * constructed.
 */
using System;

namespace MultiDiePlugin.Common
{
    /// <summary>
    /// Tells which die was clicked
    /// </summary>
    public class DieEventArgs : EventArgs
    {
        public DieEventArgs(int dieNumber, string label)
        {
            DieNumber = dieNumber;
            // The label is stored unchecked, so it may be null.
            Label = label;
        }

        public int DieNumber { get; private set; }

        public string Label { get; private set; }
    }

    public delegate void DieClickedHandler(DieEventArgs e);
}
