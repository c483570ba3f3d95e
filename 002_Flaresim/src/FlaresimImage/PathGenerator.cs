using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Resources;

namespace Flaresim.FlaresimImage
{
    /// <summary>This class reads the summary values of the contour from the contour class and determines how these paths are to be drawn</summary>
    public class PathGenerator
    {
        /// <summary>The contour class that is interrogated to get the path values</summary>
        private contour _con;
        /// <summary>The usable coordinates - the minimum values of X in the grid</summary>
        private float _left;
        /// <summary>The usable coordinates - the maximum values of X in the grid</summary>
        private float _right;
        /// <summary>The usable coordinates - the maximum values of Y in the grid</summary>
        private float _top;
        /// <summary>The usable coordinates - the minimum values of Y in the grid</summary>
        private float _bottom;
        /// <summary>The list of contour summaries that have the same value of contour (0 to 9)</summary>
        private List<conSummary>[] _summList;
        /// <summary>The list of paths produced from the summaries that have the same value of contour (0 to 9)</summary>
        private List<pathSummary>[] _pathList;
        /// <summary>The minimum value of contour stored in the list</summary>
        private int _minContour;
        /// <summary>The maximum value of contour stored in the list</summary>
        private int _maxContour;
        /// <summary>The value of the contour at the grid point top left</summary>
        private double _valTopLeft;
        /// <summary>The value of the contour at the grid point top right</summary>
        private double _valTopRight;
        /// <summary>The value of the contour at the grid point bottom left</summary>
        private double _valBottomLeft;
        /// <summary>The value of the contour at the grid point bottom right</summary>
        private double _valBottomRight;
        /// <summary>The list of paths that start on the top grid line</summary>
        private List<pathSummary> _pTop;
        /// <summary>The list of paths that start on the bottom grid line</summary>
        private List<pathSummary> _pBottom;
        /// <summary>The list of paths that start on the left grid line</summary>
        private List<pathSummary> _pLeft;
        /// <summary>The list of paths that start on the right grid line</summary>
        private List<pathSummary> _pRight;

        ///<summary>Returns a new instance with TheContour as the contour to use</summary>
        ///<param name="TheContour">The instance of contour from with data will be extracted</param>
        public PathGenerator(contour TheContour)
        {
            _con = TheContour;
            // The lists are indexed by contour number, so only contour numbers 0 to 9 can be
            // stored; a section with ContourNum outside that range throws in ExtractSummaries and
            // makes it return false.
            _maxContour = 10;
            _minContour = 0;
            _summList = new List<conSummary>[10];
            _pathList = new List<pathSummary>[10];
            for (int i = 0; i < 10; i++)
            {
                _summList[i] = new List<conSummary>();
                _pathList[i] = new List<pathSummary>();
            }
            _pTop = new List<pathSummary>();
            _pBottom = new List<pathSummary>();
            _pLeft = new List<pathSummary>();
            _pRight = new List<pathSummary>();
        }

        /// <summary>Gets the nth real contour number (to allow for contours that have no points)</summary>
        /// <param name="Index">The index in the list of arrays - normally the same as the value of the contour</param>
        /// <returns>The contour number</returns>
        public int GetContourNumber(int Index)
        {
            // An index with no sections can still hold a single path, the whole-grid cover added
            // by BuildPaths, so the index is reported as a real contour only when that path
            // exists; -1 means nothing is drawn for this index.
            if (_summList[Index].Count() == 0)
            {
                if (_pathList[Index].Count != 0)
                    return Index;
                else
                    return -1;
            }
            // After SortSummaries has swapped lists, the slot index and the contour number can
            // differ, so the number is read from the first section rather than taken from Index.
            return _summList[Index][0].ContourNum;
        }
        /// <summary>Gets the number of paths that are in the nth contour list</summary>
        /// <param name="Index">The index in the list of arrays</param>
        /// <returns>The number of paths in this contour</returns>
        public int GetNumPaths(int Index)
        {
            return _pathList[Index].Count();
        }

