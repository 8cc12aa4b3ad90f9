using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Input;   

namespace Fentanor.Controls
{
    /// <summary>
    /// Contains the properties of a PieMenu item and
    /// provides a UI for display and selection
    /// </summary>
    public class PieMenuItem : Control
    {
        #region members
        /// <summary>
        /// Command to execute when mouse button is down
        /// </summary>
        public static readonly DependencyProperty LeftMouseDownCommandProperty = DependencyProperty.Register("LeftMouseDownCommand", typeof(ICommand), typeof(PieMenuItem), new PropertyMetadata(null));
        public ICommand LeftMouseDownCommand
        {
            get { return (ICommand)GetValue(LeftMouseDownCommandProperty); }
            set { SetValue(LeftMouseDownCommandProperty, value); }
        }

        public static readonly DependencyProperty LeftMouseUpCommandProperty = DependencyProperty.Register("LeftMouseUpCommand", typeof(ICommand), typeof(PieMenuItem), new PropertyMetadata(null));
        public ICommand LeftMouseUpCommand
        {
            get { return (ICommand)GetValue(LeftMouseUpCommandProperty); }
            set { SetValue(LeftMouseUpCommandProperty, value); }
        }

        /// <summary>
        /// Command to execute when the right mouse button is released
        /// </summary>
        public static readonly DependencyProperty RightMouseUpCommandProperty = DependencyProperty.Register("RightMouseUpCommand", typeof(ICommand), typeof(PieMenuItem), new PropertyMetadata(null));
        public ICommand RightMouseUpCommand
        {
            get { return (ICommand)GetValue(RightMouseUpCommandProperty); }
            set { SetValue(RightMouseUpCommandProperty, value); }
        }

        /// <summary>
        /// Command to execute when mouse moves
        /// </summary>
        public static readonly DependencyProperty MouseMoveCommandProperty = DependencyProperty.Register("MouseMoveCommand", typeof(ICommand), typeof(PieMenuItem), new PropertyMetadata(null));
        public ICommand MouseMoveCommand
        {
            get { return (ICommand)GetValue(MouseMoveCommandProperty); }
            set { SetValue(MouseMoveCommandProperty, value); }
        }

        /// <summary>
        /// The Geometry of the border around the item
        /// </summary>
        public static readonly DependencyProperty BorderGeometryProperty = DependencyProperty.Register("BorderGeometry", typeof(Geometry), typeof(PieMenuItem), new FrameworkPropertyMetadata
        {
            AffectsMeasure = true,
            AffectsRender = true,
            PropertyChangedCallback = OnBorderGeometryPropertyChanged
        });

        public Geometry BorderGeometry
        {
            get { return (Geometry)GetValue(BorderGeometryProperty); }
            set { SetValue(BorderGeometryProperty, value); }
        }

        /// <summary>
        /// The title of the item
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(PieMenuItem), new FrameworkPropertyMetadata
        {
            AffectsMeasure = true,
            AffectsRender = true,
        });

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// The visibility of the title
        /// </summary>
        public static readonly DependencyProperty TitleVisibilityProperty = DependencyProperty.Register("TitleVisibility", typeof(Visibility), typeof(PieMenuItem), new FrameworkPropertyMetadata
        {
            AffectsMeasure = true,
            AffectsRender = true,
        });

        public Visibility TitleVisibility
        {
            get { return (Visibility)GetValue(TitleVisibilityProperty); }
            set { SetValue(TitleVisibilityProperty, value); }
        }

