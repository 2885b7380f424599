/*
 * Slider control whose values live in a DataInfo set as the content of verticalSliderButton.
 * Property setters store a field and push a fresh DataInfo to the button. Getters first pull all
 * fields back from that content, so they see values changed in the button. Text edits from
 * verticalSliderTextBox reach subclasses through OnTextChanged and listeners through TextChanged,
 * except while a push is in progress.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VerticalSliderCtrls;

namespace VerticalSliderCtrl
{
    /// <summary>
    /// Interaction logic for VerticalSliderCtrl.xaml
    /// </summary>
    public partial class VerticalSliderCtrl : UserControl
    {
        public event AliasTextChangedEventHandler TextChanged;
        private double m_dMax = 100;
        /// <summary>
        /// Held true during setDataInfo so text-change events caused by programmatic updates are
        /// dropped.
        /// </summary>
        private bool m_UIUpdateLock = false;
        private double m_dMin;
        private double m_dValue;
        private double m_dTextBoxValue;
        private double m_dTextBoxHightlightValue;
        int m_iPrecision;

        public VerticalSliderCtrl()
        {
            InitializeComponent();
            verticalSliderTextBox.AliasTextChanged += new AliasTextChangedEventHandler(TextChangedHandler);
        }
        protected virtual void OnTextChanged(AliasTextChangedEventArgs e)
        {

        }

        /// <summary>
        /// The virtual hook runs before the public event.
        /// </summary>
        private void TextChangedHandler(object sender, AliasTextChangedEventArgs e)
        {
            if (!m_UIUpdateLock)
            {
                OnTextChanged(e);
                if (TextChanged != null)
                {
                    TextChanged(this, e);
                }
            }
        }


        #region  override event
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

        }
        #endregion

        private void setDataInfo()
        {
            m_UIUpdateLock = true;
            // A new DataInfo is built from all fields each time, so every setter also pushes the
            // current max, min, value, precision and highlight.
            verticalSliderButton.Content = new DataInfo(m_dMax, m_dMin, m_dValue, m_iPrecision, m_dTextBoxHightlightValue);
            verticalSliderButton.UpdataUIFromData();

            m_UIUpdateLock = false;
        }
        private void getDataInfo()
        {

            DataInfo dataInfo = null;
            // If the content is not a DataInfo, the cast throws and is ignored, leaving the fields
            // unchanged.
            try
            {
                dataInfo = (DataInfo)verticalSliderButton.Content;
            }
            catch (Exception)
            { }

            if (dataInfo != null)
            {
                 m_dTextBoxValue = dataInfo.TextBoxValue;
                 m_dMax = dataInfo.MaxValue;
                 m_dMin = dataInfo.MinValue;
                 m_dValue = dataInfo.CurrentValue;
                 m_iPrecision = dataInfo.Precision;
                 m_dTextBoxHightlightValue = dataInfo.TextBoxHightlightValue;
            }
        }
        public double MaxValue
        {

            get
            {
                getDataInfo();
                return m_dMax;
            }
            set
            {
                m_dMax = value;
                setDataInfo();

            }
        }
        public double MinValue
        {
            get
            {
                getDataInfo();
                return m_dMin;
            }

            set
            {
                m_dMin = value;
                setDataInfo();

            }
        }
        public double CurrentValue
        {
            get
            {
                getDataInfo();
                return m_dValue;
            }

            set
            {
                m_dValue = value;
                setDataInfo();
            }
        }
        /// <summary>
        /// No setter; the value comes only from the button's DataInfo.
        /// </summary>
        public double TextBoxValue
        {
            get
            {
                getDataInfo();
                return m_dTextBoxValue;
            }
        }
        public double TextBoxHightlightValue
        {
            // Stores the field without pushing it. It reaches the display only with the next
            // setter call, and a getter called first overwrites it from the current DataInfo.
            set
            {
                m_dTextBoxHightlightValue = value;
            }
        }
       
        public int Precision
        {
            get 
            {
                getDataInfo();
                return m_iPrecision;
            }
            set
            {
                m_iPrecision = value;
                setDataInfo();
            }
        }
    }
}