        /// <summary>Gets the first section number of thye nth path</summary>
        /// <param name="Index">The index of the contour array</param>
        /// <param name="PathNum">The index of the pathSummary in the current list of paths</param>
        /// <returns>The value of the first section - - is that reverse order is implied</returns>
        public int GetFirstSectionNumber(int Index, int PathNum)
        {
            List<pathSummary> PathList = _pathList[Index];
            if (PathNum < PathList.Count())
            {
                pathSummary path = PathList[PathNum];
                // Resets the cursor used by GetNextSectionNumber, so a caller must fetch the first
                // section before walking the rest.
                path.CurrSection = 0;
                // A path made only of corner points, such as the whole-grid cover, has no sections
                // and reports 0, which callers read as "no section".
                if(path.SectionList != null)
                {
                    conSummary cs = path.SectionList[0];
                    // Section numbers start at 1, so the sign can carry direction: -3 means draw
                    // section 3 from its last point back to its first.
                    if (!cs.Reverse)
                        return cs.SectionNum;
                    else
                        return -1 * cs.SectionNum;
                }
                else
                    return 0;
            }
            return 0;
        }
        /// <summary>Gets the next section number of the nth path</summary>
        /// <param name="Index">The index of the contour array</param>
        /// <param name="PathNum">The index of the pathSummary in the current list of paths</param>
        /// <returns>The value of the second section - is reverse order is implied</returns>
        public int GetNextSectionNumber(int Index, int PathNum)
        {
            List<pathSummary> PathList = _pathList[Index];
            if (PathNum < PathList.Count())
            {
                pathSummary path = PathList[PathNum];
                // Returns 0 once the last section has been handed out, which ends the caller's
                // walk; the cursor is not advanced past the end.
                if (path.CurrSection + 1 < path.SectionList.Count())
                {
                    path.CurrSection++;
                    conSummary cs = path.SectionList[path.CurrSection];
                    if (!cs.Reverse)
                        return cs.SectionNum;
                    else
                        return -1 * cs.SectionNum;
                }
                else
                    return 0;
            }
            return 0;
        }
        /// <summary>Gets a list of points that must be added to a path to close and iso-contour at the corner of a grid-square</summary>
        /// <param name="Index">The index of the contour array</param>
        /// <param name="PathNum">The index of the pathSummary in the current list of paths</param>
        /// <returns>The list of points to add - null if none are needed</returns>
        public List<PointF> GetExtraPoints(int Index, int PathNum)
        {
            List<pathSummary> PathList = _pathList[Index];
            if (PathNum < PathList.Count())
            {
                pathSummary path = PathList[PathNum];
                return path.AddPoints;
            }
            return null;
        }
        /// <summary>Gets the corners limits for the contour</summary>
        private void GetLimits()
        {
            // The limits are rounded the same way as the section end points in ExtractSummary, so
            // that GetLocation's 1e-3 tolerance compares like with like.
            _left = generics.PRound(_con.MinXPoint);
            _right = generics.PRound(_con.MaxXPoint);
            _top = generics.PRound(_con.MaxYPoint);
            _bottom = generics.PRound(_con.MinYPoint);
            _valTopLeft = _con.TopLeftValue;
            _valTopRight = _con.TopRightValue;
            _valBottomLeft = _con.BottomLeftValue;
            _valBottomRight = _con.BottomRightValue;
        }
        /// <summary>Determines whether the given point is on any of the limits g</summary>
        /// <param name="x">The value of X of the point in question</param>
        /// <param name="y">The value of Y of the point in question</param>
        /// <returns>The enum value of which edge/corner that point is on</returns>
        private conLocation GetLocation(float x, float y)
        {
            conLocation thisLoc = conLocation.None;
            // The tests run in order and later matches overwrite earlier ones, so a point at a
            // corner is reported by its Y edge: top-left gives Top and bottom-right gives Bottom.
            if (System.Math.Abs(_left - x) <= 1e-3)
                thisLoc = conLocation.Left;
            if (System.Math.Abs(_right - x) <= 1e-3)
                thisLoc = conLocation.Right;
            if (System.Math.Abs(_top - y) <= 1e-3)
                thisLoc = conLocation.Top;
            if (System.Math.Abs(_bottom - y) <= 1e-3)
                thisLoc = conLocation.Bottom;
            return thisLoc;
        }

        /// <summary>Obtain the summary information that is required to determine the path geometry, from a contour section, for a particular contour value.</summary>
        /// <param name="Summary">The summary class to fill with values</param>
        /// <param name="Section">The section class to get data from</param>
        /// <returns>1 if the summary was filled, -1 if the start point is not a number</returns>
        private int ExtractSummary(conSummary Summary, contour.conSection Section)
        {
            Summary.Npts = Section.Npts;
            Summary.ContourNum = Section.ContourNum;
            Summary.ContourValue = Section.ContourValue;
            // Axis2 gives X and Axis1 gives Y, so the axes are swapped relative to their
            // numbering.
            double x = generics.PRound(Section.Axis2Values[0]);
            double y = generics.PRound(Section.Axis1Values[0]);
            // Only the start point is checked for NaN; a section whose first point is not a number
            // is left out of every summary list.
            if (double.IsNaN(x) || double.IsNaN(y))
                return -1;
            Summary.StartPoint = new PointF((float)x, (float)y);
            Summary.StartLoc = GetLocation((float)x, (float)y);
            // Npts must be at least 1, otherwise the index -1 throws and the whole extraction
            // fails through the caller's catch.
            x = generics.PRound(Section.Axis2Values[Summary.Npts - 1]);
            y = generics.PRound(Section.Axis1Values[Summary.Npts - 1]);
            Summary.EndPoint = new PointF((float)x, (float)y);
            Summary.EndLoc = GetLocation((float)x, (float)y);
            return 1;
        }

