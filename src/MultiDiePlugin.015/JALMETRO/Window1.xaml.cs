/*
 * Demo window hosting a DieSelectionControl. It registers two legend colors, keys three dies, and
 * opens an empty window titled with the die number on each die click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MultiDiePlugin.Common;

namespace MultiDiePlugin.JALMETRO
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        public Window1()
        {            
            InitializeComponent();
            bscMultiDie.DieClicked += bscMultiDie_DieClicked;
            //set up the legend
            bscMultiDie.AddLegend("Krone", Colors.Honeydew);
            bscMultiDie.AddLegend("Pontic", Colors.HotPink);
            // The legend entries are added first because a die's highlight color is looked up when
            // its key is set. Index 1 selects die 101, just as 101 would.
            bscMultiDie[1].ColorKey = "Krone";
            bscMultiDie[1].Description = "Patinet 1";
            bscMultiDie[3].ColorKey = "Krone";
            bscMultiDie[2].ColorKey = "Pontic";
        }        
        

        void bscMultiDie_DieClicked(DieEventArgs e)
        {
            Window w = new Window();
            w.Title = "Die " + e.DieNumber;
            w.Show();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            
        }



    }
}
