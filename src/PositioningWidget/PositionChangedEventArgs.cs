/*
 * Routed event arguments that carry the ResizeOption that changed; the constructor sets it and
 * ResizeOptionChanged can replace it.
 */
using System.Windows;

namespace PositioningWidget
{
    public class PositionChangedEventArgs : RoutedEventArgs
    {
        private ResizeOption m_resizeOption;

        /// <summary>
        /// The parameterless base leaves RoutedEvent and Source unset until whoever raises the
        /// event assigns them.
        /// </summary>
        public PositionChangedEventArgs(ResizeOption resizeOption)
            : base()
        {
            m_resizeOption = resizeOption;
        }

        public ResizeOption ResizeOptionChanged
        {
            get { return m_resizeOption; }
            set { m_resizeOption = value; }
        }
    }
}