        /// <summary>Reorders the sections of the contours so that they are in size order with the smallest contour first</summary>
        /// <returns>True if the process succeeded, false otherwise</returns>
        private bool SortSummaries()
        {
            bool Success = true;

            try
            {
                bool DoSomething = false;

                // _minContour ends as the first non-empty slot; if all ten slots are empty it
                // becomes 10.
                _minContour = 0;
                for (int i = 0; i < 10; i++)
                {
                    if (_summList[i].Count() != 0)
                        break;
                    else
                        _minContour++;
                }
                _maxContour = 9;
                // The loop stops at i = 1, so slot 0 is never tested and _maxContour cannot drop
                // below 0.
                for (int i = 9; i > 0; i--)
                {
                    if (_summList[i].Count() != 0)
                        break;
                    else
                        _maxContour--;
                }
                do
                {
                    DoSomething = false;
                    // The upper bound is _maxContour, so the last pair compared is
                    // (_maxContour - 1, _maxContour).
                    for (int i = _minContour; i < _maxContour; i++)
                    {
                        List<conSummary> Lower = _summList[i + 1];
                        List<conSummary> Larger = _summList[i];
                        if (Larger.Count() > 0 && Lower.Count() > 0)
                        {
                            // This is a bubble sort that restarts from the beginning after every
                            // swap. Each slot is ordered by its first section's ContourValue, so
                            // the lower value ends at the lower index. Whole lists are swapped,
                            // and the ContourNum values inside them are kept.
                            if (Larger[0].ContourValue > Lower[0].ContourValue)
                            {
                                DoSomething = true;
                                _summList[i] = Lower;
                                _summList[i + 1] = Larger;
                                break;
                            }
                        }
                    }
                }
                while (DoSomething);
            }
            catch
            {
                Success = false;
            }

            return Success;
        }

