/*
 * Builds report charts for a tip, computes purge gas flows and velocities, keeps paired flow
 * quantities in step, and refreshes per-tip settings from the case. CreateFlameShape3D fills a 3D
 * point chart from stack, tip and flame coordinates. GenerateAndSavePlots renders that chart, a
 * noise chart and three 2D flame views to JPEG files, adding each file name to the tip's XML
 * element. UpdatePurgeCalcs takes purge fluid properties and the active environment, derives a
 * density and a flow area, and fills the purge results through CalcBuoyancyFactor, CalcHUSAVel and
 * CalcRedHUSAVel. The Sync methods convert between the tip fluids' flow quantities, and the
 * dynamics methods copy the primary fluid's temperature, MW and LHV into the dynamics input
 * arrays, clearing results when any entry changed.
 */
using Flaresim.ErrorHandling;
using Flaresim.FlaresimThermo;
using Flaresim.Engineering;
using System;
using System.Collections;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1Chart3D;
using System.Xml.Linq;
using fgen = Flaresim.generics;
using System.Drawing;
using System.Drawing.Imaging;

namespace Flaresim
{
    /// <summary>
    /// Summary description for fswTip.
    /// </summary>
    public partial class fswTip : fswObj, ICaseStudy
    {
        /// <summary>
        /// Creates the flame shape
        /// </summary>
        /// <param name="TheChart"></param>
        public void CreateFlameShape3D(C1Chart3D TheChart)
        {
            // Reset removes earlier content. The three styles added next are set up by index 0 to
            // 2 further down, one for each series that may be added.
            TheChart.Reset();

            TheChart.ChartGroups.ChartStyles.AddNewStyle();
            TheChart.ChartGroups.ChartStyles.AddNewStyle();
            TheChart.ChartGroups.ChartStyles.AddNewStyle();

            // Fixed point counts: the stack is drawn as 100 interpolated points, the stack-to-tip
            // segment as 25, and each flame segment between two successive flame points as 25.
            int stackSize = 100;
            int tipSize = 25;
            int tipWidth = 25;
            Chart3DDataSetPoint ipNoise = new Chart3DDataSetPoint();
            Chart3DPoint[] pointsF;

            // The flame array has (FlameShapeSize + 1) * 25 slots, so a size of 10 gives 275. With
            // a size of zero or less, a two-element array is made, and it is never added to the
            // chart because of the guard before AddSeries.
            if (FlameShapeSize > 0)
            {
                pointsF = new Chart3DPoint[(FlameShapeSize + 1) * tipWidth];
            }
            else
            {
                pointsF = new Chart3DPoint[2];
            }
            Chart3DPoint[] pointsS = new Chart3DPoint[stackSize];
            Chart3DPoint[] pointsT = new Chart3DPoint[tipSize];

            double xi, yi, zi, xf, yf, zf, x, y, z;
            // The extremes start at plus or minus 1e10 so the first real coordinate replaces them.
            // If neither the stack base nor any flame point is read, they stay at these values.
            double maxX = -10000000000;
            double minX = 10000000000;
            double maxY = -10000000000;
            double minY = 10000000000;
            double maxZ = -10000000000;
            double minZ = 10000000000;

            fswStack theStack = OnStack;
            // Stack and tip points are built only when a stack is attached and its length is
            // known.
            if ((theStack != null) && (!theStack.Length.IsUnknown))
            {
                xi = theStack.BaseLocation.AbsX.InterfaceValue;
                maxX = xi > maxX ? xi : maxX;
                minX = xi < minX ? xi : minX;
                yi = theStack.BaseLocation.AbsY.InterfaceValue;
                maxY = yi > maxY ? yi : maxY;
                minY = yi < minY ? yi : minY;
                zi = theStack.BaseLocation.AbsZ.InterfaceValue;
                maxZ = zi > maxZ ? zi : maxZ;
                minZ = zi < minZ ? zi : minZ;
                xf = theStack.EndOfStack.AbsX.InterfaceValue;
                yf = theStack.EndOfStack.AbsY.InterfaceValue;
                zf = theStack.EndOfStack.AbsZ.InterfaceValue;
                for (int i = 0; i < stackSize; i++)
                {
                    // The step divides by stackSize + 1, so the last point (i = 99) lies 99/101 of
                    // the way along and the end point itself is not drawn. For example, base z = 0
                    // and end z = 101 give z = 0, 1, ..., 99.
                    x = (xi) + i * (xf - xi) / (stackSize + 1);
                    y = (yi) + i * (yf - yi) / (stackSize + 1);
                    z = (zi) + i * (zf - zi) / (stackSize + 1);
                    pointsS[i] = new Chart3DPoint(x, y, z);
                }

                // The segment runs from the stack end toward the tip end. Only the X parts are
                // tested for unknown, and the Y and Z values are read with them.
                if (!theStack.EndOfStack.AbsX.IsUnknown && !TipEndX.IsUnknown)
                {
                    xi = theStack.EndOfStack.AbsX.InterfaceValue;
                    yi = theStack.EndOfStack.AbsY.InterfaceValue;
                    zi = theStack.EndOfStack.AbsZ.InterfaceValue;
                    xf = TipEndX.InterfaceValue;
                    yf = TipEndY.InterfaceValue;
                    zf = TipEndZ.InterfaceValue;
                    for (int i = 0; i < tipSize; i++)
                    {
                        x = (xi) + i * (xf - xi) / (tipSize + 1);
                        y = (yi) + i * (yf - yi) / (tipSize + 1);
                        z = (zi) + i * (zf - zi) / (tipSize + 1);
                        pointsT[i] = new Chart3DPoint(x, y, z);
                    }
                }
            }

            // Each pair of flame points i and i+1 gives 25 points from i toward i+1, stored at i *
            // 25 + j. Both ends of each pair update the extremes. For FlameShapeSize 10, segments
            // 0 to 8 fill slots 0 to 224.
            for (int i = 0; i < FlameShapeSize - 1; i++)
            {
                xi = GetFlameX(i).InterfaceValue;
                maxX = xi > maxX ? xi : maxX;
                minX = xi < minX ? xi : minX;
                yi = GetFlameY(i).InterfaceValue;
                maxY = yi > maxY ? yi : maxY;
                minY = yi < minY ? yi : minY;
                zi = GetFlameZ(i).InterfaceValue;
                maxZ = zi > maxZ ? zi : maxZ;
                minZ = zi < minZ ? zi : minZ;

                xf = GetFlameX(i + 1).InterfaceValue;
                maxX = xf > maxX ? xf : maxX;
                minX = xf < minX ? xf : minX;
                yf = GetFlameY(i + 1).InterfaceValue;
                maxY = yf > maxY ? yf : maxY;
                minY = yf < minY ? yf : minY;
                zf = GetFlameZ(i + 1).InterfaceValue;
                maxZ = zf > maxZ ? zf : maxZ;
                minZ = zf < minZ ? zf : minZ;

                for (int j = 0; j < tipWidth; j++)
                {
                    x = (xi) + j * (xf - xi) / (tipWidth + 1);
                    y = (yi) + j * (yf - yi) / (tipWidth + 1);
                    z = (zi) + j * (zf - zi) / (tipWidth + 1);
                    pointsF[i * tipWidth + j] = new Chart3DPoint(x, y, z);
                }
            }

            TheChart.BackColor = Color.White;

            // All three styles draw spheres without connecting lines. Style 0 is gold, styles 1
            // and 2 are black, and style 2 has a wider outline.
            TheChart.ChartGroups.ChartStyles[0].LineStyle.Pattern = LinePatternEnum.None;
            TheChart.ChartGroups.ChartStyles[0].SymbolStyle.Shape = SymbolShapeEnum.Sphere;
            TheChart.ChartGroups.ChartStyles[0].SymbolStyle.Color = Color.Gold;

            TheChart.ChartGroups.ChartStyles[1].LineStyle.Pattern = LinePatternEnum.None;
            TheChart.ChartGroups.ChartStyles[1].SymbolStyle.Shape = SymbolShapeEnum.Sphere;
            TheChart.ChartGroups.ChartStyles[1].SymbolStyle.Color = Color.Black;

            TheChart.ChartGroups.ChartStyles[2].LineStyle.Pattern = LinePatternEnum.None;
            TheChart.ChartGroups.ChartStyles[2].SymbolStyle.Shape = SymbolShapeEnum.Sphere;
            TheChart.ChartGroups.ChartStyles[2].SymbolStyle.Color = Color.Black;
            TheChart.ChartGroups.ChartStyles[2].SymbolStyle.OutlineWidth = 5;

            // Series are added in the order flame, stack, tip. The flame series is left out when
            // there are no flame points.
            if (FlameShapeSize > 0)
            {
                ipNoise.AddSeries(pointsF);
            }
            ipNoise.AddSeries(pointsS);
            ipNoise.AddSeries(pointsT);

            // generics.AxisBound is passed true for each upper bound and false for each lower
            // bound.
            maxX = generics.AxisBound(maxX, true);
            minX = generics.AxisBound(minX, false);
            maxY = generics.AxisBound(maxY, true);
            minY = generics.AxisBound(minY, false);
            maxZ = generics.AxisBound(maxZ, true);
            minZ = generics.AxisBound(minZ, false);

            double xRange = maxX - minX;
            double yRange = maxY - minY;

            // When one horizontal range is under a tenth of the other, the narrow axis gets the
            // wide axis's span, centred on its own midpoint. For example, x 0..10 and y 0..200
            // give a ratio of 0.05, so maxX = (int)(5 + 100) = 105 and minX = -95. A zero yRange
            // makes the first ratio infinite, so the Y branch can then run. When both ranges are
            // zero, both ratios are NaN, both tests fail and nothing changes.
            if (xRange / yRange < 0.1)
            {
                maxX = (int)((maxX + minX) / 2 + yRange / 2);
                minX = maxX - yRange;
            }
            else if (yRange / xRange < 0.1)
            {
                maxY = (int)((maxY + minY) / 2 + xRange / 2);
                minY = maxY - xRange;
            }

            // The whole point set goes into chart group 0 as a point chart.
            TheChart.ChartGroups[0].ChartData.Set = ipNoise;
            TheChart.ChartGroups[0].ChartType = Chart3DTypeEnum.Point;
            TheChart.ChartGroups[0].Elevation.IsMeshed = true;

            // Each axis uses the fixed bounds computed above instead of automatic scaling. X is
            // labelled Northing, Y Easting and Z Elevation, each in the interface length unit.
            Chart3DAxis chartX = TheChart.ChartArea.AxisX;
            chartX.AutoMax = false;
            chartX.AutoMin = false;
            chartX.Max = maxX;
            chartX.Min = minX;
            chartX.Text = "Northing [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
            chartX.AnnoFormat = C1.Win.C1Chart3D.FormatEnum.Generic;

            Chart3DAxis chartY = TheChart.ChartArea.AxisY;
            chartY.AutoMax = false;
            chartY.AutoMin = false;
            chartY.Max = maxY;
            chartY.Min = minY;
            chartY.Text = "Easting [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
            chartY.AnnoFormat = C1.Win.C1Chart3D.FormatEnum.Generic;

            Chart3DAxis chartZ = TheChart.ChartArea.AxisZ;
            chartZ.AutoMax = false;
            chartZ.AutoMin = false;
            chartZ.Max = maxZ;
            chartZ.Min = minZ;
            chartZ.Text = "Elevation [" + fswFlaresim.UnitMgr.Length.InterfaceUnit.Symbol + "]";
            chartZ.AnnoFormat = C1.Win.C1Chart3D.FormatEnum.Generic;
        }

