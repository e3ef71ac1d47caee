/*
 * Defines the surface a host uses to drive a multi-die control: it handles die click and
 * description events, indexes dies by number, reads or resets descriptions, adds legend colours,
 * and embeds the control through its visual element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MultiDiePlugin.Common
{
    /// <summary>
    /// The multi-die plug-in surface offered to the host
    /// </summary>
    public interface IMultiDie
    {
        event DieClickedHandler DieClicked;
        event DieDescriptionChangedHandler DieDescriptionChanged;

        IDieUnit this[int dieNumber] { get; }

        IDictionary<int, string> GetDiesDescriptions();

        void ResetToDefault();

        void AddLegend(string text, Color color);

        void AddLegendBunch(IDictionary<string, Color> legendBunch);

        FrameworkElement VisualElement { get; }

        IList<int> GetInvalidDieIds(IList<int> ids);

        bool UseLabelForDescription { get; set; }
    }
}
