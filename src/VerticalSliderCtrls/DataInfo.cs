/*
 * Holds the value state of one vertical slider: a range, the current value kept within that range,
 * the raw value typed in the text box, a display precision and a highlight threshold. On each drag
 * or text edit, the slider button and text box copy the instance with the copy constructor, change
 * the copy and assign it back as the button's Content.
 */
using System.Windows.Controls;

namespace VerticalSliderCtrls
{
    /// <summary>
    /// VerticalSliderButton's ContentInfo
    /// </summary>
    class DataInfo
    {
        public DataInfo() 
        { 
        }

        /// <summary>
        /// TextBoxValue starts out equal to the current value, and the highlight threshold stays 0,
        /// which turns highlighting off.
        /// </summary>
        public DataInfo(double dMaxValue, double dMinValue, double dCurrentValue, int iPrecision)
        {
            m_dMax = dMaxValue;
            m_dMin = dMinValue;
            m_dValue = dCurrentValue;
            m_dTextBoxValue = dCurrentValue;
            m_iPrecision = iPrecision;
        }

        /// <summary>
        /// A non-zero highlight value makes the text box turn red whenever the typed value exceeds
        /// it.
        /// </summary>
        public DataInfo(double dMaxValue, double dMinValue, double dCurrentValue, int iPrecision, double dHightlightValue)
        {
            m_dMax = dMaxValue;
            m_dMin = dMinValue;
            m_dValue = dCurrentValue;
            m_dTextBoxValue = dCurrentValue;
            m_iPrecision = iPrecision;
            m_dTextBoxHightlightValue = dHightlightValue;
        }

        /// <summary>
        /// Copy constructor, used so that every change produces a new Content object for the
        /// button.
        /// </summary>
        public DataInfo(DataInfo data)
        {
            m_dMax = data.MaxValue;
            m_dMin = data.MinValue;
            m_dValue = data.CurrentValue;
            m_dTextBoxValue = data.m_dTextBoxValue;
            m_iPrecision = data.m_iPrecision;
            m_dTextBoxHightlightValue = data.TextBoxHightlightValue;
        }

        public double MaxValue
        {
            get { return m_dMax; }
            set { m_dMax = value; }
        }

        public double MinValue
        {
            get { return m_dMin; }
            set { m_dMin = value; }
        }

        public double CurrentValue
        {
            get { return m_dValue; }
            set { m_dValue = value; }
        }

        public double TextBoxValue
        {
            get { return m_dTextBoxValue; }
            set { m_dTextBoxValue = value; }
        }

        public double TextBoxHightlightValue
        {
            get { return m_dTextBoxHightlightValue; }
            set { m_dTextBoxHightlightValue = value; }
        }

        public int Precision
        {
            get { return m_iPrecision; }
            set { m_iPrecision = value; }
        }

        /// <summary>
        /// With these defaults the range is 0 to 100.
        /// </summary>
        private double m_dMax = 100;
        private double m_dMin;
        private double m_dValue;
        private double m_dTextBoxValue;
        private double m_dTextBoxHightlightValue;
        /// <summary>
        /// Appended to "F0" to build the format string; for example, precision 2 gives "F02", which
        /// shows two decimals.
        /// </summary>
        private int m_iPrecision;
    }
}