        /// <summary>
        /// Generates charts and puts them in project folder
        /// </summary>
        /// <param name="El">Reference to Tip XML Node</param>
        /// <param name="FolderName">Report folder name</param>
        public void GenerateAndSavePlots(XElement El, string FolderName)
        {
            // The name cleaned by generics.CheckName is used in every file name and XML value
            // below.
            string cleanName = generics.CheckName(Name);

            // Each chart follows the same steps: build it, save it as a JPEG of globals.ImageWidth
            // by globals.ImageHeight into FolderName, then add an element whose text is the bare
            // file name without the folder.
            C1Chart chartOutOfPlane = new C1Chart();
            CreateNoiseChart(chartOutOfPlane);
            string chartOutOfPlaneName = FolderName + "\\TPChart " + cleanName + ".jpg";
            chartOutOfPlane.SaveImage(chartOutOfPlaneName, ImageFormat.Jpeg, new Size(globals.ImageWidth, globals.ImageHeight));
            XElement chartOutOfPlaneEl = new XElement("NoiseChart", "TPChart " + cleanName + ".jpg");
            El.Add(chartOutOfPlaneEl);

            C1Chart3D chartFlameShape = new C1Chart3D();
            CreateFlameShape3D(chartFlameShape);
            string chartFlameShapeName = FolderName + "\\TF3DChart " + cleanName + ".jpg";
            chartFlameShape.SaveImage(chartFlameShapeName, ImageFormat.Jpeg, new Size(globals.ImageWidth, globals.ImageHeight));
            XElement chartFlameShapeEl = new XElement("FlameShape3DChart", "TF3DChart " + cleanName + ".jpg");
            El.Add(chartFlameShapeEl);


            C1Chart chartF3 = new C1Chart();
            // CreateFlameShape2D is called with 2, 3 and 4 in turn. Each call gets a new C1Chart
            // assigned to the same variable, with its own file prefix and element name.
            CreateFlameShape2D(chartF3, 2);
            string chartF3Name = FolderName + "\\TFNEChart " + cleanName + ".jpg";
            chartF3.SaveImage(chartF3Name, ImageFormat.Jpeg, new Size(globals.ImageWidth, globals.ImageHeight));
            XElement chartF3El = new XElement("FlameShape2DNEChart", "TFNEChart " + cleanName + ".jpg");
            El.Add(chartF3El);

            chartF3 = new C1Chart();
            CreateFlameShape2D(chartF3, 3);
            chartF3Name = FolderName + "\\TFNElChart " + cleanName + ".jpg";
            chartF3.SaveImage(chartF3Name, ImageFormat.Jpeg, new Size(globals.ImageWidth, globals.ImageHeight));
            chartF3El = new XElement("FlameShape2DNElChart", "TFNElChart " + cleanName + ".jpg");
            El.Add(chartF3El);

            chartF3 = new C1Chart();
            CreateFlameShape2D(chartF3, 4);
            chartF3Name = FolderName + "\\TFEElChart " + cleanName + ".jpg";
            chartF3.SaveImage(chartF3Name, ImageFormat.Jpeg, new Size(globals.ImageWidth, globals.ImageHeight));
            chartF3El = new XElement("FlameShape2DEElChart", "TFEElChart " + cleanName + ".jpg");
            El.Add(chartF3El);


        }

