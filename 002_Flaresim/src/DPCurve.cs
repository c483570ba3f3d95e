/*
 * Holds one named pressure-drop curve: a reference molecular weight and temperature, plus a list
 * of flow points that each carry a tip and a seal pressure drop. XmlRead loads the curve from an
 * XML element. It passes every number through dimnumber.FromSpecifiedUnits with the unit string
 * stored beside it and the matching quantity from fswFlaresim.UnitMgr. XmlSave writes the curve
 * back under the same element names through ToSpecifiedUnits. UpdateFromTip replaces the whole
 * curve with values taken from an fswTip. DataType picks which flow quantity (mass, mole or
 * standard volume) the Flow numbers are converted with, in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public class DPCurve
    {

        #region Members Variables

        private string _curveName = "";
        private string _curveType = "Tip";
        private string _dataType = "MassFlow";
        /// <summary>
        /// Both reference values start as Constants.Defines.UNKNOWN and stay that way until XmlRead
        /// or UpdateFromTip fills them.
        /// </summary>
        private double _refMW = Constants.Defines.UNKNOWN;
        private double _refT = Constants.Defines.UNKNOWN;
        /// <summary>
        /// These unit strings are used only to convert numbers when reading and writing XML; the
        /// numbers held in memory are the converted ones.
        /// </summary>
        private string _refTUnit = "K";
        private string _MassFlowUnit = "m3/s";
        private string _DPUnit = "Pa";
        /// <summary>
        /// Points keep the order in which they were added. XmlRead sorts them by ascending flow,
        /// while UpdateFromTip keeps the tip's order.
        /// </summary>
        private List<DpData> _dpDataList;

        #endregion

        #region constructor

        public DPCurve(string Name, string CurveType)
        {
            _curveName = Name;
            _curveType = CurveType;
            _dpDataList = new List<DpData>();
        }

        #endregion

        #region Properties

        public string CurveName
        {
            get { return _curveName; }
            set { _curveName = value; }
        }

        public string CurveType
        {
            get { return _curveType; }
            set { _curveType = value; }
        }

        public double ReferenceMw
        {
            get { return _refMW; }
            set { _refMW = value; }
        }

        public double ReferenceT
        {
            get { return _refT; }
            set { _refT = value; }
        }

        public string ReferenceTunit
        {
            get { return _refTUnit; }
            set { _refTUnit = value; }
        }

        public string MassFlowUnit
        {
            get { return _MassFlowUnit; }
            set { _MassFlowUnit = value; }
        }

        public string DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        public string DPUnit
        {
            get { return _DPUnit; }
            set { _DPUnit = value; }
        }

        /// <summary>
        /// Returns the live list, so callers that add or edit points change this curve directly.
        /// </summary>
        public List<DpData> DPData
        {
            get { return _dpDataList; }
        }

        #endregion

        #region XML methods

        /// <summary>
        /// Clears the existing points first, so a failed read can leave the curve partly filled or
        /// empty. A missing ReferenceMw or ReferenceT element makes Element return null, and .Value
        /// then throws. Any such error outside the per-point block is rethrown wrapped in
        /// fsexFileException.
        /// </summary>
        public void XmlRead(XElement El)
        {
            try
            {
                _dpDataList.Clear();

                unitmanagermain Units = fswFlaresim.UnitMgr;

                _dataType = generics.ReadString(El, "DataType", "");

                _refMW = generics.ReadFileDbl(El.Element("ReferenceMw").Value);
                // The temperature unit must be read before ReferenceT, because the conversion on
                // the next line uses it; in the other order the previous unit would be applied.
                _refTUnit = generics.ReadString(El, "ReferenceTunit", "");
                _refT = dimnumber.FromSpecifiedUnits(Units.Temperature, _refTUnit, generics.ReadFileDbl(El.Element("ReferenceT").Value));

                _MassFlowUnit = generics.ReadString(El, "FlowUnit", "");

                _DPUnit = generics.ReadString(El, "DpUnit", "");
                quantity PressQ = Units.Pressure;
                quantity FlowQ;
                
                // Picks the flow quantity from the data type, and any unlisted string falls back
                // to mass flow. For example, "Mole Flow" makes each Flow attribute convert through
                // Units.MoleFlow.
                switch(_dataType)
                {
                    case "Mass Flow":
                        FlowQ = Units.MassFlow;
                        break;
                    case "Mole Flow":
                        FlowQ = Units.MoleFlow;
                        break;
                    case "Std Volume Flow":
                        FlowQ = Units.StdVolumeFlow;
                        break;
                    default:
                        FlowQ = Units.MassFlow;
                        break;
                }



                // Each Data element needs Flow, TipDP and SealDP attributes. Both pressure drops
                // use the DpUnit unit, and the flow uses FlowUnit.
                foreach (XElement xn in El.Elements("Data").Select(xn => xn))
                {
                    try
                    {
                        double TipDP = dimnumber.FromSpecifiedUnits(PressQ, _DPUnit, generics.ReadFileDbl(xn.Attribute("TipDP").Value));
                        double SealDP = dimnumber.FromSpecifiedUnits(PressQ, _DPUnit, generics.ReadFileDbl(xn.Attribute("SealDP").Value));
                        
                        DpData TheData = new DpData(dimnumber.FromSpecifiedUnits(FlowQ, _MassFlowUnit, generics.ReadFileDbl(xn.Attribute("Flow").Value)), TipDP, SealDP);
                        _dpDataList.Add(TheData);
                    }
                    catch (Exception EX)
                    {
                        new fsexFileException("Unknown error reading xml file", EX);
                    }
                }

                // Sorting by ascending flow makes the list order independent of the order of Data
                // elements in the file; flows 5, 1, 3 end up as 1, 3, 5.
                _dpDataList.Sort(new ByMassflow());

            }
            catch (Exception EX)
            {
                throw new fsexFileException("Unknown error reading xml file",EX);
            }


        }


        /// <summary>
        /// Writes the element and attribute names XmlRead expects, converting held values back into
        /// the stored unit strings. RemoveNodes drops the existing children but keeps the
        /// attributes on El, so the Name and Type attributes set by a caller survive a rewrite.
        /// </summary>
        public void XmlSave(XElement El)
        {
            El.RemoveNodes();
            El.Add(new XElement("DataType", _dataType));

            El.Add(new XElement("ReferenceMw", generics.SaveFileValue(_refMW)));
            unitmanagermain Units = fswFlaresim.UnitMgr;
            quantity Temp = Units.Temperature;
            El.Add(new XElement("ReferenceT", generics.SaveFileValue(dimnumber.ToSpecifiedUnits(Temp, _refTUnit, _refT))));
            El.Add(new XElement("ReferenceTunit", _refTUnit));
            El.Add(new XElement("FlowUnit", _MassFlowUnit));
            El.Add(new XElement("DpUnit", _DPUnit));

            quantity PressQ = Units.Pressure;
            quantity FlowQ;

            // The flow quantity must be chosen exactly as in XmlRead, or a saved file would read
            // back with different flow values.
            switch (_dataType)
            {
                case "Mass Flow":
                    FlowQ = Units.MassFlow;
                    break;
                case "Mole Flow":
                    FlowQ = Units.MoleFlow;
                    break;
                case "Std Volume Flow":
                    FlowQ = Units.StdVolumeFlow;
                    break;
                default:
                    FlowQ = Units.MassFlow;
                    break;
            }

            foreach (DpData TheData in _dpDataList)
            {
                El.Add(new XElement("Data", new XAttribute("Flow", generics.SaveFileValue(dimnumber.ToSpecifiedUnits(FlowQ, _MassFlowUnit, TheData.MassFlow))),
                    new XAttribute("TipDP", generics.SaveFileValue(dimnumber.ToSpecifiedUnits(PressQ, _DPUnit, TheData.TipDP))),
                    new XAttribute("SealDP", generics.SaveFileValue(dimnumber.ToSpecifiedUnits(PressQ, _DPUnit, TheData.SealDP)))));
            }

        }

        #endregion

        #region Public Methods

 
        /// <summary>
        /// Overwrites the reference values, units, data type and curve type from the tip, but
        /// leaves the curve name unchanged. The length of the flow list sets the point count. The
        /// tip and seal lists are indexed with the same i, so each needs at least as many entries
        /// as the flow list. Points are stored in the tip's order without sorting.
        /// </summary>
        public void UpdateFromTip(fswTip TheTip)
        {
            _dpDataList.Clear();

            _refMW = TheTip.DPCurveReferenceMw.Value;
            _refTUnit = TheTip.DPCurveRefTUnit.Value;
            _refT = TheTip.DPCurveReferenceT.CalculationValue;
            _dataType = TheTip.DPCurveFlowBasis.CalculationValue;
            _MassFlowUnit = TheTip.DPCurveMassFlowUnit.Value;
            _DPUnit = TheTip.DPCurveDPUnit.Value;
            _curveType = TheTip.DPCurveTypeUsedString.Value;

            for (int i = 0; i < TheTip.DPCurveFlowData.Count(); i++)
            {
                double Flow = TheTip.DPCurveFlowData[i].CalculationValue;
                double DPTip = TheTip.DPCurveTipDPData[i].CalculationValue;
                double DPSeal = TheTip.DPCurveSealDPData[i].CalculationValue;

                _dpDataList.Add(new DpData(Flow, DPTip, DPSeal));
            }

        }
        
        /// <summary>
        /// One curve point. MassFlow holds the flow in whichever basis DataType selects, not only
        /// mass flow.
        /// </summary>
        public class DpData
        {
            public double MassFlow { get; set; }               
            public double TipDP { get; set; }
            public double SealDP { get; set; }

            public DpData(double M, double N, double S)
            {
                MassFlow = M;
                TipDP = N;
                SealDP = S;
            }

        }

        /// <summary>
        /// Orders points by ascending MassFlow using double.CompareTo, so NaN values sort first.
        /// </summary>
        public class ByMassflow : IComparer<DpData>
        {
            public int Compare(DpData A, DpData B)
            {
                return A.MassFlow.CompareTo(B.MassFlow);
            }
        }

        #endregion
    }
}
