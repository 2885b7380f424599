/*
 * A three-by-three grid of toggle buttons lets the user pick one anchor cell. Each pick becomes
 * the ResizeOption for the opposite side, so checking Top yields Direction_Bottom and checking
 * TopLeft yields Direction_Bottom_Right. Each of the nine Checked handlers resets the contents of
 * all nine cells from image paths. It then raises PositionChanged with the chosen option and
 * writes that same option into the shared AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption
 * field. SetChecked and GetChecked apply the same cell-to-option mapping in opposite directions,
 * so an option passed to one comes back unchanged from the other. Center is checked once the
 * control is initialized, which makes Direction_Center the starting state.
 */
using System.Windows;
using System.Windows.Controls;

namespace PositioningWidget
{
    public partial class PositioningWidgetControl : UserControl
    {
        /// <summary>
        /// Subscribers get the chosen ResizeOption wrapped in PositionChangedEventArgs, and the
        /// sender passed by every handler is this control.
        /// </summary>
        public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
        /// <summary>
        /// Raised from a Checked handler only when at least one subscriber is attached; the shared
        /// DataCenter field is written afterwards whether or not anyone listens.
        /// </summary>
        public event PositionChangedEventHandler PositionChanged;

        #region constructor
        /// <summary>
        /// The named buttons used by every other member are created by InitializeComponent, so
        /// nothing may touch them before this call.
        /// </summary>
        public PositioningWidgetControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base call runs first so the Initialized event still fires. Checking Center then
        /// gives the grid a defined starting cell, so GetChecked reports Direction_Center before
        /// the user has clicked anything.
        /// </summary>
        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            Center.IsChecked = true;
        }
        #endregion

        /// <summary>
        /// Maps an option back to the cell that produces it, the inverse of GetChecked:
        /// Direction_Bottom_Left checks TopRight and Direction_Left checks Right. An option not
        /// matched below leaves every button as it was. Setting IsChecked to true on a button that
        /// is already checked raises no new Checked event, so its handler and PositionChanged run
        /// only when the selection actually moves.
        /// </summary>
        public void SetChecked(ResizeOption option)
        {
            if (ResizeOption.Direction_Center == option)
                Center.IsChecked = true;
            else if (ResizeOption.Direction_Bottom == option)
                Top.IsChecked = true;
            else if (ResizeOption.Direction_Bottom_Left == option)
                TopRight.IsChecked = true;
            else if (ResizeOption.Direction_Bottom_Right == option)
                TopLeft.IsChecked = true;
            else if (ResizeOption.Direction_Left == option)
                Right.IsChecked = true;
            else if (ResizeOption.Direction_Right == option)
                Left.IsChecked = true;
            else if (ResizeOption.Direction_Top == option)
                Bottom.IsChecked = true;
            else if (ResizeOption.Direction_Top_Left == option)
                BottomRight.IsChecked = true;
            else if (ResizeOption.Direction_Top_Right == option)
                BottomLeft.IsChecked = true;
        }

        /// <summary>
        /// Reads the cells in a fixed order and returns the option of the first one found checked.
        /// Comparing with true treats a null IsChecked, the indeterminate state, as unchecked.
        /// </summary>
        public ResizeOption GetChecked()
        {
            // Fallback used when no cell is checked: GetChecked then reports Direction_Center
            // rather than failing.
            ResizeOption resizeOption = ResizeOption.Direction_Center;
            if (Center.IsChecked == true)
                resizeOption = ResizeOption.Direction_Center;
            else if (Top.IsChecked == true)
                resizeOption = ResizeOption.Direction_Bottom;
            else if (TopRight.IsChecked == true)
                resizeOption = ResizeOption.Direction_Bottom_Left;
            else if (TopLeft.IsChecked == true)
                resizeOption = ResizeOption.Direction_Bottom_Right;
            else if (Right.IsChecked == true)
                resizeOption = ResizeOption.Direction_Left;
            else if (Left.IsChecked == true)
                resizeOption = ResizeOption.Direction_Right;
            else if (Bottom.IsChecked == true)
                resizeOption = ResizeOption.Direction_Top;
            else if (BottomRight.IsChecked == true)
                resizeOption = ResizeOption.Direction_Top_Left;
            else if (BottomLeft.IsChecked == true)
                resizeOption = ResizeOption.Direction_Top_Right;
            return resizeOption;
        }

        /// <summary>
        /// Each handler below follows one pattern. The checked cell and the cells not touching it
        /// get the bare Images folder path, and each neighbour gets the image named for its
        /// direction as seen from the checked cell. Here Top lies to the right of TopLeft and gets
        /// Right.png, and Center lies diagonally below-right and gets Bottom_Right.png.
        /// </summary>
        private void TopLeft_Checked(object sender, RoutedEventArgs e)
        {
            TopLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Top.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Right.png");
            TopRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Left.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom.png");
            Center.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom_Right.png");
            Right.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            BottomLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Bottom.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            BottomRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            // The event fires before the shared field is assigned, so a PositionChanged subscriber
            // that reads AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption still sees the
            // previous option.
            if (PositionChanged != null)
                PositionChanged(this, new PositionChangedEventArgs(ResizeOption.Direction_Bottom_Right));

            // Keeps the shared resize option in step with the checked cell; because the mapping is
            // inverted, the TopLeft cell stores Direction_Bottom_Right.
            AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption = ResizeOption.Direction_Bottom_Right;
        }

