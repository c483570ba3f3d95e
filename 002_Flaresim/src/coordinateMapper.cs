/*
 * Maps coordinates linearly between a source rectangle and a sink rectangle, each axis on its own,
 * e.g. from data units to pixels and back. Setting either set of extents recomputes the scale and
 * offset; the constructor sets extents but computes no factors, so one of the Set methods must run
 * before any mapping.
 */
namespace Flaresim
{
   public class coordinateMapper
   {
      #region Variables
      private double _constX;
      private double _multX;
      private double _constY;
      private double _multY;
      private double _sourceXmin;
      private double _sourceXmax;
      private double _sourceYmin;
      private double _sourceYmax;
      private double _sinkXmin;
      private double _sinkXmax;
      private double _sinkYmin;
      private double _sinkYmax;
      #endregion

      #region Constructors
      public coordinateMapper()
      {
         _sourceXmin = 1.0;
         _sourceXmax = 2.0;
         _sourceYmin = 1.0;
         _sourceYmax = 2.0;
         _sinkXmin = 1.0;
         _sinkXmax = 2.0;
         _sinkYmin = 1.0;
         _sinkYmax = 2.0;
      }
      #endregion

      #region Methods
      public void SetSourceExtents(double Xmin, double Ymin, double Xmax, double Ymax)
      {
         _sourceXmin = Xmin;
         _sourceYmin = Ymin;
         _sourceXmax = Xmax;
         _sourceYmax = Ymax;
         UpdateFactors();
      }

      public void SetSinkExtents(double Xmin, double Ymin, double Xmax, double Ymax)
      {
         _sinkXmin = Xmin;
         _sinkYmin = Ymin;
         _sinkXmax = Xmax;
         _sinkYmax = Ymax;
         UpdateFactors();
      }

      public void GetSourceExtents(ref double Xmin, ref double Ymin, ref double Xmax, ref double Ymax)
      {
         Xmin = _sourceXmin;
         Ymin = _sourceYmin;
         Xmax = _sourceXmax;
         Ymax = _sourceYmax;
      }

      public void GetSinkExtents(ref double Xmin, ref double Ymin, ref double Xmax, ref double Ymax)
      {
         Xmin = _sinkXmin;
         Ymin = _sinkYmin;
         Xmax = _sinkXmax;
         Ymax = _sinkYmax;
      }

      /// <summary>
      /// Each Sink method applies sink = mult × source + const; the int versions truncate toward
      /// zero.
      /// </summary>
      public double SinkX(double XVal) { return _multX * XVal + _constX; }
      public double SinkY(double YVal) { return _multY * YVal + _constY; }
      public int SinkIX(double XVal) { return (int)(_multX * XVal + _constX); }
      public int SinkIY(double YVal) { return (int)(_multY * YVal + _constY); }
      public float SinkFX(double XVal) { return (float)(_multX * XVal + _constX); }
      public float SinkFY(double YVal) { return (float)(_multY * YVal + _constY); }
      /// <summary>
      /// Inverse of SinkX; dividing by _multX undoes the scale.
      /// </summary>
      public double SourceX(double XVal) { return (XVal - _constX) / _multX; }
      public double SourceY(double YVal) { return (YVal - _constY) / _multY; }


      #endregion

      #region Private Methods
      private void UpdateFactors()
      {
         // Scale is sink span over source span; reversed sink extents give a negative scale, which
         // flips the axis.
         _multX = (_sinkXmax - _sinkXmin) / (_sourceXmax - _sourceXmin);
         // Offset is chosen so the source max lands on the sink max, and so the min lands on the
         // min. E.g. source 0..10 to sink 100..300 gives mult 20 and const 100, so SinkX(5) = 200.
         // An equal source min and max gives an infinite or NaN scale.
         _constX = _sinkXmax - _multX * _sourceXmax;
         _multY = (_sinkYmax - _sinkYmin) / (_sourceYmax - _sourceYmin);
         _constY = _sinkYmax - _multY * _sourceYmax;
      }
      #endregion

   }
}
