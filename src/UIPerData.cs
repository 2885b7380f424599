/*
 * Serializable record of canvas panel settings: the aspect-ratio lock, the unit, and the vector,
 * paint and background layer options, each starting from the default given here.
 */
using System;
using System.Windows.Controls;

[Serializable()]
public class UIPerData
{
    public bool m_isLockAspectRatio = true;
    public ResizeUnit m_unit = ResizeUnit.UnitInchs;
    public bool m_isVectorUnderlayOn = false;
    public bool m_isVectorUnderlayMerge = false;
    public bool m_isVectorUnderlayHLOn = false;
    public bool m_isPaintUnderlayOn = false;
    public bool m_isPaintUnderlayMerge = true;
    public bool m_isBackgroundlayerTransparence = true;
}
