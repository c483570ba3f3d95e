namespace Flaresim.Engineering
{
    using Flaresim.ErrorHandling;
    using System;

    /// <summary>
    /// This class implements the flame length calculation using API recommended practice 521.
    /// </summary>
    public class StrictAPIFlameLength : BaseFlameLength, IStrictAPIFlameLength
    {
        public StrictAPIFlameLength()
        {
        }

        public override bool Calculate(IRadiation RadObj)
        {
            IBaseMultiPointRadiation rad = null;
            double a = Constants.Defines.UNKNOWN;
            double b = Constants.Defines.UNKNOWN;
            double LD = Constants.Defines.UNKNOWN, l;
            double wind_ratio = Constants.Defines.UNKNOWN, windAngle;
            double eX, eY;
            double vJet = Constants.Defines.UNKNOWN;

            try
            {
                if (RadObj == null)
                    throw new fsexFlaresimException("Strict API Flame Length: Null radiation object");

                if (!(RadObj is IBaseMultiPointRadiation))
                    throw new fsexFlaresimException("Strict API Flame Length: Wrong type of radiation object");

                rad = (IBaseMultiPointRadiation)RadObj;
                if (rad.ShapeVector is null || rad.MidPointVector is null)
                {
                    throw new fsexFlaresimException("Strict API Flame Length: Null flame shape vectors");
                }
                // Only tips within 1E-8 radians of vertical (pi/2) are accepted.
                if (Math.Abs(rad.TipOrientation - Math.PI / 2) > 1E-8)
                {
                    throw new fsexFlaresimException($"Strict API method not applicable to non-vertical tips");
                }

                // Calculate the flame length.
                mHeatRelease = RadiationHelper.HeatRelease(rad.MassFlow[0], rad.HeatingValue[0]);
                // Flame length from heat release by the power law 0.00331 * Q^0.4776.
                LD = 0.00331 * Math.Pow(mHeatRelease, 0.4776);
                mFlameLength = LD;

                // Calculate where the flame is after the deflection by the wind has been accounted for.
                // First determine the velocity of the jet exit, then determine the wind ration,
                // this is the ration of the wind speed and the jet exit velocity.
                if (generics.IsUnknown(rad.ExitVelocityCalculator.JetVelocity))
                {
                    throw new fsexFlaresimException("Strict API Flame Length: Unknown jet velocity");
                }
                vJet = rad.ExitVelocityCalculator.JetVelocity;
                wind_ratio = rad.WindSpeed / vJet;
                // Wind ratio is capped at 1.2 so the deflection fits are not used beyond that
                // ratio.
                if (wind_ratio > 1.2)
                {
                    wind_ratio = 1.2;
                }

                // Using the wind ratio, determine the amound of deflection in the x and y directions.
                a = API_X_Deflection(wind_ratio);
                b = API_Y_Deflection(wind_ratio);

                // Using the angle the wind is coming from as well as the magnitude of the deflection,
                // calculate the location of where the tip of the flame lies, that is where we would put
                // the receptor in order to calculate the maximum heat flux.
                windAngle = (rad.WindAngle > Math.PI)
                    ? rad.WindAngle - Math.PI
                    : rad.WindAngle + Math.PI;
                // Calculate where the flame is after the deflection by the wind has been accounted for.
                rad.ShapeVector[0].MoveTo(rad.TipLocation.X, rad.TipLocation.Y, rad.TipLocation.Z);
                // Horizontal offset is a * L along the downwind direction and vertical offset is b
                // * L, measured from the tip.
                eX = rad.TipLocation.X + a * LD * Math.Cos(windAngle);
                eY = rad.TipLocation.Y + a * LD * Math.Sin(windAngle);
                l = rad.TipLocation.Z + b * LD;
                rad.ShapeVector[1].MoveTo(eX, eY, l);
                // One midpoint, halfway along the straight flame, is used as the single radiating
                // point.
                rad.MidPointVector[0].MoveTo(
                    0.5 * (rad.ShapeVector[0].X + rad.ShapeVector[1].X),
                    0.5 * (rad.ShapeVector[0].Y + rad.ShapeVector[1].Y),
                    0.5 * (rad.ShapeVector[0].Z + rad.ShapeVector[1].Z));
            }
            catch (Exception ex)
            {
                mFlameLength = Constants.Defines.UNKNOWN;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Rational fit of horizontal deflection over flame length; zero at no wind.
        /// </summary>
        double API_X_Deflection(double x)
        {
            double x_defl = 0;
            double a0 = 0.0299145670857722;
            double a1 = 0.978685280093314;
            double a2 = -0.0248903659408125;

            if (Math.Abs(x) < 1E-8)
            {
                return 0;
            }

            // At the cap of 1.2 this gives about 1.2 / (0.0299 + 1.1744 + 0.0358), roughly 0.97.
            x_defl = x / (a0 + a1 * x - a2 * Math.Pow(x, 2));

            return x_defl;
        }

        double API_Y_Deflection(double x)
        {
            double y_defl = 0;
            double a0 = 1.0178885355468;
            double a1 = 12.5398681509413;
            double a2 = -6.82828152318091;
            double a3 = 3.89515797658617;

            // With no wind the flame is fully vertical, so the vertical fraction is 1.
            if (Math.Abs(x) < 1E-8)
            {
                return 1;
            }

            // At ratio 1.2 the denominator is about 1.018 + 15.048 - 9.833 + 6.731 = 12.96, giving
            // roughly 0.077.
            y_defl = 1 / (a0 + a1 * x + a2 * Math.Pow(x, 2) + a3 * Math.Pow(x, 3));

            return y_defl;
        }
    }
}