        /// <summary>
        /// Returns without changing any result after a licence exception, for a WellTest tip, or
        /// when there is no active environment. A purge fluid that cannot be found clears the
        /// results and throws.
        /// </summary>
        public void UpdatePurgeCalcs()
        {
            double purgeMW, purgePC, purgeTC;
            fswFluid purgeFluid = null;

            //check licensing
            int thermoMode = 0;
            // thermoMode is fixed at 0, so this block always runs. The method goes on only when
            // CheckLicense returns true and leaves licMode at 192. Every other outcome sets stop
            // to false, and the exception thrown is caught below, so the method returns.
            bool stop = true;
            if (thermoMode == 0)
            {
                try
                {
                    int licMode = 5;
                    if (Flaresim.FlaresimThermo.thermoVMGIface.CheckLicense(ref licMode, 12, false))
                    {
                        if (licMode != 192)
                        {
                            stop = false;
                        }
                    }
                    else
                    {
                        stop = false;
                    }
                    if (!stop)
                    {
                        throw new fsexFlaresimException(
                            String.Format("A valid Flaresim license is required to run.")
                            );
                    }
                }
                catch (System.Exception)
                {//quietly exit on exception
                    return;
                }
            }
            if (_tipType.Value == "WellTest")
                return;

            // Nitrogen and Methane use fixed molecular weight, PC and TC values. Any other name is
            // looked up among the case's fluids and read in calculation units.
            if (_purgeFluid.Value == "Nitrogen")
            {
                purgeMW = 28.013;
                purgePC = 3.394370117E6;
                purgeTC = 126.194000244;
            }
            else if (_purgeFluid.Value == "Methane")
            {
                purgeMW = 16.043;
                purgePC = 4.640680176E6;
                purgeTC = 190.699005127;
            }
            else
            {
                purgeFluid = GetCase().Fluids.GetFluidName(_purgeFluid.Value);
                if (purgeFluid == null)
                {
                    ClearPurgeResults(null);
                    throw new fsexFlaresimException(String.Format("Purge Fluid {0} not found", _purgeFluid));
                }
                purgeMW = purgeFluid.MoleWt.CalculationValue; //lb/lb-mol
                purgePC = purgeFluid.PC.CalculationValue;  //Pa
                purgeTC = purgeFluid.TC.CalculationValue;  //K
            }
            fswEnvironment env = GetCase().CalcOptions.ActiveEnvironment;
            if (env == null)
            {
                return;
            }
            double temp = env.Temperature.CalculationValue; //K
            // Purge gas density is evaluated at the active environment's pressure and temperature
            // from the purge MW, PC and TC.
            double fluidDensity = Flaresim.FlaresimThermo.thermoBase.MassDensityFlaresim(env.Pressure.CalculationValue, purgeMW, temp, purgePC, purgeTC, false);

            // The area basis chooses the flow area. A basis value matching none of the three
            // leaves the area at 0, so the fixed-velocity flow becomes 0 and the divisions by area
            // give infinity or NaN in double arithmetic.
            double area = 0;
            if (_purgeAreaBasis.Value == "Stack")
            {
                // Circle area pi/4 * d^2. For example, d = 0.5 gives about 0.196.
                area = (System.Math.PI / 4.0) * System.Math.Pow(_riserDiameter.CalculationValue, 2);
            }
            else if (_purgeAreaBasis.Value == "Seal")
            {
                // The seal diameter is the tip diameter or the riser diameter, chosen by
                // _sealDiamBasis. EngineeringSupport.CalcSealArea turns the seal type and that
                // diameter into an area.
                double sealDiam = _sealDiamBasis.Value == "Tip" ? _diameter.Value : _riserDiameter.Value;
                area = EngineeringSupport.CalcSealArea(_sealType.Value, sealDiam);
            }
            else if (_purgeAreaBasis.Value == "Tip")
            {
                area = (System.Math.PI / 4.0) * System.Math.Pow(_diameter.CalculationValue, 2);
            }

            // Mass flow = velocity * area * density. For example, 0.01 * 0.196 * 1.2 gives about
            // 0.00236.
            _purgeFixVelCalcFlow.CalculationValue = _purgeFixedVel.CalculationValue * area * fluidDensity;

            // A fixed volumetric flow Q gives mass flow Q * density and velocity Q / area.
            _purgeFixVolFlowCalcFlow.CalculationValue = _purgeFixedVolFlow.CalculationValue * fluidDensity;
            _purgeFixVolFlowCalcVel.CalculationValue = _purgeFixedVolFlow.CalculationValue / area;

            double minBf;
            // The floor for the buoyancy factor depends on whether the environment wind speed is
            // below 0.1 in calculation units.
            if (env.WindSpeed.CalculationValue < 0.1)
            {
                minBf = 1.067; //fc average 2 - 2 mph
            }
            else
            {
                minBf = 1.707; //fc average 2 - 8 mph
            }
            double specificGravBf;
            // A case fluid gets the composition-based factor. A built-in fluid uses exp(0.065 *
            // (28.96 - MW)): methane (16.043) gives about 2.32, and nitrogen (28.013) gives about
            // 1.064, which the floor then raises to 1.067 or 1.707.
            if (purgeFluid != null)
            {
                specificGravBf = CalcBuoyancyFactor(purgeFluid, true);
            }
            else
            {
                specificGravBf = System.Math.Exp(0.065 * (28.96 - purgeMW));
            }
            if (specificGravBf < minBf)
            {
                specificGravBf = minBf;
            }

            // HUSA results are marked unknown unless both the height and the O2 input are known.
            if ((_purgeHUSAHeight.IsUnknown) || (_purgeHUSAO2.IsUnknown))
            {
                _purgeHUSACalcVel.CalculationValue = Constants.Defines.UNKNOWN;
                _purgeHUSACalcFlow.CalculationValue = Constants.Defines.UNKNOWN;
            }
            else
            {
                _purgeHUSACalcVel.CalculationValue = CalcHUSAVel(specificGravBf, area);
                // The velocity just stored is read back to form mass flow = velocity * area *
                // density.
                _purgeHUSACalcFlow.CalculationValue = _purgeHUSACalcVel.Value * area * fluidDensity;
            }

            // For case fluids, the reduced HUSA recomputes the factor with the signed method.
            // Built-in fluids keep the factor computed above. The floor is applied again either
            // way.
            if (purgeFluid != null)
            {
                specificGravBf = CalcBuoyancyFactor(purgeFluid, false);
            }
            if (specificGravBf < minBf)
            {
                specificGravBf = minBf;
            }
            _purgeRedHUSACalcVel.CalculationValue = CalcRedHUSAVel(specificGravBf, area);
            _purgeRedHUSACalcFlow.CalculationValue = _purgeRedHUSACalcVel.Value * area * fluidDensity;
        }

