/*
 * Holds one image path, which stays empty unless the constructor or the ImagePath property sets
 * it.
 */
using System;

namespace PositioningWidget
{
    class DateInfo
    {
        private String m_imagePath = "";

        public DateInfo()
        {
        }

        public DateInfo(String imagePath)
        {
            // Stores the argument as given, so a null passes through unchanged.
            m_imagePath = imagePath;
        }

        public String ImagePath
        {
            get { return m_imagePath; }
            set { m_imagePath = value; }
        }
    }
}
