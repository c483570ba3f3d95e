/*
 * Gathers static helpers shared across the program. Numbers are turned into text and back under
 * two cultures: a fixed en-US file culture for saved data and a user-chosen screen culture for
 * display and input. InitCulture sets both providers and SetScreenFormat later swaps only the
 * screen one. Until then both are null, so the format calls fall back to the thread's current
 * culture. Other helpers read and write XML booleans and strings, do 3D vector geometry on fixed
 * axes, map style codes to drawing types, choose axis bounds and scale factors, find files near a
 * case, parse version strings and hash text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media.Media3D;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Globalization;
using System.Xml.Linq;

using Flaresim.Engineering;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public class generics
    {
        /// <summary>
        /// The file culture is always en-US with user overrides off, so saved numbers do not change
        /// with the local settings. An empty name gives en-US for the screen. A name that
        /// CultureInfo rejects throws, is caught, and also falls back to en-US.
        /// </summary>
        static public void InitCulture(string CultName)
        {
            _cultFile = new CultureInfo("en-US", false);
            try
            {
                if (CultName == "")
                {
                    _cultScreen = new CultureInfo("en-US", false);
                }
                else
                {
                    _cultScreen = new CultureInfo(CultName, false);
                }
            }
            catch
            {
                _cultScreen = new CultureInfo("en-US", false);
                new fsexFlaresimException("Unrecognised culture, using US");
            }
        }

        /// <summary>
        /// Tries the given culture first, then en-GB, then en-US. So a day-first string that fails
        /// under the given culture is read day-first before the month-first attempt.
        /// </summary>
        static public DateTime GetDateTime(string inp, IFormatProvider cult)
        {
            try
            {
                return DateTime.Parse(inp, cult);
            }
            catch     //old mozilla cult returns en-GB
            {
                try
                {
                    return DateTime.Parse(inp, new CultureInfo("en-GB", false));
                }
                catch
                {
                    try
                    {
                        return DateTime.Parse(inp, new CultureInfo("en-US", false));
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // Only for it-IT, dots are turned into colons and the string is parsed
                            // again under the given culture. Any other culture rethrows the en-US
                            // failure, and the outer catch wraps it.
                            if (cult.ToString() == "it-IT")
                            {
                                return DateTime.Parse(inp.Replace(".", ":"), cult);
                            }
                            else
                            {
                                throw ex;
                            }
                        }
                        catch (Exception e)
                        {
                            throw new fsexFlaresimException("GetDateTime Exception", e);
                        }
                    }
                }
            }
        }

        static public IFormatProvider FileFormat
        {
            get { return _cultFile; }
        }

        static public IFormatProvider ScreenFormat
        {
            get { return _cultScreen; }
        }

        /// <summary>
        /// Same fallback rules as the screen part of InitCulture; the file culture is left as it
        /// is.
        /// </summary>
        static public void SetScreenFormat(string CultName)
        {
            try
            {
                if (CultName == "")
                {
                    _cultScreen = new CultureInfo("en-US", false);
                }
                else
                {
                    _cultScreen = new CultureInfo(CultName, false);
                }
            }
            catch
            {
                _cultScreen = new CultureInfo("en-US", false);
                new fsexFlaresimException("Unrecognised culture, using US");
            }
        }

        /// <summary>
        /// UNKNOWN values show as empty text. "sigfig" is a private keyword routed to SigFig. Any
        /// other fmt is a .NET format string applied with the screen culture.
        /// </summary>
        static public string ExtendedFormatDbl(double val, string fmt)
        {
            //mask value if unknown
            if (val == Constants.Defines.UNKNOWN)
                return "";

            //format to significant figures
            if (fmt == "sigfig")
            {
                return SigFig(val);
            }

            return val.ToString(fmt, _cultScreen);
        }

        static public string ExtendedFormatInt(int val)
        {
            return val.ToString(_cultScreen);
        }

        /// <summary>
        /// Picks the decimal places from the magnitude so about four significant figures show. For
        /// example, 12.3456 takes the "#0.00" branch and gives "12.35", and 0.0005 falls through to
        /// "5.000E-04". Negative values use the same branches through Abs. Exact zero passes every
        /// threshold and reaches the "0" format.
        /// </summary>
        static public string SigFig(double val)
        {
            const double INF = 0.0000000001;    //push slightly for rounding

            //round down tiny numbers to prevent exponentials
            if (System.Math.Abs(val) < 0.00000000001)
                val = 0.0;

            // The tiny upward nudge makes a value stored just below a rounding boundary round up
            // rather than down.
            val = val * (1.0 + INF);   //for .999 rounding to 1

            //check against expoential scaling
            if (System.Math.Abs(val) > 999999.0)
                return val.ToString("0.000E+00", _cultScreen);

            if (System.Math.Abs(val) >= 1000.0)
                return val.ToString("###0", _cultScreen);

            if (System.Math.Abs(val) >= 100.0)
                return val.ToString("##0.0", _cultScreen);

            if (System.Math.Abs(val) >= 10.0)
                return val.ToString("#0.00", _cultScreen);

            if (System.Math.Abs(val) >= 1.0)
                return val.ToString("0.000", _cultScreen);

            if (System.Math.Abs(val) >= 0.1)
                return val.ToString("0.0000", _cultScreen);

            if (System.Math.Abs(val) >= 0.01)
                return val.ToString("0.00000", _cultScreen);

            if (System.Math.Abs(val) >= 0.001)
                return val.ToString("0.000000", _cultScreen);

            if (System.Math.Abs(val) == 0.0)
                return val.ToString("0", _cultScreen);


            return val.ToString("0.000E+00", _cultScreen);

        }

        /// <summary>
        /// Uses the file culture so saved text always has a '.' decimal point, whatever the screen
        /// culture is.
        /// </summary>
        static public string SaveFileValue(double val)
        {
            return val.ToString(_cultFile);
        }

        static public string SaveFileInt(int val)
        {
            return val.ToString(_cultFile);
        }

        /// <summary>
        /// Reads with the file culture, the inverse of SaveFileValue. A parse failure is rethrown
        /// as a Flaresim exception that names the offending text.
        /// </summary>
        static public double ReadFileDbl(string val)
        {
            try
            {
                return Convert.ToDouble(val, _cultFile);
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException(string.Format("Error converting {0} to number", val), e);
            }
        }

        static public int ReadFileInt(string val)
        {
            try
            {
                return Convert.ToInt32(val, _cultFile);
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException(string.Format("Error converting {0} to number", val), e);
            }
        }

        /// <summary>
        /// Parses with the screen culture, so under a comma-decimal culture "1,5" reads as 1.5. Any
        /// conversion exception is wrapped in a Flaresim exception.
        /// </summary>
        static public double ExtendedExtractDbl(string val)
        {
            try
            {
                ValidateUserInput(val, "", 30);
                return Convert.ToDouble(val, _cultScreen);
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Error converting input data to number", ex);
            }
        }

        static public int ExtendedExtractInt(string val)
        {
            try
            {
                ValidateUserInput(val, "", 30);
                return Convert.ToInt32(val, _cultScreen);
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Error converting input data to number", ex);
            }
        }

        /// <summary>
        /// Turns characters that clash with paths and key=value text into spaces and trims the
        /// ends. So "a/b" becomes "a b"; inner spaces are not collapsed.
        /// </summary>
        public static string CheckName(string NewString)
        {
            return NewString.Trim().Replace('"', ' ').
                Replace('/', ' ').
                Replace('\\', ' ').
                Replace('[', ' ').
                Replace(']', ' ').
                Replace(':', ' ').
                Replace(';', ' ').
                Replace('=', ' ').Trim();
        }

        /// <summary>
        /// Reports a problem only through the return value: the exceptions thrown inside are caught
        /// locally, so the result is false for an over-long string or a blocked character.
        /// Characters listed in strAllowSpecialChars are taken out of the blocked set first; for
        /// example, passing "()" permits brackets.
        /// </summary>
        public static bool ValidateUserInput(string inputStr, string strAllowSpecialChars = "", int maxLength = 150)
        {
            bool retval = true;

            try
            {
                inputStr.Trim();

                //Check input string length
                if (inputStr.Length > maxLength)
                {
                    retval = false;
                    throw new fsexFlaresimException(string.Format("Input string length exceed max. length ({0}) allowed.", maxLength));
                }

                //Check input string special characters - allow all special characters except few restricted ones
                string strSpecialChars = "<>'\"&%;={}()@!|\\/?#:";

                char[] specialChars;
                if (strAllowSpecialChars != "")
                {
                    //allow selected special characters as requested
                    foreach (char c in strAllowSpecialChars.ToCharArray())
                    {
                        int ind = strSpecialChars.IndexOf(c);
                        if (ind >= 0)
                            strSpecialChars = strSpecialChars.Remove(ind, 1);
                    }
                }
                specialChars = strSpecialChars.ToCharArray();

                if (inputStr.IndexOfAny(specialChars) > -1)
                {
                    retval = false;
                    throw new fsexFlaresimException(string.Format("Special characters ({0}) are not allowed.", strSpecialChars));
                }
            }
            catch
            {
                // Report error as boolean value only - not throwing error back to caller
            }

            return retval;
        }

        /// <summary>
        /// Reads "true" or "false" in any case, with spaces trimmed. A missing tag or any other
        /// text gives DefValue, and only unexpected exceptions become file errors. This accepts the
        /// "True"/"False" that SaveBoolean writes.
        /// </summary>
        public static bool ReadBoolean(XElement El, string Tag, bool DefValue)
        {
            try
            {
                XElement x = El.Element(Tag);
                if (x == null)
                {
                    return DefValue;
                }

                string st = x.Value.Trim().ToLower();
                if (st == "true")
                {
                    return true;
                }
                else if (st == "false")
                {
                    return false;
                }
                else
                {
                    return DefValue;
                }
            }
            catch (Exception e)
            {
                throw new fsexFileException(string.Format("Error reading boolean value {0}", Tag), e);
            }
        }

        /// <summary>
        /// Expects an integer flag: 1 gives true, 0 gives false and other integers give DefValue.
        /// Text that is not an integer makes Convert throw, which is rethrown as a file error.
        /// </summary>
        public static bool ReadBooleanValue(XElement El, string Tag, bool DefValue)
        {
            try
            {
                XElement x = El.Element(Tag);
                if (x == null)
                {
                    return DefValue;
                }

                int iv = Convert.ToInt32(x.Value);
                if (iv == 1)
                {
                    return true;
                }
                else if (iv == 0)
                {
                    return false;
                }
                else
                {
                    return DefValue;
                }
            }
            catch (Exception e)
            {
                throw new fsexFileException(string.Format("Error reading boolean value {0}", Tag), e);
            }
        }

        public static void SaveBoolean(XElement El, string Tag, bool Value)
        {
            XElement x = new XElement(Tag);
            if (Value)
            {
                x.Value = "True";
            }
            else
            {
                x.Value = "False";
            }

            El.Add(x);
        }

        /// <summary>
        /// A missing tag gives Default, while a present but empty tag gives an empty string.
        /// </summary>
        public static string ReadString(XElement El, string Tag, string Default)
        {
            try
            {
                XElement x = El.Element(Tag);
                if (x == null)
                {
                    return Default;
                }
                else
                {
                    return x.Value;
                }
            }
            catch (Exception e)
            {
                throw new fsexFileException(string.Format("Error reading string value {0}", Tag), e);
            }
        }

        public static string GetYesNo(bool Value)
        {
            if (Value)
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }

        /// <summary>
        /// Only "yes", trimmed and in any case, gives true; everything else gives false.
        /// </summary>
        public static bool GetYesNo(string Value)
        {
            if (Value.Trim().ToLower() == "yes")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static string GetTrueFalse(bool Value)
        {
            if (Value)
            {
                return "True";
            }
            else
            {
                return "False";
            }
        }

        /// <summary>
        /// Only "true", trimmed and in any case, gives true; everything else gives false.
        /// </summary>
        public static bool GetTrueFalse(string Value)
        {
            if (Value.Trim().ToLower() == "true")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static Vector3D VAxis { get { return _vAxis; } }
        public static Vector3D HAxis { get { return _hAxis; } }
        public static Vector3D ZAxis { get { return _zAxis; } }

        /// <summary>
        /// Atan2 of the cross-product length and the dot product gives the unsigned angle in [0,
        /// π], and the sign comes from which side of the normal the cross product points. For v1 =
        /// (1,0,0), v2 = (0,1,0) and normal (0,0,1), the result is +π/2; swapping v1 and v2 gives
        /// -π/2.
        /// </summary>
        static public double CalcAngle(Vector3D v1, Vector3D v2, Vector3D normal)
        {
            Vector3D crossvec = new Vector3D();

            //calc the angle of v1 with respect to next v2:
            //dot product takes angle between vectors
            //cross product magnitude is sine of angle
            //atan2 gives the angle with respect to the normal
            crossvec = Vector3D.CrossProduct(v1, v2);

            double ang = System.Math.Atan2(crossvec.Length, Vector3D.DotProduct(v1, v2));

            if (Vector3D.DotProduct(crossvec, normal) < 0.0)
                return -ang;
            else
                return ang;
        }

        /// <summary>
        /// Returns the unit normal from the cross product of the edges V1→V2 and V1→V3. Its
        /// direction follows the right-hand rule, so swapping V2 and V3 flips it.
        /// </summary>
        static public Vector3D PlaneNormal(Vector3D V1, Vector3D V2, Vector3D V3)
        {
            Vector3D V12;
            Vector3D V13;
            Vector3D NV;

            V12 = new Vector3D();
            V13 = new Vector3D();
            NV = new Vector3D();

            V12 = Vector3D.Subtract(V2, V1);
            V13 = Vector3D.Subtract(V3, V1);
            NV = Vector3D.CrossProduct(V12, V13);
            NV.Normalize();

            return NV;
        }

        /// <summary>
        /// Uses a fixed absolute tolerance of 1e-12.
        /// </summary>
        static public bool IsZero(double Value)
        {
            //scale not relevant because mostly used with unit vectors
            if (System.Math.Abs(Value) < 0.000000000001)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Uses the same absolute tolerance as IsZero.
        /// </summary>
        static public bool IsDifferent(double V1, double V2)
        {
            //similar to zero test
            if (System.Math.Abs(V1 - V2) > 0.000000000001)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Exact equality works because UNKNOWN is a marker value assigned directly, not a computed
        /// one.
        /// </summary>
        static public bool IsUnknown(double Value)
        {
            if (Value == Constants.Defines.UNKNOWN)
                return true;
            else
                return false;
        }

        static public bool IsNotSolved(double Value)
        {
            if (Value == -32766.0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Names outside the listed cases, "Normal" included, give Regular.
        /// </summary>
        static public FontStyle GetFontStyle(string Style)
        {
            switch (Style)
            {
                case "Bold":
                    return FontStyle.Bold;
                case "Italic":
                    return FontStyle.Italic;
                case "BoldItalic":
                    return FontStyle.Underline;
                default:
                    return FontStyle.Regular;
            }
        }

        /// <summary>
        /// Mirrors GetFontStyle, so a string written here reads back to the same style. Combined
        /// flag values and Regular give "Normal".
        /// </summary>
        static public string GetFontStyleString(FontStyle FS)
        {
            switch (FS)
            {
                case FontStyle.Bold:
                    return "Bold";
                case FontStyle.Italic:
                    return "Italic";
                case FontStyle.Underline:
                    return "BoldItalic";
                default:
                    return "Normal";
            }
        }

        /// <summary>
        /// Codes 0 to 4 map in order; any other code gives Solid.
        /// </summary>
        static public DashStyle GetDashStyle(int StyleID)
        {
            switch (StyleID)
            {
                case 0:
                    return DashStyle.Solid;
                case 1:
                    return DashStyle.Dash;
                case 2:
                    return DashStyle.Dot;
                case 3:
                    return DashStyle.DashDot;
                case 4:
                    return DashStyle.DashDotDot;
                default:
                    return DashStyle.Solid;
            }

        }

        /// <summary>
        /// Orientations not listed, like poNone, map to Normal.
        /// </summary>
        static public Receptor3D.Orientation PointOrientationTo3D(globals.fswPointOrientation Orientation)
        {
            switch (Orientation)
            {
                case globals.fswPointOrientation.poUser:
                    return Receptor3D.Orientation.User;
                case globals.fswPointOrientation.poNone:
                    return Receptor3D.Orientation.Normal;
                case globals.fswPointOrientation.poMax:
                    return Receptor3D.Orientation.Max;
                case globals.fswPointOrientation.poXY:
                    return Receptor3D.Orientation.XY;
                case globals.fswPointOrientation.poXZ:
                    return Receptor3D.Orientation.XZ;
                case globals.fswPointOrientation.poYZ:
                    return Receptor3D.Orientation.YZ;
                default:
                    return Receptor3D.Orientation.Normal;
            }
        }

        /// <summary>
        /// Picks the rounding step from the size of the value: 10000, 1000, 100, 10 or 1. Max XOR
        /// Neg chooses whether to step up, so the result always lies on the requested side of a
        /// negative input too. For example, 2345 with Max gives 3000, and -2345 with Max gives
        /// -2000. An exact multiple still moves a step: 3000 with Max gives 4000. Because 10000 is
        /// not above 10000 it uses the 1000 step and gives 11000.
        /// </summary>
        static public double AxisBound(double Input, bool Max)
        {
            //Selects a suitable axis value to contain the input value
            //All values assume a positive input value

            double RetVal;
            bool Neg = false; ;

            //offload negative cases to keep the selection rules simple
            if (Input < 0)
            {
                Neg = true;
                Input = Input * -1;
            }
            else
                Neg = false;

            int I;
            if (Input > 10000)
            {
                I = (int)(Input / 10000);
                I = (Max ^ Neg) ? ++I : I;
                RetVal = (double)I * 10000;
            }
            else
                if (Input > 1000)
                {
                    I = (int)(Input / 1000);
                    I = (Max ^ Neg) ? ++I : I;
                    RetVal = (double)I * 1000;
                }
                else
                    if (Input > 100)
                    {
                        I = (int)(Input / 100);
                        I = (Max ^ Neg) ? ++I : I;
                        RetVal = (double)I * 100;
                    }
                    else
                        if (Input > 10)
                        {
                            I = (int)(Input / 10);
                            I = (Max ^ Neg) ? ++I : I;
                            RetVal = (double)I * 10;
                        }
                        else
                        {
                            I = (int)(Input);
                            I = (Max ^ Neg) ? ++I : I;
                            RetVal = (double)I * 1;
                        }


            //reverse to negative if required
            if (Neg)
                return RetVal * -1;
            else
                return RetVal;
        }

        /// <summary>
        /// Does nothing if the dialog is cancelled. Otherwise it overwrites the chosen file with
        /// one line per list item, using each item's ToString.
        /// </summary>
        static public void SaveItems(ListBox TheList)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            //comon options
            sfd.Title = "Save Items";
            sfd.InitialDirectory = fswFlaresim.UserFolderPath;
            sfd.Filter = "Text (*.txt)|*.txt";
            sfd.OverwritePrompt = true;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                StreamWriter sw = new StreamWriter(sfd.FileName, false);

                foreach (var v in TheList.Items)
                {
                    sw.WriteLine(v.ToString());
                }

                sw.Close();
            }
        }

        /// <summary>
        /// Looks first at Target as given, then for its bare file name in the case folder, then in
        /// each parent folder of the case path. For a case path "C:\a\b\case.fsw" and a Target
        /// ending in "\data.txt", it tries "C:\a\b\data.txt", then "C:\a\data.txt", then
        /// "C:\data.txt". It returns "" when nothing exists or the Target is null or empty.
        /// </summary>
        public static string SearchForFile(fswCase TheCase, string Target)
        {
            if (Target == null || Target == "")
                return "";

            //look for name exactly
            if (new FileInfo(Target).Exists) return Target;

            //construct just the FILE name, omitting current folder
            string RetPath = Target;

            // Substring from the last backslash keeps the backslash, so RetPath always starts with
            // '\' and can be appended straight to a folder.
            int Found = RetPath.LastIndexOf('\\');
            if (Found < 0)
                RetPath = "\\" + RetPath;
            else
                RetPath = RetPath.Substring(Found).Trim();

            //look in the case folder
            string ResPath = TheCase.FolderName + RetPath;

            if (new FileInfo(ResPath).Exists) return ResPath;

            //move up folder tree
            string FolSearch = TheCase.CasePath;

            while (true)
            {
                Found = FolSearch.LastIndexOf('\\');
                if (Found < 0) break;

                ResPath = FolSearch.Substring(0, Found).Trim() + RetPath;

                if (new FileInfo(ResPath).Exists) return ResPath;

                //search next level
                FolSearch = FolSearch.Substring(0, Found);
            }

            //could not find the file
            return "";
        }

        /// <summary>
        /// Divides by ten until both values are at most about 1000 and returns the total factor.
        /// For x = 25000 and y = 10 it passes twice and returns 0.01. Values already small give 1.
        /// </summary>
        static public float MaxFactor(double x, double y)
        {
            float scale = 1.0F;

            while (x > 1000.01 || y > 1000.01)
            {
                x *= 0.1F;
                y *= 0.1F;
                scale *= 0.1F;
            }

            return scale;
        }

        static public int ParseVersion(string Version)
        {
            //Version is a string with full number format 1.9.60.1 but
            //interpretation is different
            //convert version format to integer YYLLS - year-level-sequence
            if (string.IsNullOrWhiteSpace(Version)) return 0;
            int Idx = -1;

            int Result = 0;
            int R1 = 0;
            int Seq = 0;

            //YY
            string S1 = "";
            Idx = Version.IndexOf(".");
            if (Idx > 0)
            {
                if (!int.TryParse(Version.Substring(0, Idx), out R1))
                    return 0;
                Result = R1 * 10000;
                S1 = Version.Substring(Idx + 1);
            }

            //LL
            Idx = S1.IndexOf(".");
            if (Idx > 0)
            {
                if (!int.TryParse(S1.Substring(0, Idx), out R1))
                    return 0;
                Result += R1 * 100;
                S1 = S1.Substring(Idx + 1);
            }

            //S
            Idx = S1.IndexOf(".");
            if (Idx > 0)
            {
                S1 = S1.Substring(0, Idx);
            }

            if (!int.TryParse(S1, out R1))
                return 0;

            //check for invalid sequence number beyond limit
            Seq = System.Math.Min(99, R1);

            Result += Seq;

            return Result;
        }

        /// <summary>
        /// Cycles through ten colours by Idx modulo 10. A negative Idx gives a negative remainder
        /// and lands on Bisque.
        /// </summary>
        static public Color GetAColor(int Idx)
        {
            switch (Idx % 10)
            {
                case 0:
                    return Color.Red;
                case 1:
                    return Color.LimeGreen;
                case 2:
                    return Color.Blue;
                case 3:
                    return Color.Orange;
                case 4:
                    return Color.Turquoise;
                case 5:
                    return Color.Violet;
                case 6:
                    return Color.DarkGoldenrod;
                case 7:
                    return Color.Green;
                case 8:
                    return Color.Purple;
                case 9:
                    return Color.Pink;
                default:
                    return Color.Bisque;
            }
        }

        /// <summary>
        /// A comparer that puts UNKNOWN values after every known value when sorting ascending.
        /// </summary>
        static public int SortDouble(double V1, double V2)
        {
            //treat UNKNOWN as larger
            if (IsUnknown(V1) && IsUnknown(V2)) return 0;
            if (IsUnknown(V1)) return 1;
            if (IsUnknown(V2)) return -1;
            return V1.CompareTo(V2);
        }

        /// <summary>
        /// Rounds by formatting to at most NDec optional decimals and parsing the text back. For
        /// example, 3.14159 with NDec 2 gives 3.14. Both steps use the current culture, so the
        /// round trip agrees on the separator. Counts outside 0 to 9 use three decimals.
        /// </summary>
        static public double SetDecimals(double InVal, int NDec)
        {
            //set decimal places for view output
            string S1;
            switch (NDec)
            {
                case 0:
                    S1 = string.Format("{0:0}", InVal);
                    break;
                case 1:
                    S1 = string.Format("{0:0.#}", InVal);
                    break;
                case 2:
                    S1 = string.Format("{0:0.##}", InVal);
                    break;
                case 3:
                    S1 = string.Format("{0:0.###}", InVal);
                    break;
                case 4:
                    S1 = string.Format("{0:0.####}", InVal);
                    break;
                case 5:
                    S1 = string.Format("{0:0.#####}", InVal);
                    break;
                case 6:
                    S1 = string.Format("{0:0.######}", InVal);
                    break;
                case 7:
                    S1 = string.Format("{0:0.#######}", InVal);
                    break;
                case 8:
                    S1 = string.Format("{0:0.########}", InVal);
                    break;
                case 9:
                    // The '0' before the point keeps the leading zero, so zero formats as "0".
                    S1 = string.Format("{0:0.#########}", InVal);
                    break;
                default:
                    S1 = string.Format("{0:0.###}", InVal);
                    break;
            }

            return Convert.ToDouble(S1);
        }

        /// <summary>
        /// Offsets the window by 80 pixels right and down from the main window's top-left corner.
        /// </summary>
        public static void SetWindowLocation(Form Win)
        {
            Point NewPoint = new Point(fswFlaresim.MainWindow.Location.X, fswFlaresim.MainWindow.Location.Y);
            NewPoint.X += 80;
            NewPoint.Y += 80;
            Win.Location = NewPoint;
        }

        /// <summary>
        /// Opens the local machine hive and checks the Install value of the first subkey starting
        /// with "v3.5". Only the first such subkey decides the result.
        /// </summary>
        public static bool CheckNet3_5()
        {
            using (Microsoft.Win32.RegistryKey Key = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, "")
                        .OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                foreach (string Key_Entry in Key.GetSubKeyNames())
                {
                    if (Key_Entry.StartsWith("v3.5"))
                    {
                        if (Key.OpenSubKey(Key_Entry).GetValue("Install", "").ToString() == "1")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Rounds to three decimals with midpoints away from zero, not the default to-even
        /// rounding, then narrows to float.
        /// </summary>
        public static float PRound(double Value)
        {
            return ((float)System.Math.Round(Value, 3, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// A point counts as null when either coordinate holds the UNKNOWN marker.
        /// </summary>
        public static bool IsNullPoint(PointF ThePoint)
        {
            if (IsUnknown(ThePoint.X) || IsUnknown(ThePoint.Y))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Strips the folder and then the last extension. For example, "C:\dir\file.name.txt" gives
        /// "file.name", and a name with no dot is returned unchanged.
        /// </summary>
        public static string JustName(string Value)
        {
            int Idx = Value.LastIndexOf("\\");
            string Par = (Idx < 0) ? Value : Value.Substring(Idx + 1).Trim();

            Idx = Par.LastIndexOf(".");
            if (Idx >= 0)
                return Par.Substring(0, Idx);
            else
                return Par;
        }

        /// <summary>
        /// Encodes with the system default code page and returns the 16-byte MD5 digest as 32
        /// lowercase hex characters. Non-ASCII input can therefore hash differently on machines
        /// with different code pages.
        /// </summary>
        public static string VersionHash(string Value)
        {
            //Creates MD5 hash string for version checking
            byte[] data = System.Text.Encoding.Default.GetBytes(Value);
            byte[] result = MD5.Create().ComputeHash(data);

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < result.Length; i++)
            {
                sb.Append(String.Format("{0:x2}", result[i]));
            }

            return (sb.ToString());
        }

        //private fields
        static private IFormatProvider _cultFile;
        /// <summary>
        /// Null until InitCulture or SetScreenFormat runs.
        /// </summary>
        static private IFormatProvider _cultScreen;
        /// <summary>
        /// HAxis points along negative X, VAxis along positive Y and ZAxis along positive Z.
        /// </summary>
        static private Vector3D _hAxis = new Vector3D(-1, 0, 0);
        static private Vector3D _vAxis = new Vector3D(0, 1, 0);
        static private Vector3D _zAxis = new Vector3D(0, 0, 1);
    }
}