        /// <summary>
        /// The image of the item
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(PieMenuItem), new FrameworkPropertyMetadata
        {
            AffectsMeasure = true,
            AffectsRender = true,
        });

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Visibility of the image
        /// </summary>
        public static readonly DependencyProperty ImageVisibilityProperty = DependencyProperty.Register("ImageVisibility", typeof(Visibility), typeof(PieMenuItem), new FrameworkPropertyMetadata
        {
            AffectsMeasure = true,
            AffectsRender = true,
        });

        public Visibility ImageVisibility
        {
            get { return (Visibility)GetValue(ImageVisibilityProperty); }
            set { SetValue(ImageVisibilityProperty, value); }
        }
        #endregion // members

        #region constructors
        /// <summary>
        /// Static constructor 
        /// </summary>
        static PieMenuItem()
        {
            // This makes WPF look up the default style keyed by PieMenuItem, usually in
            // Themes/Generic.xaml; that style must supply the PART_ elements used in
            // OnApplyTemplate.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PieMenuItem), new FrameworkPropertyMetadata(typeof(PieMenuItem)));

            BorderThicknessProperty.OverrideMetadata(typeof(PieMenuItem), new FrameworkPropertyMetadata { PropertyChangedCallback = OnBorderThicknessPropertyChanged });

            // Class handlers run before any instance handlers for the same routed event. Setting
            // e.Handled therefore stops ordinary handlers on this item, and on elements further up
            // the route, from seeing the event.
            EventManager.RegisterClassHandler(typeof(PieMenuItem), Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown));
            EventManager.RegisterClassHandler(typeof(PieMenuItem), Mouse.MouseUpEvent, new MouseButtonEventHandler(OnMouseUp));
            EventManager.RegisterClassHandler(typeof(PieMenuItem), Mouse.MouseMoveEvent, new MouseEventHandler(OnMouseMove));
        }

        /// <summary>
        /// Creates a PieMenuItem, given the text radius and angle and the center of the menu
        /// </summary>
        /// <param name="dTextRadius"></param>
        /// <param name="dTextAngle"></param>
        /// <param name="dCenter"></param>
        public PieMenuItem(double dTextRadius, double dTextAngle, double dCenter)
        {
            m_dTextRadius = dTextRadius;
            m_dTextAngle = dTextAngle;
            m_dCenter = dCenter;
            // At this point the template has not been applied, so textBorder is still null and
            // this call sets no position; OnApplyTemplate repeats it once the template parts
            // exist.
            SetTextBlockPosition();
        }

        /// <summary>
        /// Creates a PieMenuItem with default text position
        /// </summary>
        public PieMenuItem()
        {
        }
        #endregion // constructors

        #region methods
        /// <summary>
        /// Common code to use template from template
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both parts are looked up by name. A template that renames them leaves these fields
            // null without any error.
            textBorder = GetTemplateChild("PART_TextBorder") as Border;
            titleTextBlock = GetTemplateChild("PART_Text") as TextBlock;
            // This is the first call that can actually place the label, because textBorder is only
            // found here. Without it, a label built by the three-argument constructor would stay
            // where the template put it.
            SetTextBlockPosition();
        }

        /// <summary>
        /// Called when a mouse move event occurs
        /// </summary>
        /// <param name="sender">PieMenuItem</param>
        /// <param name="e">Mouse event args</param>
        static void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The class handler is registered only for PieMenuItem, so sender is always a
            // PieMenuItem here and the "as" cast cannot yield null.
            PieMenuItem pmi = sender as PieMenuItem;

            // Unhandled mouse moves keep routing, so the menu can still react to movement over
            // slices that have no command set.
            if (pmi.MouseMoveCommand != null)
            {
                // The event args are passed as the command parameter, so the command sees the
                // mouse event directly. CanExecute is never checked, so a command that is
                // currently disabled still runs.
                pmi.MouseMoveCommand.Execute(e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Called when a mouse down event occurs
        /// </summary>
        /// <param name="sender">PieMenuItem</param>
        /// <param name="e">Mouse button event args</param>
        static void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            PieMenuItem pmi = sender as PieMenuItem;

            // Only the left button's press is forwarded. Presses of the right, middle or extra
            // buttons are left unhandled and keep routing.
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    // If no command is set, the event is left unhandled so the parent can process
                    // it instead.
                    if (pmi.LeftMouseDownCommand != null)
                    {
                        pmi.LeftMouseDownCommand.Execute(e);
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Called when a mouse up event occurs
        /// </summary>
        /// <param name="sender">PieMenuItem</param>
        /// <param name="e">Mouse button event arg</param>
        static void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            PieMenuItem pmi = sender as PieMenuItem;

            // Left and right button releases go to separate commands. Releases of any other button
            // are ignored and left unhandled.
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    if (pmi.LeftMouseUpCommand != null)
                    {
                        pmi.LeftMouseUpCommand.Execute(e);
                        e.Handled = true;
                    }
                    break;
                case MouseButton.Right:
                    if (pmi.RightMouseUpCommand != null)
                    {
                        pmi.RightMouseUpCommand.Execute(e);
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Redraws geometry
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        static void OnBorderGeometryPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // A callback registered on a DependencyProperty only runs for instances of the owning
            // type, so the type check here is defensive.
            if (obj != null && obj is PieMenuItem)
            {
                (obj as PieMenuItem).UpdateBorder();
            }
        }

        /// <summary>
        /// Redraws geometry
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        static void OnBorderThicknessPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj != null && obj is PieMenuItem)
            {
                PieMenuItem pmi = obj as PieMenuItem;
                pmi.UpdateBorder();
            }
        }

        /// <summary>
        /// Called to update the Border based on the attributes of the PieMenuItem
        /// </summary>
        void UpdateBorder()
        {
            SetTextBlockPosition();
        }
        #endregion // methods

        #region helpers
        /// <summary>
        /// Set the position of the text block
        /// </summary>
        void SetTextBlockPosition()
        {
            // The label point is found relative to the menu's centre, then shifted by m_dCenter,
            // which is used for both X and Y, so the menu is taken to be square with its centre at
            // (m_dCenter, m_dCenter).
            Point point = PieMenu.ComputeCartesianCoordinate(m_dTextAngle, m_dTextRadius);

            // The template may lack a Border named PART_TextBorder, and "as" then gives null; the
            // label is simply not moved in that case.
            if (textBorder != null)
            {
                // Canvas.SetLeft/SetTop give the border's top-left corner, so half its width and
                // height is subtracted to centre the label on the computed point. Width and Height
                // are the explicit values, not the measured size; if the template leaves them
                // unset they are NaN and the position becomes NaN.
                Canvas.SetLeft(textBorder, point.X + m_dCenter - textBorder.Width * 0.5);
                Canvas.SetTop(textBorder, point.Y + m_dCenter - textBorder.Height * 0.5);
            }
        }
        #endregion // helpers

        #region members
        /// <summary>
        /// With the parameterless constructor these defaults stay: angle 0, radius 10 and centre 0,
        /// so the label is centred 10 units from the origin in the direction of angle 0.
        /// </summary>
        double m_dTextRadius = 10;
        double m_dTextAngle = 0;
        double m_dCenter = 0;
        Border textBorder;
        TextBlock titleTextBlock;
        #endregion // members
    }
}
