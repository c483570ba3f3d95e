/*
 * Defines enums and interfaces shared by the image code: edge-location flags, a winding direction,
 * an isopleth data source for plotting, double-buffer toggles and queries for image extents.
 */
using System;
using System.IO;
using Flaresim.Engineering;

namespace Flaresim.FlaresimImage
{
    /// <summary>
    /// The values are powers of two under [Flags], so locations combine, e.g. Left | Top gives
    /// 0x0005; None (0) means no edge is set.
    /// </summary>
    [Flags]
    public enum conLocation
    {
        None = 0,
        Left = 0x0001,
        Right = 0x0002,
        Top = 0x0004,
        Bottom = 0x0008
    }

    public enum direction
    {
        Clockwise = 0,
        AntiClockwise = 1,
        /// <summary>
        /// Unspecified is 15 rather than the next value, 2, so code must not assume the enum's
        /// values are contiguous.
        /// </summary>
        Unspecified = 15
    }

    /// <summary>
    /// Most members take an IsoIndex that selects one isopleth; the rest describe the shared axes,
    /// overlay and layout settings.
    /// </summary>
    public interface IIsopleth
    {
        string IsoTitle(int IsoIndex); 
        fswIsoPlotOptions GetIsoOptions(int IsoIndex);
        dnumResultArray GetIsoValues(int IsoIndex);
        contour GetIsoContour(int IsoIndex);
        fswGridAxis GetPlotAxis1(int IsoIndex);
        fswGridAxis GetPlotAxis2(int IsoIndex);
        void UpdateAllOptions(fswIsoPlotOptions NewOpts, int IsoIndex); 
        viewIsoCustomise2 IsoCustomise { get; set; }
        viewIsoZoom2 IsoZoom { get; set; }
        boolvalue ShowOverlay { get; }
        string GridOffsetString { get; }
        dimnumber Offset { get; }
        fswGridAxis Axis1 { get; }
        fswGridAxis Axis2 { get; }
        /// <summary>
        /// Extents come back through the four ref parameters, and the caller provides the
        /// MemoryStream that is passed in.
        /// </summary>
        bool GetOverlayPicture(ref double Xmin, ref double Xmax, ref double Ymin, ref double Ymax, MemoryStream buff);
        globals.fswGridOrientation GridOrientation { get; }
        double DownwindDistance(fseVector P);
        fseVector FindInterceptPoint(fseVector p1, fseVector p2);
        bool ExportIsoFile(int IsoIndex, bool UseGridAxis, string FileName);
        bool GetPlotFlame(int IsoIndex); 
        boolvalue GRUseLayoutFile { get; }
        stringvalue GRContourOption { get; }
        int GetIsoCode(int IsoIndex);
        boolvalue GRLabelIsopleths { get; }
    }

    public interface IDoubleBuffer
    {
        void EnableMyDoubleBuffer();
        void DisableMyDoubleBuffer();
    }

    public interface IGraphics
    {
        string Axis1Label { get; }
        string Axis2Label { get; }
        /// <summary>
        /// Uses the same ref-parameter pattern as GetOverlayPicture to hand back the image
        /// rectangle.
        /// </summary>
        bool GetImageProperties(ref double ImageXMin, ref double ImageYMin, ref double ImageWidth, ref double ImageHeight);
    }
}