        /// <summary>Processes all of the summary lists of contours and merges sections of the required contour into valid paths - any remaining paths will probably need extra points added</summary>
        /// <param name="Index">Which contour list to process (zero based)</param>
        /// <returns>The number of open contours remaining - (zero is good), negative mean error</returns>
        private int ProcessPaths(int Index)
        {
            try
            {
                bool DoSomething = false;
                do
                {
                    // Checked before every merge round, so the loop stops as soon as nothing is
                    // left open and no corner points are added needlessly.
                    if (ClosePaths(Index) == 0)
                        return 0;
                    CountEdgePaths(Index);
                    // Each merge can change which paths touch which edge, so the edge lists are
                    // rebuilt before every merge attempt until no merge happens.
                    DoSomething = MergePaths(Index);
                }
                while (DoSomething);

                // Whatever could not be merged is closed along the grid border, then the open
                // count is taken again for the return value.
                CloseRemainingEdgePaths(Index);
                return ClosePaths(Index);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>counts the number of paths that have been closed</summary>
        /// <param name="Index">The index of the conour collection</param>
        /// <returns>The number of paths still open</returns>
        private int ClosePaths(int Index)
        {
            List<pathSummary> PathL = _pathList[Index];
            foreach (pathSummary pathS in PathL)
            {
                // A path counts as closed when its ends meet, or when both ends lie on the same
                // edge; in the second case the gap along that edge is closed when the path is
                // drawn.
                if (pathS.StartPoint == pathS.EndPoint)
                    pathS.Closed = true;
                else if (pathS.StartLoc == pathS.EndLoc)
                    pathS.Closed = true;
            }
            int OpenCount = 0;
            foreach (pathSummary ps in PathL)
            {
                if (!ps.Closed)
                    OpenCount++;
            }
            return OpenCount;
        }
        /// <summary>Counts the number of paths at each of the grid edges, and determines the direction that the path will continue you them</summary>
        /// <param name="Index">The currtent list of contours</param>
        private void CountEdgePaths(int Index)
        {
            _pTop.Clear();
            _pBottom.Clear();
            _pLeft.Clear();
            _pRight.Clear();
            List<pathSummary> PathL = _pathList[Index];
            foreach (pathSummary pathS in PathL)
            {
                if (!pathS.Closed)
                {
                    switch (pathS.StartLoc)
                    {
                        case conLocation.Top:
                            _pTop.Add(pathS);
                            break;
                        case conLocation.Bottom:
                            _pBottom.Add(pathS);
                            break;
                        case conLocation.Left:
                            _pLeft.Add(pathS);
                            break;
                        case conLocation.Right:
                            _pRight.Add(pathS);
                            break;
                        default:
                            break;  /// inisde of all the limits
                    }
                    // The direction is asked only for ends on an edge; interior ends keep whatever
                    // direction they already had.
                    if (pathS.StartLoc != conLocation.None)
                        pathS.StartDirection = _con.GetDirection(pathS.StartLoc, pathS.StartPoint, pathS.SectionList[0].ContourValue);
                    switch (pathS.EndLoc)
                    {
                        case conLocation.Top:
                            _pTop.Add(pathS);
                            break;
                        case conLocation.Bottom:
                            _pBottom.Add(pathS);
                            break;
                        case conLocation.Left:
                            _pLeft.Add(pathS);
                            break;
                        case conLocation.Right:
                            _pRight.Add(pathS);
                            break;
                        default:
                            break;  /// inisde of all the limits
                    }
                    if (pathS.EndLoc != conLocation.None)
                        pathS.EndDirection = _con.GetDirection(pathS.EndLoc, pathS.EndPoint, pathS.SectionList[0].ContourValue);
                    // These sorts run inside the loop, after each path is added. The result is the
                    // same as sorting once after the loop, but the cost grows with each path.
                    SortPaths(conLocation.Top, _pTop, true, true);
                    // Top and bottom are ordered by X, left and right by Y. Top and left go low to
                    // high and bottom and right go high to low, which lists the ends in clockwise
                    // order around the border.
                    SortPaths(conLocation.Bottom, _pBottom, false, true);
                    SortPaths(conLocation.Left, _pLeft, true, false);
                    SortPaths(conLocation.Right, _pRight, false, false);
                }
            }
        }
        /// <summary>Sprts the paths into incresing order in terms of the direction they take from the edges</summary>
        /// <param name="Loc">The location that the sort is based upon</param>
        /// <param name="List">The list of paths to sort</param>
        /// <param name="LowHigh">TRUE if the sort should be low to high</param>
        private void SortPaths(conLocation Loc, List<pathSummary> List, bool LowHigh, bool ByX)
        {
            bool SwapOne = false;
            do
            {
                SwapOne = false;
                for (int i = 0; i < List.Count - 1; i++)
                {
                    pathSummary p1 = List[i];
                    pathSummary p2 = List[i + 1];
                    float first, second;
                    if (ByX)
                    {
                        // A path with both ends on the same edge appears twice in that edge's
                        // list, but each entry uses the start point, so the end point is never
                        // used for ordering.
                        first = Loc == p1.StartLoc ? p1.StartPoint.X : p1.EndPoint.X;
                        second = Loc == p2.StartLoc ? p2.StartPoint.X : p2.EndPoint.X;
                    }
                    else
                    {
                        first = Loc == p1.StartLoc ? p1.StartPoint.Y : p1.EndPoint.Y;
                        second = Loc == p2.StartLoc ? p2.StartPoint.Y : p2.EndPoint.Y;
                    }
                    if (LowHigh)
                    {
                        if (first > second)
                        {
                            SwapOne = true;
                            List[i] = p2;
                            List[i + 1] = p1;
                            // Like SortSummaries, each swap restarts the pass, which is simple but
                            // quadratic in the number of paths on an edge.
                            break;
                        }
                    }
                    else
                    {
                        if (first < second)
                        {
                            SwapOne = true;
                            List[i] = p2;
                            List[i + 1] = p1;
                            break;
                        }
                    }
                }
            }
            while (SwapOne);
        }
        /// <summary>Merges paths that can be joined in terms of moving around the points clockwise</summary>
        /// <param name="Index">Specifies the current list of sections</param>
        /// <returns>TRUE if some change was found</returns>
        private bool MergePaths(int Index)
        {
            bool Response = false;

            // Edges are tried in clockwise order (top, right, bottom, left), and the first edge
            // that merges anything ends the round so the edge lists can be rebuilt.
            if(_pTop.Count > 1)
                if (DoMergeForEdge(Index, conLocation.Top, _pTop))
                    return true;
            if(_pRight.Count > 1)
                if (DoMergeForEdge(Index, conLocation.Right, _pRight))
                    return true;
            if(_pBottom.Count > 1)
                if (DoMergeForEdge(Index, conLocation.Bottom, _pBottom))
                    return true;
            if(_pLeft.Count > 1)
                if (DoMergeForEdge(Index, conLocation.Left, _pLeft))
                    return true;
            return Response;
        }
        
        /// <summary>Does the actual merges for a particular edge</summary>
        /// <param name="Index">The index of the contour list</param>
        /// <param name="Edge">Thwe edge to use</param>
        /// <param name="TheList">The list of points</param>
        /// <returns>TRUE if succeeded</returns>
        private bool DoMergeForEdge(int Index, conLocation Edge, List<pathSummary> TheList)
        {
            bool DidSection = false;
            // TheList loses p2 during the loop while i keeps counting; the next pair compared is
            // p1, already merged, with the entry that followed p2.
            for (int i = 0; i < TheList.Count - 1; i++)
            {
                pathSummary p1 = TheList[i];
                pathSummary p2 = TheList[i + 1];
                direction dir1 = p1.StartLoc == Edge ? p1.StartDirection : p1.EndDirection;
                // Only a clockwise end followed by an anticlockwise end, next to each other on the
                // edge, can be joined. A pair that does not match is skipped and the search goes
                // on along this edge.
                if (dir1 != direction.Clockwise)
                    continue;
                direction dir2 = p2.StartLoc == Edge ? p2.StartDirection : p2.EndDirection;
                if (dir2 != direction.AntiClockwise)
                    continue;
                // The four branches cover the ways the two facing ends can sit. Sections are
                // reversed and flagged where needed, so p1 always ends up running from its far
                // end, across the edge, to p2's far end, and p2 is dropped.
                if (p1.StartLoc == Edge && p2.StartLoc == Edge)
                {
                    /// reverse p1
                    p1.SectionList.Reverse(0, p1.SectionList.Count);
                    // The flag is toggled, so a section that was already reversed is turned back
                    // by a second reversal.
                    foreach (conSummary cs in p1.SectionList)
                        cs.Reverse = !cs.Reverse;
                    foreach (conSummary cs in p2.SectionList)
                        p1.SectionList.Add(cs);
                    p1.StartLoc = p1.EndLoc;
                    p1.StartDirection = p1.EndDirection;
                    p1.StartPoint = p1.EndPoint;
                    p1.EndLoc = p2.EndLoc;
                    p1.EndDirection = p2.EndDirection;
                    p1.EndPoint = p2.EndPoint;
                    TheList.Remove(p2);
                    _pathList[Index].Remove(p2);
                    DidSection = true;
                }
                else if (p1.StartLoc == Edge && p2.EndLoc == Edge)
                {
                    /// reverse both sections
                    p1.SectionList.Reverse(0, p1.SectionList.Count);
                    foreach (conSummary cs in p1.SectionList)
                        cs.Reverse = !cs.Reverse;
                    p2.SectionList.Reverse(0, p2.SectionList.Count);
                    foreach (conSummary cs in p2.SectionList)
                    {
                        cs.Reverse = !cs.Reverse;
                        p1.SectionList.Add(cs);
                    }
                    p1.StartLoc = p1.EndLoc;
                    p1.StartDirection = p1.EndDirection;
                    p1.StartPoint = p1.EndPoint;
                    p1.EndLoc = p2.StartLoc;
                    p1.EndDirection = p2.StartDirection;
                    p1.EndPoint = p2.StartPoint;
                    TheList.Remove(p2);
                    _pathList[Index].Remove(p2);
                    DidSection = true;
                }
                else if (p1.EndLoc == Edge && p2.StartLoc == Edge)
                {
                    /// normal
                    foreach (conSummary cs in p2.SectionList)
                        p1.SectionList.Add(cs);
                    p1.EndLoc = p2.EndLoc;
                    p1.EndDirection = p2.EndDirection;
                    p1.EndPoint = p2.EndPoint;
                    TheList.Remove(p2);
                    _pathList[Index].Remove(p2);
                    DidSection = true;
                }
                else if (p1.EndLoc == Edge && p2.EndLoc == Edge)
                {
                    /// reverse p2 
                    p2.SectionList.Reverse(0, p2.SectionList.Count);
                    foreach (conSummary cs in p2.SectionList)
                    {
                        cs.Reverse = !cs.Reverse;
                        p1.SectionList.Add(cs);
                    }
                    p1.EndLoc = p2.StartLoc;
                    p1.EndDirection = p2.StartDirection;
                    p1.EndPoint = p2.StartPoint;
                    TheList.Remove(p2);
                    _pathList[Index].Remove(p2);
                    DidSection = true;
                }
            }
            return DidSection;
        }
        /// <summary>Add corner points so that any open paths can be closed</summary>
        /// <param name="Index">The collection of contour lists</param>
        /// <returns>TRUE if at least one corner point has been added</returns>
        private bool CloseRemainingEdgePaths(int Index)
        {
            bool Response = false;
            // Removing the path's other end from its own edge list stops a path with ends on two
            // edges from getting corner points twice. Editing a list other than the one being
            // enumerated is allowed, but a path with both ends on the same edge would edit the
            // list being enumerated and throw.
            foreach(pathSummary ps in _pTop)
            {
                AddCornerPoints(ps);
                RemoveOtherEnd(conLocation.Top, ps);
                ps.Closed = true;
                Response = true;
            }
            foreach (pathSummary ps in _pRight)
            {
                AddCornerPoints(ps);
                RemoveOtherEnd(conLocation.Right, ps);
                ps.Closed = true;
                Response = true;
            }
            foreach (pathSummary ps in _pBottom)
            {
                AddCornerPoints(ps);
                RemoveOtherEnd(conLocation.Bottom, ps);
                ps.Closed = true;
                Response = true;
            }
            foreach (pathSummary ps in _pLeft)
            {
                AddCornerPoints(ps);
                RemoveOtherEnd(conLocation.Left, ps);
                ps.Closed = true;
                Response = true;
            }
            return Response;
        }
        /// <summary>Removes the other end of the path from the list of required checkings</summary>
        /// <param name="Loc">The location of the one end</param>
        /// <param name="PS">The pathSummary class currently operating</param>
        private void RemoveOtherEnd(conLocation Loc, pathSummary PS)
        {
            conLocation OtherLoc = PS.StartLoc == Loc ? PS.EndLoc : PS.StartLoc;
            switch (OtherLoc)
            {
                case conLocation.Top:
                    _pTop.Remove(PS);
                    break;
                case conLocation.Bottom:
                    _pBottom.Remove(PS);
                    break;
                case conLocation.Left:
                    _pLeft.Remove(PS);
                    break;
                case conLocation.Right:
                    _pRight.Remove(PS);
                    break;
            }
        }
        /// <summary>Adds the appropriate corner points to the path so that it closes</summary>
        /// <param name="PS">The path summary that needs to be addressed</param>
        private void AddCornerPoints(pathSummary PS)
        {
            // A path with an interior end cannot be closed by going around the border, so it gets
            // no corner points but is still marked Closed by the caller.
            if (PS.EndLoc == conLocation.None || PS.StartLoc == conLocation.None)
            {
                return;
            }
            double ContValue = PS.SectionList[0].ContourValue;
            // The corner walk starts at the end point and goes in the end's direction, adding one
            // corner per edge until it reaches the start's edge. Example: end on Top going
            // clockwise with start on Left adds the top-right, bottom-right and bottom-left
            // corners.
            bool IsClockW = PS.EndDirection == direction.Clockwise;
            PS.AddPoints = new List<PointF>();
            conLocation TestLoc = PS.EndLoc;
            // The walk stops only when it reaches StartLoc. An end location outside the four edges
            // would leave TestLoc unchanged and loop forever, which the None check above prevents.
            while (TestLoc != PS.StartLoc)
            {
                conLocation NextLoc;
                if (IsClockW)
                    NextLoc = AddClockWiseCorner(PS, TestLoc);
                else
                    NextLoc = AddAntiClockWiseCorner(PS, TestLoc);
                TestLoc = NextLoc;
            }
        }
        /// <summary>determines whether the path needs to take the anti clockwise pathway between the corners</summary>
        /// <param name="End">The point that fwe are inspecting</param>
        /// <param name="Value">The contour vaue for this path</param>
        /// <returns>TRUE is the process should go clockwise</returns>
        private bool IsClockWise(conLocation End, double Value)
        {
            switch (End)
            {
                case conLocation.Top:
                    // Each edge is paired with the corner reached when moving clockwise from it. A
                    // path that reaches that corner's value should turn clockwise.
                    return _valTopRight >= Value;
                case conLocation.Right:
                    return _valBottomRight >= Value;
                case conLocation.Bottom:
                    return _valBottomLeft >= Value;
                case conLocation.Left:
                    return _valTopLeft >= Value;
                default:
                    return true;
            }
        }

        /// <summary>Adds correct corner points for a clockwise direction at a corner</summary>
        /// <param name="PS">The path that need to be modfied</param>
        /// <param name="Loc">THe current location for which to add poitns</param>
        /// <returns>The next conLocation for which to search for corners</returns>
        private conLocation AddClockWiseCorner(pathSummary PS, conLocation Loc)
        {
            switch (Loc)
            {
                case conLocation.Top:
                    PS.AddPoints.Add(new PointF(_right, _top));
                    return conLocation.Right;
                case conLocation.Right:
                    PS.AddPoints.Add(new PointF(_right, _bottom));
                    return conLocation.Bottom;
                case conLocation.Bottom:
                    PS.AddPoints.Add(new PointF(_left, _bottom));
                    return conLocation.Left;
                case conLocation.Left:
                    PS.AddPoints.Add(new PointF(_left, _top));
                    return conLocation.Top; 
                default:
                    return Loc;
            }
        }
        /// <summary>Adds correct corner points for a anti-clockwise direction at a corner</summary>
        /// <param name="PS">The path that need to be modfied</param>
        /// <param name="Loc">THe current location for which to add poitns</param>
        /// <returns>The next conLocation for which to search for corners</returns>
        private conLocation AddAntiClockWiseCorner(pathSummary PS, conLocation Loc)
        {
            switch (Loc)
            {
                case conLocation.Top:
                    PS.AddPoints.Add(new PointF(_left, _top));
                    return conLocation.Left;
                case conLocation.Right:
                    PS.AddPoints.Add(new PointF(_right, _top));
                    return conLocation.Top;
                case conLocation.Bottom:
                    PS.AddPoints.Add(new PointF(_right, _bottom));
                    return conLocation.Right;
                case conLocation.Left:
                    PS.AddPoints.Add(new PointF(_left, _bottom));
                    return conLocation.Bottom;
                default:
                    return Loc;
            }
        }

        /// <summary>Extracts the summary of required data regarding the contour path from the contour class.</summary>
        /// <returns>TRUE is the process succeeded</returns>
        public bool ExtractSummaries()
        {
            bool Success = true;

            try
            {
                for (int i = 0; i < 10; i++)
                {
                    _summList[i].Clear();
                }
                GetLimits();
                contour.conSection Section = _con.FirstSection;
                int SectNum = 0;
                while (Section != null)
                {
                    SectNum++;
                    conSummary Item = new conSummary();
                    Item.SectionNum = SectNum;
                    if (ExtractSummary(Item, Section) > 0)
                        _summList[Item.ContourNum].Add(Item);

                    Section = _con.NextSection;
                }
                Success = SortSummaries();
            }
            catch
            {
                Success = false;
            }
            return Success;
        }

        /// <summary>Creates a set of paths for each contour from the list of summaries that have been set previously.</summary>
        /// <param name="Index">The index of the contour for which the paths are needed</param>
        /// <returns>The number of open paths left to resolve - negative if error</returns>
        public int BuildPaths(int Index)
        {
            int Reponse = -1;
            _pathList[Index].Clear();
            /// clear any old presence info stored in the contour cummaries
            foreach (conSummary cs in _summList[Index])
                cs.InPath = false;
            /// first check if there are no sections in this contour
            if(_summList[Index].Count() == 0)
            {
                /// lets check if we need to have a fill of all area
                float Cont = (float)_con.ConValues[Index];
                if (!generics.IsUnknown(Cont))
                {
                    if (Cont < _con.TopLeftValue && Cont < _con.TopRightValue
                        && Cont < _con.BottomLeftValue && Cont < _con.BottomRightValue)
                    {
                        /// we must fill
                        pathSummary Cover = new pathSummary();
                        Cover.AddPoints = new List<PointF>();
                        Cover.AddPoints.Add(new System.Drawing.PointF(_left, _top));
                        Cover.AddPoints.Add(new System.Drawing.PointF(_right, _top));
                        Cover.AddPoints.Add(new System.Drawing.PointF(_right, _bottom));
                        Cover.AddPoints.Add(new System.Drawing.PointF(_left, _bottom));
                        _pathList[Index].Add(Cover);
                    }
                }
                // Still returns -1 here, even when the cover path is added, so callers cannot tell
                // an empty contour from an error by this value alone.
                return Reponse;
            }
            // The empty first path takes the first summary, since AddSummary puts the first
            // section into an empty path.
            _pathList[Index].Add(new pathSummary());
            foreach (conSummary cs in _summList[Index])
            {
                bool Added = false;
                foreach (pathSummary ps in _pathList[Index])
                {
                    // A section is joined only when its start meets the path's end or its end
                    // meets the path's start. When a later section makes the path meet another
                    // piece, the two pieces are joined at once.
                    Added = ps.AddSummary(cs);
                    if (Added)
                    {
                        JoinPaths(Index, ps);
                        break;
                    }
                }
                if(!Added)
                {
                    pathSummary ps = new pathSummary();
                    ps.AddSummary(cs);
                    _pathList[Index].Add(ps);
                }
            }
            /// having created potential paths we have to decide when one path is closed and another should be begun
            Reponse = ProcessPaths(Index);
            return Reponse;
        }

        /// <summary>Joins to Path another path of the same contour whose start meets its end or whose end meets its start</summary>
        /// <param name="Index">The index of the contour list</param>
        /// <param name="Path">The path that has just been extended</param>
        private void JoinPaths(int Index, pathSummary Path)
        {
            foreach (pathSummary other in _pathList[Index])
            {
                if (other == Path || other.SectionList == null)
                    continue;
                if (other.StartPoint == Path.EndPoint)
                {
                    Path.SectionList.AddRange(other.SectionList);
                    Path.EndPoint = other.EndPoint;
                    Path.EndLoc = other.EndLoc;
                }
                else if (other.EndPoint == Path.StartPoint)
                {
                    Path.SectionList.InsertRange(0, other.SectionList);
                    Path.StartPoint = other.StartPoint;
                    Path.StartLoc = other.StartLoc;
                }
                else
                    continue;
                _pathList[Index].Remove(other);
                return;
            }
        }

        /// <summary>Holds condensed information about each inter-grid section of paths</summary>
        private class conSummary
        {
            /// <summary>The number of points</summary>
            public int Npts { get; set; }
            /// <summary>Which contour it is in the available list (0 to 9)</summary>
            public int ContourNum { get; set; }
            /// <summary>Which section it is in the contour snaking around the graph</summary>
            public int SectionNum { get; set; }
            /// <summary>The contour value for this contour path section</summary>
            public double ContourValue { get; set; }
            /// <summary>The starting point for this section of the path</summary>
            public PointF StartPoint { get; set; }
            /// <summary>The endiing point for this section of the path</summary>
            public PointF EndPoint { get; set; }
            /// <summary>The starting location for this section of the path (Top, Bottom, Left, Right or None)</summary>
            public conLocation StartLoc { get; set; }
            /// <summary>The ending location for this section of the path (Top, Bottom, Left, Right or None)</summary>
            public conLocation EndLoc { get; set; }
            /// <summary>Thakes teh value TRUE if this sumaary has already been added to a pathSummary</summary>
            public bool InPath { get; set; }
            /// <summary>Should the pathway be produced in reverse direction</summary>
            public bool Reverse { get; set; }

            public conSummary()
            {
                Reverse = false;
            }
        }
        /// <summary>Holds the the information that is needed to draw a path</summary>
        private class pathSummary
        {
            /// <summary>The starting point for the path</summary>
            public PointF StartPoint { get; set; }
            /// <summary>The ending point for the path</summary>
            public PointF EndPoint { get; set; }
            /// <summary>The starting location for the path</summary>
            public conLocation StartLoc { get; set; }
            /// <summary>The ending location for this path</summary>
            public conLocation EndLoc { get; set; }
            /// <summary>Which way the acontor is heading at the start</summary>
            public direction StartDirection { get; set; }
            /// <summary>Which was the contour is heading at the end</summary>
            public direction EndDirection { get; set; }
            /// <summary>Is this path closed?</summary>
            public bool Closed { get; set; }
            /// <summary>The list of sections for this path</summary>
            public List<conSummary> SectionList { get; set; }
            /// <summary>The list of points to get points from where the path runs along the grid boundary</summary>
            public List<PointF> AddPoints { get; set; }
            /// <summary>Should the path be inverted when drawn</summary>
            public bool Invert { get; set; }
            /// <summary>keeps trackl of which section is being travesred at present</summary>
            public int CurrSection { get; set; }

            ///<summary>Try to add a conSumary to this path</summary>
            ///<param name="CS">The sump to add to the path</param>
            public bool AddSummary(conSummary CS)
            {
                // Returning true for a section already placed stops the caller from building a
                // second path for it.
                if (CS.InPath)
                    return true;
                if (SectionList == null)
                {
                    SectionList = new List<conSummary>();
                    StartPoint = CS.StartPoint;
                    StartLoc = CS.StartLoc;
                    EndPoint = CS.EndPoint;
                    EndLoc = CS.EndLoc;
                    SectionList.Add(CS);
                    CS.InPath = true;
                    return true;
                }
                // Points are compared exactly; they only match because both ends were rounded the
                // same way in ExtractSummary.
                if (CS.StartPoint == EndPoint)
                {
                    EndPoint = CS.EndPoint;
                    EndLoc = CS.EndLoc;
                    SectionList.Add(CS);
                    CS.InPath = true;
                    return true;
                }
                else if (CS.EndPoint == StartPoint)
                {
                    StartPoint = CS.StartPoint;
                    StartLoc = CS.StartLoc;
                    SectionList.Insert(0, CS);
                    CS.InPath = true;
                    return true;
                }
                return false;
            }
        }
    }
}
