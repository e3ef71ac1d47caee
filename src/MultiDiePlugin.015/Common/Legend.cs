using System.Collections.Generic;
using System.Windows.Media;

namespace MultiDiePlugin.Common
{
    /// <summary>
    /// Maps colour keys to the colours dies are highlighted with
    /// </summary>
    public class Legend
    {
        private readonly Dictionary<string, Color> _legendPair = new Dictionary<string, Color>();

        /// <summary>
        /// Returns the backing dictionary itself, so changes made through it alter this legend.
        /// </summary>
        public IDictionary<string, Color> LegendPair
        {
            get { return _legendPair; }
        }

        public void AddLegend(string text, Color color)
        {
            // Throws on a duplicate or null text, so each text can be added only once.
            _legendPair.Add(text, color);
        }
    }
}
