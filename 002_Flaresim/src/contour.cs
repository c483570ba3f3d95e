using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Flaresim
{
   /// <summary>
   /// Wraps the native contour routine: copies grid axes and results into flat arrays, generates
   /// contour lines and keeps them as sections.
   /// </summary>
   public class contour
   {
      #region Types
      /// <summary>
      /// One traced contour line; Axis1 holds the native y coordinates and Axis2 the x coordinates.
      /// </summary>
      public class conSection
      {
         public int Npts { get; set; }
         public int ContourNum { get; set; }
         public double ContourValue { get; set; }
         public double[] Axis1Values { get; set; }
         public double[] Axis2Values { get; set; }

         public conSection()
         {
         }

      }
      #endregion
    
      #region Variables
      // has the contour been established
      private bool _conOK;

      // have the results been retrieved
      private bool _resOK;

      // plot options
      private fswIsoPlotOptions _opts;

      // primary axis for data
      private fswGridAxis _axis1;

      // secondary axis 
      private fswGridAxis _axis2;

      // values of contours
      private double[] _conValues;

      // values of primary axis
      private double[] _axis1Values;

      // values of secondary axis
      private double[] _axis2Values;

      // values of result array
      private double[] _resultValues;

      // max and min result values
      private double _maxresult;
      private double _minresult;

      // track data results 
      private dnumResultArray _results;

      // no. of x and y axis values
      private int _numX;
      private int _numY;

      // no. of contours
      private int _numC;
      private int _iType;

      // max number of contour points
      private int _maxpts;

      // last retrieved contourline
      private int _lastSection;

      // contour lines
      private List<conSection> _conList;

      #endregion


      #region External Subroutine Access
      [DllImport("contour.dll")]
      private static extern int gencontour(int numX, int numY,
                                           [In, Out] double[] xvals,
                                           [In, Out] double[] yvals,
                                           [In, Out] double[] zvals,
                                           int numc,
                                           [In, Out] double[] cvals,
                                           int itype);

       /// <summary>
       /// Returns the point count of the next contour line, filling its level and coordinates; zero
       /// or less means none left.
       /// </summary>
       [DllImport("contour.dll")]
       private static extern int getcontour(ref double zval,
                                            [In, Out] double[] xvals,
                                            [In, Out] double[] yvals);
      #endregion
    
      #region Construction and Access
      public contour(fswGridAxis Axis1, fswGridAxis Axis2, dnumResultArray Results, fswIsoPlotOptions Opts)
      {
         _conOK = false;
         _resOK = false;
         _axis1 = Axis1;
         _axis2 = Axis2;
         _results = Results;
         _opts = Opts;
         _conList = new List<conSection>();
      }

      public bool IsOk
      { 
         get { return _conOK; }
      }

      public bool ResultsOk
      {
         get { return _resOK; }
      }

      public int MaxPoints
      {
         get { return _maxpts; }
      }
         
      public int NumXPoints
      { 
         get { return _numX; }
      }

      public double MinXPoint
      { 
         get { return _axis2.MinValue.InterfaceValue; }
      }

      public double MaxXPoint
      { 
         get { return _axis2.MaxValue.InterfaceValue; }
      }

      public int NumYPoints
      {
         get { return _numY; }
      }

      public double MinYPoint
      { 
         get { return _axis1.MinValue.InterfaceValue; }
      }

      public double MaxYPoint
      { 
         get { return _axis1.MaxValue.InterfaceValue; }
      }

      /// <summary>
      /// Results are stored row by row with rows along axis1, so with 4 x-points and 3 y-points the
      /// top-left cell is index (3-1)*4 = 8.
      /// </summary>
      public double TopLeftValue
      {
         get { return _resultValues[(_numY-1)*_numX]; }
      }

      public double TopRightValue
      {
         get { return _resultValues[_numX*_numY-1]; }
      }

      public double BottomLeftValue
      {
         get { return _resultValues[0]; }
      }

      public double BottomRightValue
      {
         get { return _resultValues[_numX-1];}
      }

      public double[] ConValues
      {
         get { return _conValues; }
      }

      // Number of contour levels set in the plot options
      public int NumRequired
      {
         get { return _numC; }
      }

      public string ContourType
      {
         get 
         {
            switch (_iType)
            {
               case 0:
                  return "Linear";
               case 1:
                  return "Cubic";
               case 2:
                  return "B-Spline";
               default:
                  return "B-Spline";
            }
         }
         // Unrecognised names fall back to B-Spline; only an actual change clears the existing
         // contours.
         set 
         {
            int itype = 2;
            switch (value)
            {
               case "Linear":
                  itype = 0;
                  break;
               case "Cubic":
                  itype = 1;
                  break;
               case "B-Spline":
                  itype = 2;
                  break;
            }
            if (_iType != itype)
            {
               _iType = itype;
               ClearContours();
            }
         }
      }


      #endregion

      #region Methods

      // Clears all actual results and contours, to be recalculated if the 
      // resultant array is set, and contours are required.

      public void ClearResults()
      {
         ClearContours();
         _resOK = false;
         _axis1Values = null;
         _numY = 0;
         _axis2Values = null;
         _numX = 0;
         _resultValues = null;
      }

      // reset results, use before updateresults if array is different size
      public void SetResults(dnumResultArray newResults)
      {
         _results = newResults;
      }


      // clear down the results ready for creation.
      public void ClearContours()
      {
         _conList.Clear();
         _conValues = null;
         _numC = 0;
         _conOK = false;
      }

      // Gets all the data from the fsGridaxes and fsIsoPlot.
      // This function is used if any of the values specified on those two 
      // objects change.
      // returns -1 if results or options are missing, -2 if the result array
      // is empty, -3 if retrieving the results fails, otherwise the result
      // of UpdateContours.
      public int UpdateAll()
      {
         if (_results == null || _opts == null) return -1;
         if (_results.IsEmpty) return -2;
         ClearResults();
         if (! RetrieveResults()) return -3;
         return UpdateContours();
      }

      /// <summary>
      /// Bilinear interpolation of the result grid at (X, Y), with linear interpolation along an
      /// edge and corner values outside the grid. Needs RetrieveResults to have run.
      /// </summary>
      public double GetValueAt(double X, double Y)
      {
         int IX1 = -1;
         int IY1 = -1;

         // X & Y three-decimal accuracy
         double dX = generics.SetDecimals(X, 3);
         double dY = generics.SetDecimals(Y, 3);

         // Get position 1 to the right of the point
         for (int i = 0; i < _numX; i++)
         {
            if (_axis2Values[i] >= dX)
            {
               IX1 = i;
               break;
            }
         }
         // No axis value at or beyond the point means it is past the upper end; using the count
         // marks the far edge.
         if (IX1 < 0) IX1 = _numX;
         for (int i = 0; i < _numY; i++)
         {
            if (_axis1Values[i] >= dY)
            {
               IY1 = i;
               break;
            }
         }
         if (IY1 < 0) IY1 = _numY;
         if (IX1 < 0 || IY1 < 0) return Constants.Defines.UNKNOWN;

         // edge of plot interpolation
         if (IX1 == 0 && IY1 == 0) return _results[0, 0];


         if (IX1 == _numX && IY1 == _numY)
            return _results[_numY - 1, _numX - 1];
         double r00;
         double r01;
         double dys;
         double v;

         double v1;
         double dxs;
         double dv;

         double r;
         double v2;
         double dv2;

         double v3;
         if (IX1 == 0)
         {
            if (IY1 == _numY) return _results[_numY - 1, 0];
            r00 = _results[IY1 - 1, 0];
            r01 = _results[IY1, 0];
            // Spacing is taken from the axis extents, e.g. 0 to 100 over 11 points gives 10 per
            // step, the same spacing RetrieveResults used.
            dys = (_axis1.MaxValue.InterfaceValue - _axis1.MinValue.InterfaceValue) / (_numY - 1);
            v = _axis1.MinValue.InterfaceValue + dys * IY1;
            return r01 - (r01 - r00) * (v - dY) / dys;
         }

         if (IY1 == 0)
         {
            if (IX1 == _numX) return _results[0, _numX - 1];
            r00 = _results[0, IX1 - 1];
            r01 = _results[0, IX1];
            v1 = (_axis2.MaxValue.InterfaceValue - _axis2.MinValue.InterfaceValue) / (_numX - 1);
            dxs = _axis2.MinValue.InterfaceValue + v1 * IX1;
            return r01 - (r01 - r00) * (dxs - dX) / v1;
         }

         if (IX1 == _numX)
         {
            r00 = _results[IY1 - 1, _numX - 1];
            r01 = _results[IY1, _numX - 1];
            dv = (_axis1.MaxValue.InterfaceValue - _axis1.MinValue.InterfaceValue) / (_numY - 1);
            r = _axis1.MinValue.InterfaceValue + dv * IY1;
            return r01 - (r01 - r00) * (r - dY) / dv;
         }

         if (IY1 == _numY)
         {
            r00 = _results[_numY - 1, IX1 - 1];
            r01 = _results[_numY - 1, IX1];
            v2 = (_axis2.MaxValue.InterfaceValue - _axis2.MinValue.InterfaceValue) / (_numX - 1);
            dv2 = _axis2.MinValue.InterfaceValue + v2 * IX1;
            return r01 - (r01 - r00) * (dv2 - dX) / v2;
         }

         // Beginning of the internal calc.
         double ddx = (_axis2.MaxValue.InterfaceValue - _axis2.MinValue.InterfaceValue) / (_numX - 1);
         double ddy = (_axis1.MaxValue.InterfaceValue - _axis1.MinValue.InterfaceValue) / (_numY - 1);

         r00 = _results[IY1 - 1, IX1 - 1];
         double r10 = _results[IY1 - 1, IX1];
         double ddx1 = _axis2.MinValue.InterfaceValue + ddx * IX1;
         double val1 = r10 - (r10 - r00) * (ddx1 - dX) / ddx;
         r00 = _results[IY1, IX1 - 1];
         r01 = _results[IY1, IX1];
         double val2 = r01 - (r01 - r00) * (ddx1 - dX) / ddx;
         double ddy1 = _axis1.MinValue.InterfaceValue + ddy * IY1;
         v3 = val2 - (val2 - val1) * (ddy1 - dY) / ddy;
         return v3;
      }

      // calculate contours from present result array.
      // This will more often be called when only the contours are changed
      // when only the number or position of the contourline changes.
      // Setting results will call this subroutine too.  
      // returns
      // -10 if  retrieving the isoplot arry fails, -11 if genContour fails,
      // -12 if the maximum result is below the first contour, -13 if there
      // is no contour within the results.
      public int UpdateContours()
      {
         // Returns 0 on success; any early return leaves IsOk false with no sections.
         ClearContours();
         if (! RetrieveContours()) return -10;
         if (_maxresult < _conValues[0]) return -12;

         bool cflag = true;
         // Contour slots are fixed at ten, matching RetrieveContours; at least one level must lie
         // strictly inside the result range.
         for (int i = 0; i < 10; i++)
         {
            if (_conValues[i] > _minresult && _conValues[i] < _maxresult)
            {
               cflag = false;
               break;
            }
         }
         if (cflag) return -13;
         // The native call takes x first, so axis2 (x) goes before axis1 (y); the return is the
         // longest line's point count and sizes the buffers below.
         _maxpts = gencontour(_numX, _numY, _axis2Values, _axis1Values, _resultValues,
                              _numC, _conValues, _iType);
         if (_maxpts <= 0) return -11;
         double conNum = 0;
         int npts;
         double[] conx = new double[_maxpts];
         double[] cony = new double[_maxpts];
         // Pulls lines until the native side reports none left; each is copied out because the
         // buffers are reused.
         do
         {
            npts = getcontour(ref conNum, conx, cony);
            if (npts > 0)
            {
               conSection cs = new conSection();
               cs.ContourValue = conNum;
               // Maps the returned level back to its slot by tolerance comparison, since exact
               // equality on doubles may fail.
               for (int i = 0; i < 10; i++)
               {
                  if (generics.IsDifferent(conNum, _conValues[i]) == false)
                  {
                     cs.ContourNum = i;
                     break;
                  }
               }
               cs.Axis1Values = new double[npts];
               cs.Axis2Values = new double[npts];
               for (int i = 0; i < npts; i++)
               {
                  cs.Axis1Values[i] = cony[i];
                  cs.Axis2Values[i] = conx[i];
               }
               cs.Npts = npts;
               _conList.Add(cs);
            }
         } while (npts > 0);
         _conOK = true;
         return 0;
      }

      public int ContourSectionsCount
      {
         get { return _conList.Count(); }
      }

      /// <summary>
      /// Retrieve the contour section at the specified index
      /// <para>
      /// returns null if section doesn't exist
      /// </para>
      /// </summary>
      public conSection GetContourSection(int SectionNum)
      {
         if (SectionNum < 0 || SectionNum >= _conList.Count())
         {
            return null;
         }
         return _conList[SectionNum];
      }

      /// <summary>
      /// Get first contour section 
      /// </summary>
      public conSection FirstSection
      {
         // Throws if there are no sections; check ContourSectionsCount first. Resets the cursor
         // used by NextSection.
         get 
         { 
            _lastSection = 0;
            return _conList[0];
         }
      }

      /// <summary>
      /// Get next contour section (null if the last)
      /// </summary>
      public conSection NextSection
      {
         get
         {
            _lastSection++;
            if (_lastSection >= _conList.Count())
               return null;
            return _conList[_lastSection];
         }
      }

      /// <summary>
      /// Get a specific section by index
      /// </summary>
      public conSection GetSection(int Idx)
      {
         if (Idx < 0 || Idx >= _conList.Count())
            return null;
         return _conList[Idx];
      }

      // Begin drawing functions.

      // Takes in a conLocation type and a point as arguments and checks the result array
      // around that point to see if it is increasing in the clockwise or anticlockwise
      // direction.
      public FlaresimImage.direction GetDirection(FlaresimImage.conLocation Loc, System.Drawing.PointF Point, double Value)
      {
         int ix = -1;
         int iy = -1;

         if (Loc == FlaresimImage.conLocation.Right)
            ix = _numX - 1;

         else if (Loc == FlaresimImage.conLocation.Left)
            ix = 0;

         else if (Loc == FlaresimImage.conLocation.Top)
            iy = _numY - 1;

         else if (Loc == FlaresimImage.conLocation.Bottom)
            iy = 0;


         if (ix >= 0)
         {
            for (int i = 0; i < _numY; i++)
            {
               if (_axis1Values[i] > Point.Y)
               {
                  iy = i;
                  break;
               }
            }
         }
         else if (iy >= 0)
         {
            for (int i = 0; i < _numX; i++)
            {
               if (_axis2Values[i] > Point.X)
               {
                  ix = i;
                  break;
               }
            }
         }

         if (ix < 0 || iy < 0) return FlaresimImage.direction.Unspecified;

         double r = _results[iy, ix];
         // Opposite edges give opposite senses: results above the level count as clockwise on the
         // top and left edges and anticlockwise on the bottom and right.
         if (Loc == FlaresimImage.conLocation.Top)
         {
            if (r > Value)
               return FlaresimImage.direction.Clockwise;
            return FlaresimImage.direction.AntiClockwise;
         }
         if (Loc == FlaresimImage.conLocation.Bottom)
         {
            if (r > Value)
               return FlaresimImage.direction.AntiClockwise;
            return FlaresimImage.direction.Clockwise;
         }
         if (Loc == FlaresimImage.conLocation.Left)
         {
            if (r > Value)
               return FlaresimImage.direction.Clockwise;
            return FlaresimImage.direction.AntiClockwise;
         }
         if (Loc == FlaresimImage.conLocation.Right)
         {
            if (r > Value)
               return FlaresimImage.direction.AntiClockwise;
            return FlaresimImage.direction.Clockwise;
         }
         return FlaresimImage.direction.Unspecified;
      }
      #endregion


      #region Local Subroutines

      // Gets the data from the gridaxes and the dnumresultarray and puts it
      // into things that genContour can understand.  This function is used
      // to initialise, or if any of the values specified on the gridaxes change.
      // returns false if fails, true if all fine.
      public bool RetrieveResults()
      {
         try
         {
            // Axis2 is the x axis. The point count must be at least 2, or the step divides by
            // zero.
            _numX = Convert.ToInt32(_axis2.NumPoints.Value);
            _axis2Values = new double[_numX];
            double x1 = _axis2.MinValue.InterfaceValue;
            double dx = (_axis2.MaxValue.InterfaceValue - x1) / (_numX - 1);
            for (int i = 0; i < _numX; i++)
               _axis2Values[i] = x1 + i * dx;
            _numY = Convert.ToInt32(_axis1.NumPoints.Value);
            _axis1Values = new double[_numY];
            x1 = _axis1.MinValue.InterfaceValue;
            dx = (_axis1.MaxValue.InterfaceValue - x1) / (_numY - 1);
            for (int i = 0; i < _numY; i++)
               _axis1Values[i] = x1 + i * dx;

            // Switch the results to interface units before copying so they match the axis and
            // contour values.
            _results.SetInterfaceUnit();
            _resultValues = new double[_numY * _numX];
            _maxresult = -1e+100;
            _minresult = 1e+100;
            for (int i = 0; i < _numY; i++)
            {
               for (int j = 0; j < _numX; j++)
               {
                  if (_results[i, j] > _maxresult) _maxresult = _results[i, j];
                  if (_results[i, j] < _minresult) _minresult = _results[i, j];
                  // Flattened row-major as y*numX + x, the layout the native routine and the
                  // corner properties expect.
                  _resultValues[i * _numX + j] = _results[i, j];
               }
            }
            _resOK = true;
            return true;
         } 
         catch (Exception)
         {
            return false;
         }

      }

      // Retrieve the contour values and interpolation type from the plot
      // options.  Returns false only if an error occurs.  The _conValues
      // are used to match contours to isopoints.
      public bool RetrieveContours()
      {
         try
         {
            _numC = 0;
            _conValues = new double[10];
            for (int i = 0; i < 10; i++)
            {
               _conValues[i] = _opts.Contour[i].Value.InterfaceValue;
               // Unknown levels are skipped in the count but kept in their slot, so slot indices
               // stay aligned with the plot options.
               if (generics.IsUnknown(_conValues[i]) == false)
                  _numC++;
            }
            _iType = _opts.ContourInterpolation;
            return true;
         } 
         catch (Exception)
         {
            return false;
         }
      }

      #endregion
   }
}
