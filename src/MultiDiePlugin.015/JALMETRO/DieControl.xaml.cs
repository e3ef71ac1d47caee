/*
 * Draws a single round die for a multi-die picture. WPF dependency properties hold the brushes,
 * label, description text and size that the XAML binds to. Plain fields hold the label position,
 * color key and highlight state, and their setters write straight into named elements. The fill
 * comes from two colors: HighlightColor wins over DieBackground unless it is Transparent, and
 * UpdateDieColor recomputes DieColor whenever either one changes. Setting ColorKey raises
 * DieColorKeyChanged with the old and new key so a container can choose the highlight, and edits
 * in tbDieDescription are forwarded through DieDescriptionChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MultiDiePlugin.Common;

namespace MultiDiePlugin.JALMETRO
{
    /// <summary>
    /// Interaction logic for DieControl.xaml
    /// </summary>
    public partial class DieControl : UserControl, IDieUnit
    {
        /// <summary>
        /// Default die diameter; the DieCenter default of 50 is half of it.
        /// </summary>
        private const double diam = 100;

        /// <summary>
        /// Raised from the ColorKey setter before the new key is stored. The first change reports a
        /// null old key because _colorKey starts out null.
        /// </summary>
        internal event DieColorKeyChangedHandler DieColorKeyChanged;
        internal event DieDescriptionChangedHandler DieDescriptionChanged;

        private int _labelPosition;
        private string _colorKey;
        private bool _useLabelForDescription;
        /// <summary>
        /// Transparent means no highlight, so UpdateDieColor falls back to _dieBackground.
        /// </summary>
        private Color _highlightColor = Colors.Transparent;
        private Color _dieBackground = Colors.LightGray;

        #region Constructor

        public DieControl()
        {
            // DataContext is set to the control itself so XAML bindings resolve against these
            // properties. UseLabelForDescription and LabelPosition are assigned after
            // InitializeComponent because their setters write to named elements that exist only
            // once it has run.
            this.DataContext = this;
            InitializeComponent();
            UseLabelForDescription = false;
            // Position 4 centers the label at the bottom, and its -30 bottom margin pushes it
            // below the die.
            LabelPosition = 4;
        }

        #endregion

        #region Dependency properties

        public static readonly DependencyProperty DieColorProperty =
            DependencyProperty.RegisterAttached("DieColor", typeof(Brush), typeof(DieControl), new PropertyMetadata(new SolidColorBrush(Colors.DarkGray)));

        public static readonly DependencyProperty DieLabelColorProperty =
            DependencyProperty.RegisterAttached("DieLabelColor", typeof(Brush), typeof(DieControl), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.RegisterAttached("Label", typeof(string), typeof(DieControl), new PropertyMetadata(""));

        public static readonly DependencyProperty DieDescriptionProperty =
            DependencyProperty.RegisterAttached("Description", typeof(string), typeof(DieControl), new PropertyMetadata(""));

        public static readonly DependencyProperty DieDiameterProperty =
            DependencyProperty.RegisterAttached("DieDiameter", typeof(double), typeof(DieControl), new PropertyMetadata(diam));

        public static readonly DependencyProperty DieCenterProperty =
            DependencyProperty.RegisterAttached("DieCenter", typeof(double), typeof(DieControl), new PropertyMetadata(50d));

        #endregion

        #region Properties

        public Brush DieColor
        {
            get { return (Brush)GetValue(DieColorProperty); }
            set { SetValue(DieColorProperty, value); }
        }

        public Brush DieLabelColor
        {
            get { return (Brush)GetValue(DieLabelColorProperty); }
            set { SetValue(DieLabelColorProperty, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public string Description
        {
            get { return (string)GetValue(DieDescriptionProperty); }
            set
            {
                SetValue(DieDescriptionProperty, value);
                // Besides the dependency property, the text is copied into borderedLabel, which is
                // the element shown when UseLabelForDescription is true.
                borderedLabel.Text = value;
            }
        }

        public double DieDiameter
        {
            get { return (double)GetValue(DieDiameterProperty); }
            set
            {
                SetValue(DieDiameterProperty, value);
                // Only this CLR setter keeps DieCenter in step; for example, a diameter of 80
                // gives a center of 40. Calling SetValue on DieDiameterProperty directly leaves
                // DieCenter unchanged.
                DieCenter = value / 2;
            }
        }

        public double DieCenter
        {
            get { return (double)GetValue(DieCenterProperty); }
            // Protected, so outside code cannot move the center; it follows DieDiameter.
            protected set { SetValue(DieCenterProperty, value); }
        }

        public int LabelPosition
        {
            get { return _labelPosition; }
            set
            {
                // Values 0 to 5 walk the label around the die: top-left, top-center, top-right,
                // bottom-right, bottom-center, bottom-left. Any other value is still stored but
                // leaves lblLabel's alignment and margin as they were. The negative margins push
                // the label outside the die's bounds.
                _labelPosition = value;
                switch (value)
                {
                    case 0:
                        lblLabel.VerticalAlignment = VerticalAlignment.Top;
                        lblLabel.HorizontalAlignment = HorizontalAlignment.Left;
                        lblLabel.Margin = new Thickness(15, 0, 0, 0);
                        break;
                    case 1:
                        lblLabel.VerticalAlignment = VerticalAlignment.Top;
                        lblLabel.HorizontalAlignment = HorizontalAlignment.Center;
                        lblLabel.Margin = new Thickness(0, -30, 0, 0);
                        break;
                    case 2:
                        lblLabel.VerticalAlignment = VerticalAlignment.Top;
                        lblLabel.HorizontalAlignment = HorizontalAlignment.Right;
                        lblLabel.Margin = new Thickness(0, 0, 15, 0);
                        break;
                    case 3:
                        lblLabel.VerticalAlignment = VerticalAlignment.Bottom;
                        lblLabel.HorizontalAlignment = HorizontalAlignment.Right;
                        lblLabel.Margin = new Thickness(0, 0, 20, -15);
                        break;
                    case 4:
                        lblLabel.VerticalAlignment = VerticalAlignment.Bottom;
                        lblLabel.HorizontalAlignment = HorizontalAlignment.Center;
                        lblLabel.Margin = new Thickness(0, 0, 0, -30);
                        break;
                    case 5:
                        lblLabel.VerticalAlignment = VerticalAlignment.Bottom;
                        lblLabel.HorizontalAlignment = HorizontalAlignment.Left;
                        lblLabel.Margin = new Thickness(20, 0, 0, -15);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The owning DieSelectionControl sets this to 101 and up, and the click event reports it.
        /// </summary>
        public int DieId { get; internal set; }

        [System.ComponentModel.Description("Specifies color key with which tooth image is colored")]
        public string ColorKey
        {
            get { return _colorKey; }
            set
            {
                // The event fires before _colorKey changes so handlers receive both keys;
                // DieSelectionControl's handler sets HighlightColor in response.
                OnDieColorKeyChanged(_colorKey, value);
                _colorKey = value;
                // tbKey shows the key text and is collapsed for a null or empty key.
                if (!string.IsNullOrEmpty(_colorKey))
                {
                    tbKey.Text = _colorKey;
                    tbKey.Visibility = Visibility.Visible;
                }
                else
                {
                    tbKey.Text = "";
                    tbKey.Visibility = Visibility.Collapsed;
                }
            }
        }

        public Color HighlightColor
        {
            get { return _highlightColor; }
            set
            {
                _highlightColor = value;
                UpdateDieColor();
            }
        }

        public Color DieBackground
        {
            get { return _dieBackground; }
            set
            {
                _dieBackground = value;
                UpdateDieColor();
            }
        }

        public bool UseLabelForDescription
        {
            get { return _useLabelForDescription; }
            set
            {
                _useLabelForDescription = value;
                // Exactly one of the two elements is visible. Hidden rather than Collapsed keeps
                // both taking layout space, so switching does not shift the other elements.
                textBlockDescriptionContainer.Visibility = value ? Visibility.Hidden : Visibility.Visible;
                borderedLabel.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        object IDieUnit.ToolTip
        {
            // Explicit interface member that forwards to the element's own ToolTip.
            get { return this.ToolTip; }
            set { this.ToolTip = value; }
        }

        #endregion

        /// <summary>
        /// HighlightColor wins unless it is Transparent. For example, a Transparent highlight with
        /// a LightGray background gives a LightGray fill, while a HotPink highlight gives HotPink
        /// whatever the background. A new brush is created on every call.
        /// </summary>
        private void UpdateDieColor()
        {
            if (HighlightColor == Colors.Transparent)
            {
                DieColor = new SolidColorBrush(DieBackground);
                return;
            }
            DieColor = new SolidColorBrush(HighlightColor);
        }

        protected void OnDieColorKeyChanged(string oldKey, string newKey)
        {
            if (DieColorKeyChanged != null)
                DieColorKeyChanged(oldKey, newKey, this);
        }

        internal void ResetControl()
        {
            // Setting ColorKey to empty goes through the key-changed path, so the owner clears the
            // highlight.
            ColorKey = "";
            // TextChanged is detached while the description is cleared and then reattached, so any
            // text change caused by the reset is not forwarded as DieDescriptionChanged.
            tbDieDescription.TextChanged -= tbDieDescription_TextChanged;
            Description = "";
            tbDieDescription.TextChanged += tbDieDescription_TextChanged;
            this.ToolTip = null;
        }

        private void tbDieDescription_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Sends the text box's current text, not the Description property.
            if (DieDescriptionChanged != null)
                DieDescriptionChanged(tbDieDescription.Text, this);
        }
    }

    /// <summary>
    /// Signature of DieColorKeyChanged: the previous key (null on the first change), the new key,
    /// and the die that changed.
    /// </summary>
    internal delegate void DieColorKeyChangedHandler(string oldKey, string newKey, DieControl dieCtrl);
}