        /// <summary>
        /// With a composition, sums MF^0.65 times a per-component factor. For a mass basis, each
        /// mass fraction becomes a mole fraction via fluid MW / component MW: for example, 0.5 * 20
        /// / 16 = 0.625. The base method uses exp(0.065 * (28.96 - MW)). The other method uses
        /// exp(0.065 * |28.96 - MW|), negated for MW above 28.96 and limited to no less than
        /// -6.586. Without a composition, baseMethod is ignored and a formula in MW alone is
        /// returned. For example, MW 28.96 gives 6.25 * 0.25 = 1.5625.
        /// </summary>
        private double CalcBuoyancyFactor(fswFluid PF, bool baseMethod)
        {
            if (PF.HasComposition)
            {
                double sum = 0;

                foreach (fswComposition.fswX fX in PF.Composition.CompList)
                {
                    double MW = fX.Comp.MoleWt.CalculationValue;
                    double MF;
                    if (PF.Composition.CompositionBasis == globals.fswBasis.bMass)
                    {
                        MF = fX.Frac.CalculationValue * PF.MoleWt.CalculationValue / MW;
                    }
                    else
                    {
                        MF = fX.Frac.CalculationValue;
                    }

                    if (baseMethod)
                    {
                        sum += System.Math.Pow(MF, 0.65) * System.Math.Exp(0.065 * (28.96 - MW));
                    }
                    else
                    {
                        double specGrav = System.Math.Exp(0.065 * System.Math.Abs(28.96 - MW));
                        if (MW > 28.96)
                        {
                            specGrav *= -1;
                        }
                        if (specGrav < -6.586) //from API paper
                        {
                            specGrav = -6.586;
                        }
                        sum += System.Math.Pow(MF, 0.65) * specGrav;
                    }
                }
                return sum;
            }
            // No composition, use specGrav method
            return 6.25 * (1.0 - 0.75 * System.Math.Pow(PF.MoleWt.CalculationValue / 28.96, 1.5));
        }