        /// <summary>
        /// Top touches five cells. TopLeft gets Left.png and TopRight gets Right.png, while the
        /// middle row gets Bottom_Left, Bottom and Bottom_Right, so the bottom row keeps the folder
        /// path.
        /// </summary>
        private void Top_Checked(object sender, RoutedEventArgs e)
        {
            TopLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Left.png");
            Top.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            TopRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Right.png");
            Left.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom_Left.png");
            Center.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom.png");
            Right.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom_Right.png");
            BottomLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Bottom.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            BottomRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            if (PositionChanged != null)
                PositionChanged(this, new PositionChangedEventArgs(ResizeOption.Direction_Bottom));

            AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption = ResizeOption.Direction_Bottom;
        }

        /// <summary>
        /// Mirror of TopLeft_Checked across the vertical axis: Top gets Left.png, Center gets
        /// Bottom_Left.png and Right gets Bottom.png, and the option is Direction_Bottom_Left.
        /// </summary>
        private void TopRight_Checked(object sender, RoutedEventArgs e)
        {
            TopLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Top.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Left.png");
            TopRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Left.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Center.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom_Left.png");
            Right.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom.png");
            BottomLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Bottom.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            BottomRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            if (PositionChanged != null)
                PositionChanged(this, new PositionChangedEventArgs(ResizeOption.Direction_Bottom_Left));

            AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption = ResizeOption.Direction_Bottom_Left;
        }

        /// <summary>
        /// Left's neighbours show Top and Top_Right above, Right.png in Center, and Bottom and
        /// Bottom_Right below. The reported option is Direction_Right, the side opposite the
        /// checked cell.
        /// </summary>
        private void Left_Checked(object sender, RoutedEventArgs e)
        {
            TopLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top.png");
            Top.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top_Right.png");
            TopRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Left.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Center.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Right.png");
            Right.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            BottomLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom.png");
            Bottom.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom_Right.png");
            BottomRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            if (PositionChanged != null)
                PositionChanged(this, new PositionChangedEventArgs(ResizeOption.Direction_Right));

            AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption = ResizeOption.Direction_Right;
        }

        /// <summary>
        /// Center is the only cell with all eight neighbours, so every other cell gets the image
        /// for its own position and only Center gets the folder path. Direction_Center is the one
        /// option that is reported without inversion.
        /// </summary>
        private void Center_Checked(object sender, RoutedEventArgs e)
        {
            TopLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top_Left.png");
            Top.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top.png");
            TopRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top_Right.png");
            Left.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Left.png");
            Center.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Right.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Right.png");
            BottomLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom_Left.png");
            Bottom.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom.png");
            BottomRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom_Right.png");
            if (PositionChanged != null)
                PositionChanged(this, new PositionChangedEventArgs(ResizeOption.Direction_Center));

            AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption = ResizeOption.Direction_Center;
        }

        /// <summary>
        /// Mirror of Left_Checked: Top gets Top_Left.png, TopRight gets Top.png, Center gets
        /// Left.png, Bottom gets Bottom_Left.png and BottomRight gets Bottom.png, and the option is
        /// Direction_Left.
        /// </summary>
        private void Right_Checked(object sender, RoutedEventArgs e)
        {
            TopLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Top.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top_Left.png");
            TopRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top.png");
            Left.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Center.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Left.png");
            Right.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            BottomLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Bottom.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom_Left.png");
            BottomRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Bottom.png");
            if (PositionChanged != null)
                PositionChanged(this, new PositionChangedEventArgs(ResizeOption.Direction_Left));

            AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption = ResizeOption.Direction_Left;
        }

        /// <summary>
        /// BottomLeft touches only Left, Center and Bottom, which get the Top, Top_Right and Right
        /// images. Every other cell, including the whole top row, gets the folder path, and the
        /// option is Direction_Top_Right.
        /// </summary>
        private void BottomLeft_Checked(object sender, RoutedEventArgs e)
        {
            TopLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Top.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            TopRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Left.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top.png");
            Center.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top_Right.png");
            Right.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            BottomLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Bottom.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Right.png");
            BottomRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            if (PositionChanged != null)
                PositionChanged(this, new PositionChangedEventArgs(ResizeOption.Direction_Top_Right));

            AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption = ResizeOption.Direction_Top_Right;
        }

        /// <summary>
        /// Vertical mirror of Top_Checked: the five neighbours show Top_Left, Top, Top_Right, Left
        /// and Right images, the top row keeps the folder path, and the option becomes
        /// Direction_Top.
        /// </summary>
        private void Bottom_Checked(object sender, RoutedEventArgs e)
        {
            TopLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Top.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            TopRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Left.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top_Left.png");
            Center.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top.png");
            Right.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top_Right.png");
            BottomLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Left.png");
            Bottom.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            BottomRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Right.png");
            if (PositionChanged != null)
                PositionChanged(this, new PositionChangedEventArgs(ResizeOption.Direction_Top));

            AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption = ResizeOption.Direction_Top;
        }
        /// <summary>
        /// Mirror of TopLeft_Checked through the centre: Center gets Top_Left.png, Right gets
        /// Top.png and Bottom gets Left.png, and Direction_Top_Left is both raised and stored.
        /// </summary>
        private void BottomRight_Checked(object sender, RoutedEventArgs e)
        {
            TopLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Top.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            TopRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Left.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Center.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top_Left.png");
            Right.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Top.png");
            BottomLeft.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            Bottom.Content = new DateInfo(@"/AliasRibbonUI;component/Images/Left.png");
            BottomRight.Content = new DateInfo(@"/AliasRibbonUI;component/Images/");
            if (PositionChanged != null)
                PositionChanged(this, new PositionChangedEventArgs(ResizeOption.Direction_Top_Left));

            AliasRibbonUI.DataCenter.m_resizeData.m_reziseOption = ResizeOption.Direction_Top_Left;
        }
    }
}
