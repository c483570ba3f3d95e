/*
 * Gathers settings used across the program into one static class: numeric constants, display
 * colours and texts, number format strings, and enumerations kept in step with a VBA interface.
 * Two properties build an application data folder and a registry key from the version and flags
 * read from fswFlaresim. Many fields are public, static and writable, so a value changed anywhere
 * is seen by every later read.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;
namespace Flaresim
{
	/// <summary>
	/// Contains global declarations and helper routines.
	/// </summary>
	public static class globals
	{
        /// <summary>
        /// Stays null until AppIcon is assigned.
        /// </summary>
        static Icon appIcon = null;

        

        #region Public Constants

        public const int WRAWI = 10;
		public const int WRADI = 16;
        public const int FRQCOUNT = 10;
		public const int ISOCOUNT = 10;
		public const int NRECENT = 5;
		// Metres per inch and metres per foot
		public const double m_in = 0.0254;
		/// <summary>
		/// Feet times ft_m gives metres: 10 ft is 3.048 m.
		/// </summary>
		public const double ft_m = 0.3048;
        /// <summary>
        /// The development case is tested first, so it wins even when the other flag is also set.
        /// Release paths are the matching prefix field, then FSWVersion, then a trailing backslash.
        /// </summary>
        public static string FSWAppFolder
        {
            get
            {
                if (fswFlaresim.InDevEnv)
                    return @"\ProgramData\";
                else if (fswFlaresim.InSymmetryInstallation)
                    return __program_data_release_symmetry + fswFlaresim.FSWVersion + @"\";
                else
                    return __program_data_release + fswFlaresim.FSWVersion + @"\";
            }
        }
		
        public static string FSWRegKey
        {
            get
            {
                string iYearString;
                // Substring throws when FSWVersion is null or shorter than four characters. The
                // catch then supplies a fixed four-character string so the key is still built; a
                // version "12345" gives "1234".
                try
                {
                    iYearString = fswFlaresim.FSWVersion.Substring(0, 4);
                }
                catch (Exception)
                {
                    iYearString = "2026";
                }

                return @"HKEY_CURRENT_USER\Software\Fennovik\Velroren" + iYearString + @"\";
            }
           
        }

        public static Icon AppIcon
        {
            get { return appIcon; }
            set { appIcon = value; }
        }

		/// <summary>
		/// These are plain static fields, not constants, so they can be reassigned at run time.
		/// </summary>
		public static Color HeaderBackColour = Color.Orange;
		public static Color HeaderForeColour = Color.Black;
		public static Color SelectedBackColour = Color.LightGoldenrodYellow;
        public static Color IgnoreBackColour = Color.Yellow;
        public static Color CompleteBackColour = Color.LimeGreen;
        public static Color InCompleteBackColour = Color.Red;
        public static Color TableHeaderBackColour = Color.NavajoWhite;
        public static Color TableHeaderForeColour = Color.Black;
        public static Color NoErrorColour = Color.White;
        /// <summary>
        /// Three-argument FromArgb builds a fully opaque colour from red, green and blue.
        /// </summary>
        public static Color OkColour = Color.FromArgb(211, 252, 214);
        public static Color WarningColour = Color.FromArgb(255, 235, 191);
        public static Color ErrorColour = Color.LightCoral;
        public static Color FatalColour = Color.FromArgb(255, 100, 100);
        public static string IgnoredText = "Ignored";
		public static string CompleteText = "Ready";
		public static string InCompleteText = "Not Ready";
        /// <summary>
        /// 480 by 360 is a 4:3 aspect ratio.
        /// </summary>
        public static int ImageWidth = 480;
        public static int ImageHeight = 360;
        /// <summary>
        /// FSWAppFolder appends FSWVersion to these prefixes. The leading backslash makes the
        /// result a path from the current drive's root.
        /// </summary>
        public static string __program_data_release = @"\Schlumberger\Velroren_";
        public static string __program_data_release_symmetry = @"\Schlumberger\Symmetry_Velroren_";

        /// <summary>
        /// The members are static, so they are read through the type name, and an instance carries
        /// no data. After the first, their names match StatusEnum's members in the same order.
        /// </summary>
        public struct TextColor
		{
			public static Color UserDefined = Color.Blue;
			public static Color FixDefault = Color.DarkMagenta;
			public static Color Calculated = Color.Black;
			public static Color CalcDefault = Color.Red;
			public static Color FixInput = Color.DimGray;
		}
		
		/// <summary>
		/// Values run from 0 to 4 in declaration order, so inserting a member shifts every later
		/// value.
		/// </summary>
		public enum StatusEnum
		{
			dnsSpecified,
			dnsFixDefault,
			dnsCalculated,
			dnsCalcDefault,
			dnsFixInput
		}
		


        #endregion

		#region Public Variables
        public static string ForceCulture = "";
        /// <summary>
        /// Its ten characters match ISOCOUNT.
        /// </summary>
        public static string IsoLabels = "ABCDEFGHIJ";
        public static string OldFSWRegKey = @"HKEY_CURRENT_USER\Software\Velroren Limited\Velroren6\";

        #endregion

        #region Constants recognised by VBA interface (need to be similar to second stage Flaresim interface!)
        /// <summary>
        /// Enums in this region with no explicit values number their members from 0 in order.
        /// Reordering or inserting members changes those numbers, which the heading requires to
        /// stay in step with the other interface.
        /// </summary>
        public enum fswAssistFluidBasisEnum                 // Actually atBasis, must use name in order to be interoperable
        {
            abUser,
            abSmokeless
        }
        public enum fswAssistFluidTypeEnum                  // Actually atMethod, must use name in order to be interoperable
        {
            atAir,
            atSteam
        }

        public enum fswAssistSmokelessMethodEnum            // Actually smMethod, must use name in order to be interoperable
        {
            smAPI,
            smFlaresim,
            smUserRatio,
            smAPI2014,
            smAPIHPAir,
            smAPILPAir
        }

        public enum fswBasis
        {
            bMass = 0,
            bMole = 1,
        }
        
        public enum fswCalculationMethod
        {
            cmAPI = 0,
            cmPoint = 1,
            cmDiffuse = 2,
            cmMixed = 3,
            cmBrzustowski = 4,
            cmMPBrz = 5,
            cmStrictAPI = 6,
            cmChamberlain = 7
        }
        
        /// <summary>
        /// Starts at 1, so the default zero value of this type matches no member.
        /// </summary>
        public enum fswCombNoisePeakFrequency
        {
            cpf63 = 1,
            cpf125 = 2,
            cpf250 = 3,
            cpf500 = 4,
            cpf1000 = 5,
            cpf2000 = 6
        }
        
        public enum fswDispCalcType
        {
            dctContour,
            dctLine
        }
        
        public enum fswDispSourceType
        {
            dstCombGas = 0,
            dstFluid = 1
        }
        
        public enum fswEmmisivityMethod
        {
            emUser = 0,
            emNaturalGas = 1,
            emKent = 2,
            emTan = 3,
            emFlaresim = 4,
            emCook = 5,
            emHighEff = 6,
            emGenericPipe = 7,
            emModifiedChamberlain = 8,
        }
        
        public enum fswFlameLengthMethod
        {
            flmAPI = 0,
            flmFlaresim = 1,
            flmBrz = 2,
            flmUser = 3,
            flmChamberlain = 4,
        }

        public enum fswGraphicReportType
        {
            grtGrid,
            grtDisp,
            grtPoint
        }

        public enum fswGridOrientation
        {
            goXY = 0,
            goXZ = 1,
            goYZ = 2,
            goDZ = 3,
            goWR = 4
        }
        
        public enum fswNoiseMethodEnum
        {
            nmAPI = 0,
            nmSpectrum = 1
        }
        
        public enum fswNozzleType
        {
            ntInlet,
            ntOutlet
        }
        
        public enum fswPointOrientation
        {
            poNone = 0,
            poXY = 1,
            poXZ = 2,
            poYZ = 3,
            poMax = 4,
            poUser = 5
        }
        
        public enum fswSealType
        {
            stNone = 0,
            stFluid = 1,
            stFluidC2 = 2,
            stFluidC3 = 3,
            stMole1 = 4,
            stMole2 = 5
        }
        
        public enum fswTipType
        {
            ttPipe = 0,
            ttSonic = 1,
            ttWellTest = 2,
            ttHP_LP = 3
        }

        public enum fswTransmissivityMethod
        {
            tmUser = 0,
            tmCalculated = 1,
            tmCalcNoLimits = 2,
            tmWayne = 3,
        }

        public enum fswUpdateViewEnum
        {
            uvAll,
            uvData,
            uvResults,
            uvStatus,
            uvReferences
        }

        #endregion
        
        /// <summary>
        /// Standard .NET format strings. "F3" gives fixed-point with three decimals, so 0.12345
        /// prints as "0.123". "D" applies only to integral types and throws FormatException for a
        /// double.
        /// </summary>
        public static string fEmissivity = "F3";
        public static string fAbsorbtivity = "F3";
        public static string fMoleWeight = "F2";
        public static string fRatio = "F3";
        public static string fInteger = "D";
        public static string fComposition = "F6";

        /// <summary>
        /// Sixteen compass points, clockwise from north and 22.5 degrees apart, so index i lies at
        /// i * 22.5 degrees; the count equals WRADI.
        /// </summary>
        public static string[] WindDir = { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE",
                                           "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW"};
	}
}