        /// <summary>
        /// The O2 input is scaled by 100 before use, and the diameter and height are divided by
        /// globals.m_in and globals.ft_m. Flow grows with diameter^3.46 and ln(20.9 / O2) / height,
        /// and the velocity is flow / Area. An O2 of zero makes the log infinite, and an O2 at or
        /// above 20.9 gives a flow of zero or below.
        /// </summary>
        private double CalcHUSAVel(double Bf, double Area)
        {
            double o2 = _purgeHUSAO2.CalculationValue * 100;
            double diameter = _riserDiameter.CalculationValue / globals.m_in;
            double height = _purgeHUSAHeight.CalculationValue / globals.ft_m;
            double newFlow = ((0.0706800) * System.Math.Pow(diameter, 3.46)) * ((1.0 / height) * System.Math.Log(20.9 / o2)) * (Bf) * 7.86579072E-6;
            double newVel = newFlow / Area;
            return newVel;
        }

        /// <summary>
        /// Same diameter^3.46 scaling as CalcHUSAVel, with a smaller constant and no height or O2
        /// term, so the result depends only on riser diameter, Bf and Area.
        /// </summary>
        private double CalcRedHUSAVel(double Bf, double Area)
        {
            double diameter = _riserDiameter.CalculationValue / globals.m_in;
            double newFlow = (0.0035280 * System.Math.Pow(diameter, 3.46)) * Bf * 7.86579072E-6;
            double newVel = newFlow / Area;
            return newVel;
        }

        /// <summary>
        /// Marks all seven purge results unknown and refreshes the results view. Sender is not
        /// read, so the null passed by UpdatePurgeCalcs is accepted.
        /// </summary>
        public void ClearPurgeResults(dimnumber Sender)
        {
            _purgeFixVelCalcFlow.CalculationValue = Constants.Defines.UNKNOWN;
            _purgeFixVolFlowCalcVel.CalculationValue = Constants.Defines.UNKNOWN;
            _purgeFixVolFlowCalcFlow.CalculationValue = Constants.Defines.UNKNOWN;
            _purgeHUSACalcVel.CalculationValue = Constants.Defines.UNKNOWN;
            _purgeHUSACalcFlow.CalculationValue = Constants.Defines.UNKNOWN;
            _purgeRedHUSACalcVel.CalculationValue = Constants.Defines.UNKNOWN;
            _purgeRedHUSACalcFlow.CalculationValue = Constants.Defines.UNKNOWN;
            UpdateView(this, globals.fswUpdateViewEnum.uvResults);
        }
        #region Flow

