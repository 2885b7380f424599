using System;
using System.Linq;
using System.Globalization;
using System.Windows.Data;


namespace XAMLConverters
{
    [ValueConversion(typeof(object), typeof(string))]
    public class NumberConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// UI from Data 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Format(value, parameter);
        }

        /// <summary>
        /// UI to Data 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter,CultureInfo culture)
        {
            return Format(value, parameter);
        }

        #endregion

        /// <summary>
        /// Reformats a numeric value with parameter as a numeric format string. The parameter must
        /// not be null.
        /// </summary>
        private object Format(object value, object param)
        {
            if (value == null)
            {
                return value;
            }

            string str = value.ToString();
            double dVar = 0;
            try
            {
                // Text that does not parse is kept as it is.
                if (double.TryParse(str, out dVar))
                {
                    // TryParse and ToString here use the current culture; the culture argument
                    // passed in is ignored.
                    return dVar.ToString(param.ToString());
                }
            }
            catch
            { 
            }

            return value;
        }
    }
}
