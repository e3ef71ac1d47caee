/*
 * Lays out a ring of dies named bDie1 to bDieN in the XAML. It looks each die up by name, numbers
 * it 101 and up, places it on a circle and wires it to this control's handlers. When a die's
 * ColorKey changes, Die_DieColorKeyChanged keeps a count of the keys in use and sets the die's
 * highlight from the Legend, so legend entries must exist before the keys that use them are
 * assigned. Left clicks on a die's ellipse and description edits are re-raised as DieClicked and
 * DieDescriptionChanged. The whole drawing is scaled to fit the control's smaller side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using MultiDiePlugin.Common;

namespace MultiDiePlugin.JALMETRO
{
    /// <summary>
    /// Interaction logic for DieSelectionControl.xaml
    /// </summary>
    public partial class DieSelectionControl : UserControl, IMultiDie
    {
        /// <summary>
        /// Reference size of the drawing; AdjustMultiDieSize scales relative to WIDTH.
        /// </summary>
        private const double WIDTH = 511;
        private const double HEIGHT = 511;

        public event DieClickedHandler DieClicked;
        public event DieDescriptionChangedHandler DieDescriptionChanged;

        #region Constructor

        public DieSelectionControl()
        {
            this.DataContext = this;
            InitializeComponent();
            this.DieColor = Colors.DarkGray;
            // Dies 1 to 6 (of DieCount, 7 by default) are placed every 60 degrees clockwise,
            // starting at -90 degrees, which is the top because canvas y grows downward. Die 7 is
            // not positioned here.
            double initAngle = -90;
            double angleIncrement = 60;
            for (int id = 1; id <= DieCount; ++id)
            {
                var die = GetDieById(id);
                die.DieId = id + 100; //dies are identified numbered in the 100s
                die.DieLabelColor = new SolidColorBrush(Colors.White);

                die.PreviewMouseLeftButtonDown += Die_PreviewMouseLeftButtonDown;
                die.DieColorKeyChanged += Die_DieColorKeyChanged;
                die.DieDescriptionChanged += Die_DieDescriptionChanged;
                if (id != 7)
                {

                    // _radius and _border come from field initializers, so they are already 250
                    // and 20 here. The placement radius is _radius - DieRadius - _border - 10.
                    // With a DieRadius of 50 that radius is 170, so die 1 at -90 degrees gets left
                    // = 0*170 - 50 + 250 - 21 = 179 and top = -170 - 50 + 250 = 30.
                    double left = System.Math.Cos(initAngle / 180.0 * Math.PI) * (_radius - DieRadius - _border - 10) - DieRadius + _radius - 21;
                    double top = System.Math.Sin(initAngle / 180.0 * Math.PI) * (_radius - DieRadius - _border - 10) - DieRadius + _radius;
                    initAngle += angleIncrement;
                    Canvas.SetLeft(die, left);
                    Canvas.SetTop(die, top);

                }
            }
            // AddLegend and the key-changed handler both read this Legend.
            Legend = new Legend();
        }

        #endregion

        #region Dependency properties

        public static readonly DependencyProperty DieCountProperty =
            DependencyProperty.RegisterAttached("DieCount", typeof(int), typeof(DieSelectionControl), new PropertyMetadata(7));

        public static readonly DependencyProperty MultiDieBackgroundProperty =
            DependencyProperty.RegisterAttached("MultiDieBackground", typeof(System.Windows.Media.Brush), typeof(DieSelectionControl), new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));

        public static readonly DependencyProperty MultiDieBorderColorProperty =
            DependencyProperty.RegisterAttached("MultiDieBorderColor", typeof(System.Windows.Media.Brush), typeof(DieSelectionControl), new PropertyMetadata(new SolidColorBrush(Colors.Black)));

        public static readonly DependencyProperty DieColorProperty =
            DependencyProperty.RegisterAttached("DieColor", typeof(System.Windows.Media.Color), typeof(DieSelectionControl));

        #endregion

        #region Properties

        public int DieCount
        {
            get { return (int)GetValue(DieCountProperty); }
            set
            {
                SetValue(DieCountProperty, value);
                UpdateDieLayout();
            }
        }

        public System.Windows.Media.Brush MultiDieBackground
        {
            get { return (System.Windows.Media.Brush)GetValue(MultiDieBackgroundProperty); }
            set { SetValue(MultiDieBackgroundProperty, value); }
        }

        public System.Windows.Media.Brush MultiDieBorderColor
        {
            get { return (System.Windows.Media.Brush)GetValue(MultiDieBorderColorProperty); }
            set { SetValue(MultiDieBorderColorProperty, value); }
        }

        public System.Windows.Media.Color DieColor
        {
            get { return (System.Windows.Media.Color)GetValue(DieColorProperty); }
            set
            {
                SetValue(DieColorProperty, value);
                // Pushes the color to every die as DieBackground. Dies with a highlight keep
                // showing it until their highlight returns to Transparent.
                for (int dieid = 1; dieid <= DieCount; ++dieid)
                {
                    DieControl die = GetDieById(dieid);
                    die.DieBackground = value;
                }
            }
        }

        public double DieRadius
        {
            get
            {
                // The radius is stored in the ButtonDiameter resource as a diameter. For example,
                // a resource value of 100 reads back as 50, and setting 40 stores 80.
                var diameter = (double)Resources["ButtonDiameter"];
                return diameter / 2;
            }
            set
            {
                Resources["ButtonDiameter"] = value * 2;
            }
        }

        public IDieUnit this[int dieNumber]
        {
            get
            {
                // Strips the hundreds so both 3 and 103 select die 3. For example, 215 gives 15,
                // which is out of range for 7 dies and returns null, as do 0 and 100.
                var id = (dieNumber - (dieNumber / 100) * 100);
                if (id < 1 || id > (DieCount)) return null;
                return GetDieById(id);
            }
        }

        public IDictionary<int, string> GetDiesDescriptions()
        {
            var descriptions = new Dictionary<int, string>();
            for (int i = 1; i <= DieCount; ++i)
            {
                var die = GetDieById(i);
                // Keys are the plain indexes 1 to DieCount, not the 101-based DieId values.
                descriptions.Add(i, die.Description);
            }
            return descriptions;
        }

        #endregion

        /// <summary>
        /// XAML names must follow the pattern bDie1, bDie2 and so on; a missing name gives null.
        /// </summary>
        private DieControl GetDieById(int id)
        {
            //for some reason VisualTreeHelper is behaving unpredictable
            return (this.FindName("bDie" + id)) as DieControl;
        }

        private void UpdateDieLayout()
        {
            // Clearing the container and then adding bDie1 to bDieN in order leaves exactly the
            // first DieCount dies shown.
            dieContainer.Children.Clear();
            for (int id = 1; id <= DieCount; ++id)
            {
                dieContainer.Children.Add(GetDieById(id));
            }
        }

        public void ResetToDefault()
        {
            // The counts are cleared before the dies are reset. Each die's change to an empty key
            // then finds no old entry to decrement, and only its highlight is cleared.
            _usedColorKeys.Clear();
            for (int i = 1; i <= DieCount; ++i)
            {
                var die = GetDieById(i);
                die.ResetControl();
            }
        }

        private int _radius = 250;
        private int _border = 20;

        #region New Functions



        Legend Legend { get; set; }

        public void AddLegendBunch(IDictionary<string, Color> legendBunch)
        {
            foreach (var legend in legendBunch)
            {
                Legend.AddLegend(legend.Key, legend.Value);
            }
        }

        public void AddLegend(string text, Color color)
        {
            try {
                Legend.AddLegend(text, color);
            }catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Counts how many dies currently use each color key; an entry is removed instead of
        /// dropping to zero.
        /// </summary>
        private Dictionary<string, int> _usedColorKeys = new Dictionary<string, int>();

        private void Die_DieColorKeyChanged(string oldKey, string newKey, DieControl dieCtrl)
        {

            //if old key is null => the very first change


            //remove from used color keys
            if (oldKey != null && _usedColorKeys.ContainsKey(oldKey))
            {
                // For example, two dies on "A" give a count of 2. One switching to "B" leaves A at
                // 1 and adds B at 1. The other then clearing its key removes A.
                if (_usedColorKeys[oldKey] == 1)
                {
                    _usedColorKeys.Remove(oldKey);
                }
                else
                {
                    _usedColorKeys[oldKey] -= 1;
                }
            }
            //add to used color keys
            if (newKey != null && _usedColorKeys.ContainsKey(newKey))
            {
                _usedColorKeys[newKey] += 1;
            }
            else if (newKey != null && newKey != string.Empty)
            {
                // Empty keys are never counted.
                _usedColorKeys.Add(newKey, 1);
            }

            //this could be the short circuit
            if (newKey == null || newKey == string.Empty)
            {
                // A null or empty key means no highlight, so the die falls back to its
                // DieBackground.
                dieCtrl.HighlightColor = Colors.Transparent;
                return;
            }

            // Keys without a legend entry are highlighted Yellow. The color is looked up at the
            // moment the key changes, so adding a legend later does not recolor dies already
            // keyed.
            var color = Legend.LegendPair.ContainsKey(newKey) ? Legend.LegendPair[newKey] : Colors.Yellow;
            dieCtrl.HighlightColor = color;
        }
        protected void OnDieClicked(DieEventArgs e)
        {
            if (DieClicked != null) DieClicked(e);
        }
        private void Die_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //this is necessary coz die is clicked in the Die_IsControl and as a side effect
            //the surrounding DieSelectionControl is also clicked => user will see two dialogs/windows
            if (sender is DieControl && e.OriginalSource is Ellipse)
            {
                var dieCntrl = sender as DieControl;
                // The event carries the die's 101-based DieId and its Label.
                OnDieClicked(new DieEventArgs(dieCntrl.DieId, dieCntrl.Label));
            }
        }

        private void Die_DieDescriptionChanged(string newText, IDieUnit dieCntrl)
        {
            if (DieDescriptionChanged != null)
                DieDescriptionChanged(newText, dieCntrl);
        }

        #endregion

        #region Size changed
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            AdjustMultiDieSize(e.NewSize);
        }

        private void AdjustMultiDieSize(System.Windows.Size newSize)
        {
            var min = Math.Min(newSize.Height, newSize.Width);
            // For example, a 1022 x 800 control gives min 800 and scale 800/511 ≈ 1.57. Both axes
            // use the same factor, so the drawing stays square.
            var f = min / WIDTH;
            multiDieContainer.LayoutTransform = new ScaleTransform(f, f);
        }


        #endregion

        #region Visual Block interface

        public FrameworkElement VisualElement
        {
            get { return this; }

        }

        public IList<int> GetInvalidDieIds(IList<int> ids)
        {
            // Keeps the ids outside 101 to 100+DieCount; for example, with 7 dies, [101, 108, 3]
            // returns [108, 3]. Unlike the indexer, a plain index such as 3 counts as invalid.
            return ids.Where(id => (id < 101 || id > (100 + DieCount))).ToList();
        }

        public bool UseLabelForDescription { 
            get { 
                return _useLabelForDescription; 
            }
            set
            {
                _useLabelForDescription = value;
                // Stores the value and pushes it to dies 1 to DieCount.
                for (int id = 1; id <= DieCount; ++id)
                {
                    var die = GetDieById(id);
                    die.UseLabelForDescription = value;
                }
            }
        }

        private bool _useLabelForDescription;

        #endregion

    }
}
