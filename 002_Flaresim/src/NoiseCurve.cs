/*
 * Holds one noise spectrum: a reference duty plus pairs of frequency and noise. The pairs come
 * from an XML element through XmlRead, from an fswTip through UpdateFromTip, from another curve
 * through Copy, or from the built-in tables in InitNoiseCurve. XmlSave writes them back under the
 * names XmlRead reads. Compare checks a tip against the curve, and GetNoise looks up the noise at
 * one frequency. The tip-based methods work on ten bands, the same number each built-in table
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using CalbeBex;
using Flaresim.ErrorHandling;


namespace Flaresim
{
    public class NoiseCurve
    {
        #region Member Variables

        private string _curveName = "";
        /// <summary>
        /// New curves default to the Internal type, the only type InitNoiseCurve accepts.
        /// </summary>
        private string _curveType = "Internal";
        private double _refDuty = Constants.Defines.UNKNOWN;
        private List<FreqData> _freqDataList;

        #endregion


        #region Constructor

        public NoiseCurve(string Name, string CurveType)
        {
            _curveName = Name;
            _curveType = CurveType;
            _freqDataList = new List<FreqData>();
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

        public double ReferenceDuty
        {
            get { return _refDuty; }
            set { _refDuty = value; }
        }

        /// <summary>
        /// Returns the live list, so changes made by callers alter this curve.
        /// </summary>
        public List<FreqData> FrequencyData
        {
            get { return _freqDataList; }            
        }
        #endregion

        #region XML Methods

        /// <summary>
        /// Clears the list, requires a ReferenceDuty element, and reads each Data element's Freq
        /// and Value attributes, then sorts by ascending frequency. An fsexFlaresimException passes
        /// through; any other failure is wrapped in fsexFileException.
        /// </summary>
        public void XmlRead(XElement El)
        {
            try
            {
                _freqDataList.Clear();

                _refDuty = generics.ReadFileDbl(El.Element("ReferenceDuty").Value);
                
                foreach (XElement xn in El.Elements("Data").Select(xn => xn))
                {
                    try
                    {
                        FreqData NewData = new FreqData(generics.ReadFileDbl(xn.Attribute("Freq").Value), generics.ReadFileDbl(xn.Attribute("Value").Value));
                        _freqDataList.Add(NewData);

                    }
                    catch (Exception EX)
                    {
                        new fsexFileException("Unknown error reading xml file",EX);
                    }
                }

                _freqDataList.Sort(new ByFrequency());
            }
            catch (fsexFlaresimException EX) 
                { throw EX; } 
            catch(Exception EX)
            {
                throw new fsexFileException("Unknown error reading xml file", EX);
            }

        }


        /// <summary>
        /// RemoveNodes keeps El's own attributes. Noise is written under the attribute name Value,
        /// which is what XmlRead expects.
        /// </summary>
        public void XmlSave(XElement El)
        {
            El.RemoveNodes();
            El.Add(new XElement("ReferenceDuty", generics.SaveFileValue(_refDuty)));
            foreach (FreqData TheData in _freqDataList)
            {
                El.Add(new XElement("Data", new XAttribute("Freq",generics.SaveFileValue(TheData.Freq)), new XAttribute("Value",generics.SaveFileValue(TheData.Noise))));
            }

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates new FreqData objects, so later edits to the source's points do not change this
        /// curve; the name and type stay as they were.
        /// </summary>
        public void Copy(NoiseCurve Source)
        {
            _refDuty = Source.ReferenceDuty;

            _freqDataList.Clear();
            foreach (FreqData FD in Source.FrequencyData)
            {
                _freqDataList.Add(new FreqData(FD.Freq, FD.Noise));
            }
        }

        /// <summary>
        /// Always takes exactly ten bands from the tip, in the tip's order and without sorting.
        /// </summary>
        public void UpdateFromTip(fswTip TheTip)
        {
            _freqDataList.Clear();

            _refDuty = TheTip.RefHeatRelease.Value;
            for (int i = 0; i < 10; i++)
            {
                double F = TheTip.GetFrequency(i).Value;
                double N = TheTip.CombNoiseSpectrumData[i].Value;

                _freqDataList.Add(new FreqData(F, N));
            }

        }


        /// <summary>
        /// Returns false at the first difference, checking the duty first and then the noise of the
        /// first ten points by index; frequencies are not compared. The list needs at least ten
        /// entries, or indexing throws.
        /// </summary>
        public  bool Compare(fswTip TheTip)
        {
            if (generics.IsDifferent(ReferenceDuty, TheTip.RefHeatRelease.Value)) { return false; }
           
            for (int i = 0; i < 10; i++)
            {
                if (generics.IsDifferent(_freqDataList[i].Noise, TheTip.CombNoiseSpectrumData[i].Value)) { return false; }
            }

            return true;
        }



        /// <summary>
        /// Appends to the list without clearing it. Only an Internal curve named "Standard" or "Low
        /// Noise" gets data; any other name or type throws fsexFlaresimException.
        /// </summary>
        public void InitNoiseCurve()
        {

            if (_curveType == "Internal")
            {

                if (_curveName == "Standard")
                {
                    //Duty then noise values for each frequency.
                    _refDuty = 2.37411E+08 / 10;
                    _freqDataList.Add(new FreqData(31.25, 114));
                    _freqDataList.Add(new FreqData(62.5, 119));
                    _freqDataList.Add(new FreqData(125, 118));
                    _freqDataList.Add(new FreqData(250, 116));
                    _freqDataList.Add(new FreqData(500, 111));
                    _freqDataList.Add(new FreqData(1000, 109));
                    _freqDataList.Add(new FreqData(2000, 104));
                    _freqDataList.Add(new FreqData(4000, 100));
                    _freqDataList.Add(new FreqData(8000, 98));
                    _freqDataList.Add(new FreqData(16000, 95));
                    
                    return;
                }

                if (_curveName == "Low Noise")
                {
                    //Duty then noise values for each frequency.
                    _refDuty = 2.37411E+08 / 10;
                    // Each Low Noise value is 6 or 7 below the Standard value at the same
                    // frequency, for example 108 against 114 at 31.25.
                    _freqDataList.Add(new FreqData(31.25, 108));
                    _freqDataList.Add(new FreqData(62.5, 113));
                    _freqDataList.Add(new FreqData(125, 111));
                    _freqDataList.Add(new FreqData(250, 109));
                    _freqDataList.Add(new FreqData(500, 104));
                    _freqDataList.Add(new FreqData(1000, 102));
                    _freqDataList.Add(new FreqData(2000, 97));
                    _freqDataList.Add(new FreqData(4000, 93));
                    _freqDataList.Add(new FreqData(8000, 92));
                    _freqDataList.Add(new FreqData(16000, 89));

                    return;
                }
               
            }
           
            throw new fsexFlaresimException("Error initialising internal noise data");

        }


        /// <summary>
        /// Returns the first point whose frequency matches within generics.IsZero, or UNKNOWN if
        /// none does. On the Standard table, GetNoise(250) gives 116 and GetNoise(300) gives
        /// UNKNOWN.
        /// </summary>
        public double GetNoise(double Freq)
        {

            foreach (FreqData FD in _freqDataList)
            {
                if (generics.IsZero(Freq - FD.Freq))
                {
                    return FD.Noise;
                }

            }

            return Constants.Defines.UNKNOWN;
        }



        #endregion

        #region Sub classes

        public class FreqData
        {
            public double Freq { get; set; }
            public double Noise { get; set; }

            public FreqData(double F, double N)
            {
                Freq = F;
                Noise = N;
            }

        }


        /// <summary>
        /// Orders points by ascending frequency for the sort in XmlRead.
        /// </summary>
        public class ByFrequency : IComparer<FreqData>
        {
            public int Compare(FreqData FD1, FreqData FD2)
            {
                return FD1.Freq.CompareTo(FD2.Freq);
            }
        }

        #endregion

    }

}