        /// <summary>
        /// Sender is matched by reference against the four flow fields, and only the matching
        /// counterpart's DefaultedValue is written. For the primary fluid, a mass change updates
        /// _bblFlow (mass / StdDensity) for a "Welltest API" fluid and the mole flow (mass / MW)
        /// for any other. For example, mass 100 and MW 20 give mole flow 5. A Sender matching none
        /// of the four changes nothing.
        /// </summary>
        public void SyncMassMole(dimnumber Sender)
        {
            if (Sender == _massFlow[0])
            {
                if (_tipFluid[0] != null)
                {
                    if (_tipFluid[0].ThermoMethod.Value == "Welltest API")
                    {
                        // Relies on ThermoObject being a thermoWelltest whenever ThermoMethod is
                        // "Welltest API"; the cast throws otherwise.
                        thermoWelltest TWF = (thermoWelltest)_tipFluid[0].ThermoObject;
                        if (TWF.StdDensity.IsUnknown)
                        {
                            _bblFlow.DefaultedValue = Constants.Defines.UNKNOWN;
                            return;
                        }
                        else
                        {
                            _bblFlow.DefaultedValue = _massFlow[0].Value / TWF.StdDensity.Value;
                            return;
                        }
                    }
                    else
                    {
                        if (_tipFluid[0].MoleWt.IsUnknown)
                        {
                            _moleFlow[0].DefaultedValue = Constants.Defines.UNKNOWN;
                            return;
                        }
                        else
                        {
                            _moleFlow[0].DefaultedValue = _massFlow[0].Value / _tipFluid[0].MoleWt.Value;
                            return;
                        }
                    }
                }
                else
                {
                    // Without a primary fluid, both _bblFlow and the molar flow become unknown.
                    _bblFlow.DefaultedValue = Constants.Defines.UNKNOWN;
                    _moleFlow[0].DefaultedValue = Constants.Defines.UNKNOWN;
                    return;
                }
            }
            if (Sender == _moleFlow[0])
            {
                if (_tipFluid[0] != null)
                {
                    if (!_tipFluid[0].MoleWt.IsUnknown)
                    {
                        _massFlow[0].DefaultedValue = _moleFlow[0].Value * _tipFluid[0].MoleWt.Value;
                        return;
                    }
                }
                _massFlow[0].DefaultedValue = Constants.Defines.UNKNOWN;
                return;
            }
            // The second fluid has no barrel path; only mass and molar flow are kept in step,
            // through its molecular weight.
            if (Sender == _massFlow[1])
            {
                if (_tipFluid[1] != null)
                {
                    if (!_tipFluid[1].MoleWt.IsUnknown)
                    {
                        _moleFlow[1].DefaultedValue = _massFlow[1].Value / _tipFluid[1].MoleWt.Value;
                        return;
                    }
                }
                _moleFlow[1].DefaultedValue = Constants.Defines.UNKNOWN;
                return;
            }
            if (Sender == _moleFlow[1])
            {
                if (_tipFluid[1] != null)
                {
                    if (!_tipFluid[1].MoleWt.IsUnknown)
                    {
                        _massFlow[1].DefaultedValue = _moleFlow[1].Value * _tipFluid[1].MoleWt.Value;
                        return;
                    }
                }
                _massFlow[1].DefaultedValue = Constants.Defines.UNKNOWN;
                return;
            }
        }
        /// <summary>
        /// Converts between primary mass flow and _bblFlow only for a "Welltest API" fluid, using
        /// its StdDensity. For example, _bblFlow 10 with StdDensity 800 gives mass 8000. In every
        /// other case the counterpart is set unknown.
        /// </summary>
        public void SyncMassBBL(dimnumber Sender)
        {
            if (Sender == _massFlow[0])
            {
                if (_tipFluid[0] != null)
                {
                    if (_tipFluid[0].ThermoMethod.Value == "Welltest API")
                    {
                        thermoWelltest TWF = (thermoWelltest)_tipFluid[0].ThermoObject;
                        if (TWF.StdDensity.IsUnknown)
                        {
                            _bblFlow.DefaultedValue = Constants.Defines.UNKNOWN;
                        }
                        else
                        {
                            _bblFlow.DefaultedValue = _massFlow[0].Value / TWF.StdDensity.Value;
                        }
                        return;
                    }
                }
                _bblFlow.DefaultedValue = Constants.Defines.UNKNOWN;
                return;
            }
            if (Sender == _bblFlow)
            {
                if (_tipFluid[0] != null)
                {
                    if (_tipFluid[0].ThermoMethod.Value == "Welltest API")
                    {
                        thermoWelltest TWF = (thermoWelltest)_tipFluid[0].ThermoObject;
                        if (TWF.StdDensity.IsUnknown)
                        {
                            _massFlow[0].DefaultedValue = Constants.Defines.UNKNOWN;
                        }
                        else
                        {
                            _massFlow[0].DefaultedValue = _bblFlow.Value * TWF.StdDensity.Value;
                        }
                        return;
                    }
                }
                _massFlow[0].DefaultedValue = Constants.Defines.UNKNOWN;
                return;
            }
        }
        /// <summary>
        /// For each fluid, a mass flow whose status is not dnsCalcDefault drives its counterpart.
        /// Otherwise mass is rebuilt from _bblFlow for "Welltest API" fluids and from molar flow
        /// for the rest. The assist fluid is then updated and the data view refreshed.
        /// </summary>
        public void UpdateMassMole()
        {
            if (_tipFluid[0] != null)
            {
                if (_massFlow[0].Status != globals.StatusEnum.dnsCalcDefault)
                {
                    SyncMassMole(_massFlow[0]);
                }
                else
                {
                    if (_tipFluid[0].ThermoMethod.Value == "Welltest API")
                    {
                        SyncMassBBL(_bblFlow);
                    }
                    else
                    {
                        SyncMassMole(_moleFlow[0]);
                    }
                }
            }
            if (_tipFluid[1] != null)
            {
                if (_massFlow[1].Status != globals.StatusEnum.dnsCalcDefault)
                {
                    SyncMassMole(_massFlow[1]);
                }
                else
                {
                    SyncMassMole(_moleFlow[1]);
                }
            }
            if (_assistFluid != null)
            {
                UpdateAssistFluid(_assistFluid);
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }

        /// <summary>
        /// The user rate and the ratio exclude each other: setting one makes the other unknown.
        /// </summary>
        public void SyncAssistFluid(dimnumber Sender)
        {
            if (Sender == _assistFluidRateUser)
            {
                _assistFluidRatio.CalculationValue = Constants.Defines.UNKNOWN;
                return;
            }
            if (Sender == _assistFluidRatio)
            {
                _assistFluidRateUser.Value = Constants.Defines.UNKNOWN;
                return;
            }
        }
        /// <summary>
        /// Acts only when theAF is this tip's own assist fluid.
        /// </summary>
        public void UpdateAssistFluid(fswAssistFluid theAF)
        {
            if ((_assistFluid == theAF))
            {
                // Only the user (mass or molar ratio) basis keeps the ratio and rate; smokeless marks
                // both bad.
                if (theAF.AssistFluidBasis != globals.fswAssistFluidBasisEnum.abUser)
                {
                    _assistFluidRatio.CalculationValue = Constants.Defines.UNKNOWN;
                    _assistFluidRate.CalculationValue = Constants.Defines.UNKNOWN;
                }
            }
        }
        #endregion

        #region Expert Mode
        /// <summary>
        /// Fixes the radiation method at "Global", calls Notify so its dependents react, and
        /// defaults the user F-factor correction to false.
        /// </summary>
        public void ClearExpertModeOptions()
        {
            fswCalcOptions CO = GetCase().CalcOptions;
            _radiationMethodString.FixedValue = "Global";
            _radiationMethodString.Notify();
            _correctUserFFactor.DefaultedValue = false;
        }
        /// <summary>
        /// Sets the radiation method status to dnsFixDefault. The flame length method gets the same
        /// status only when the radiation method uses an external flame shape.
        /// </summary>
        public void InitExpertModeOptions()
        {
            fswCalcOptions CO = GetCase().CalcOptions;
            _radiationMethodString.Status = globals.StatusEnum.dnsFixDefault;
            if (_radiationMethodInfo.ExternalFlameShape)
            {
                _flameLengthMethodString.Status = globals.StatusEnum.dnsFixDefault;
            }
        }
        /// <summary>
        /// Copies every emission setting from the case's calculation options as a fixed default.
        /// Each Notify call comes right after its basis is set and before the matching rate is
        /// copied. Results are then cleared.
        /// </summary>
        public void ResetEmissionToCalcOptions()
        {
            fswCalcOptions CO = GetCase().CalcOptions;
            _combGasMethod.FixedDefaultedValue = CO.CombGasMethod.Value;
            _NOxBasis.FixedDefaultedValue = CO.NOxBasis.Value;
            NotifyNOxBasis(_NOxBasis);
            _NOxRate.FixedDefaultValue = CO.NOxRate.Value;
            _COBasis.FixedDefaultedValue = CO.COBasis.Value;
            NotifyCOBasis(_COBasis);
            _CORate.FixedDefaultValue = CO.CORate.Value;
            _HCBasis.FixedDefaultedValue = CO.HCBasis.Value;
            NotifyHCBasis(_HCBasis);
            _HCRate.FixedDefaultValue = CO.HCRate.Value;
            _combEfficiency.FixedDefaultValue = CO.CombustionEfficiency.CalculationValue;
            _useCombEffForHeatRelease.FixedDefaultValue = CO.UseCombEffForHeatRelease.Value;
            _hydrocarbonEfficiency.FixedDefaultValue = CO.HydrocarbonEfficiency.CalculationValue;
            _aromaticEfficiency.FixedDefaultValue = CO.AromaticEfficiency.CalculationValue;
            _H2SEfficiency.FixedDefaultValue = CO.H2SEfficiency.CalculationValue;
            _COCH4Ratio.FixedDefaultValue = CO.COCH4Ratio.Value;
            ClearResults(true);
        }
        /// <summary>
        /// Clears or initialises the expert options to match the flag, then refreshes the
        /// references and data views.
        /// </summary>
        private void UpdateExpertMode(boolvalue Sender)
        {
            if (!_expertMode.Value)
            {
                ClearExpertModeOptions();
            }
            else
            {
                InitExpertModeOptions();
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns true is tip is actively used for calculation
        /// </summary>
        public bool IsActiveForCalc
        {
            // True only when the tip is active, is attached to a stack, and that stack is active.
            get
            {
                if (!IsActive)
                    return false;
                if (_onStack == null)
                    return false;
                if (_onStack.IsActive)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Turns calculation of the effective opening on and off
        /// </summary>
        /// <param name="Sender">boolull set to calculate</param>
        private void UpdateCalcOpening(boolvalue Sender)
        {
            // A true flag gives the effective opening dnsCalculated status; false gives
            // dnsSpecified.
            if (_calcOpening.Value)
            {
                _effectiveOpening.Status = globals.StatusEnum.dnsCalculated;
            }
            else
            {
                _effectiveOpening.Status = globals.StatusEnum.dnsSpecified;
            }
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        #endregion

        #region Dynamics
        /// <summary>
        /// Updates the dynamics variables with the fluid temperature.
        /// </summary>
        private void UpdateDynamicsTemperatureWithFluidData()
        {
            // Needs a primary fluid; without one nothing changes.
            if (_tipFluid[0] == null)
            {
                return;
            }
            bool diff = false;

            // _diT stays in its calculation unit while entries are compared and copied, and is put
            // back to the interface unit afterward.
            _diT.SetToCalculationUnit();
            // Each of the _diNumInput entries that generics.IsDifferent reports as different from
            // the fluid temperature is overwritten, and the change is recorded.
            for (int i = 0; i < _diNumInput; i++)
            {
                if (generics.IsDifferent(_diT[i], _tipFluid[0].Temperature.Value))
                {
                    _diT[i] = _tipFluid[0].Temperature.Value;
                    diff = true;
                }
            }
            _diT.SetInterfaceUnit();

            // During recall, an empty _drT is filled for all _numTimeSteps steps with the fluid
            // temperature. This does not count as a change.
            if (GetCase().InRecall && _drT.IsEmpty)
            {
                for (int i = 0; i < _numTimeSteps; i++)
                {
                    _drT[i] = _tipFluid[0].Temperature.Value;
                }
                _drT.SetInterfaceUnit();
            }

            // Results are cleared only when an input entry was actually replaced.
            if (diff) ClearResults(true);
        }

        /// <summary>
        /// Updates the dynamics variables with the fluid MW.
        /// </summary>
        private void UpdateDynamicsMolWtWithFluidData()
        {
            if (_tipFluid[0] == null)
            {
                return;
            }
            bool diff = false;

            // Same compare-and-copy as the temperature version, with no unit switching around it.
            for (int i = 0; i < _diNumInput; i++)
            {
                if (generics.IsDifferent(_diMW[i], _tipFluid[0].MoleWt.Value))
                {
                    _diMW[i] = _tipFluid[0].MoleWt.Value;
                    diff = true;
                }
            }

            if (GetCase().InRecall && _drMW.IsEmpty)
            {
                for (int i = 0; i < _numTimeSteps; i++)
                {
                    _drMW[i] = _tipFluid[0].MoleWt.Value;
                }
            }

            if (diff) ClearResults(true);
        }

        /// <summary>
        /// Updates the dynamics variables with the fluid LHV.
        /// </summary>
        private void UpdateDynamicsLHVWithFluidData()
        {
            if (_tipFluid[0] == null)
            {
                return;
            }
            bool diff = false;

            // As with temperature, the LHV array is held in its calculation unit during the copy
            // and restored to the interface unit after.
            _diLHV.SetToCalculationUnit();
            for (int i = 0; i < _diNumInput; i++)
            {
                if (generics.IsDifferent(_diLHV[i], _tipFluid[0].LHV.Value))
                {
                    _diLHV[i] = _tipFluid[0].LHV.Value;
                    diff = true;
                }
            }
            _diLHV.SetInterfaceUnit();

            if (GetCase().InRecall && _drLHV.IsEmpty)
            {
                for (int i = 0; i < _numTimeSteps; i++)
                {
                    _drLHV[i] = _tipFluid[0].LHV.Value;
                }
                _drLHV.SetInterfaceUnit();
            }

            if (diff) ClearResults(true);
        }
        /// <summary>
        /// Runs the temperature, MW and LHV updates in that order. Each may clear results on its
        /// own. The dynamics data view is then refreshed.
        /// </summary>
        public void UpdateDynamicsFluidData()
        {
            UpdateDynamicsTemperatureWithFluidData();
            UpdateDynamicsMolWtWithFluidData();
            UpdateDynamicsLHVWithFluidData();
            DynamicsUpdateView(this, globals.fswUpdateViewEnum.uvData);
        }
        #endregion

        #region Size in FD
        /// <summary>
        /// Needs a primary fluid that reports IsReady. The fsexFlaresimException thrown for either
        /// missing condition is caught and dropped, so sizing is simply skipped. Any other
        /// exception is wrapped in an fsexFlaresimException.
        /// </summary>
        public void DoTipSize()
        {
            try
            {
                if (PrimaryFluid == null)
                {
                    throw new fsexFlaresimException("Fluid must be selected before tip can be sized");
                }
                if (!PrimaryFluid.IsReady())
                {
                    throw new fsexFlaresimException("Fluid must be ready for calculation before tip can be sized");
                }
                // _sizer.ViewData runs first. DoTipUpdate follows only when the sizer's Update
                // flag is true afterward.
                _sizer.ViewData();
                if (_sizer.Update.Value)
                {
                    _sizer.DoTipUpdate();
                }
            }
            catch (fsexFlaresimException)
            {
            }
            catch (Exception e)
            {
                throw new fsexFlaresimException("Unknown exception sizing tip", e);
            }

        }
        #endregion
    }
}
