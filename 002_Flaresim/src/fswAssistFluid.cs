using System;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Flaresim.ErrorHandling;

namespace Flaresim
{
	/// <summary>
	/// Assist Class.
	/// This class defines the customer specified conditions for a fluid that exists either
	/// in the care cas or as an alternativeTip.
	/// It has various responsibilities for assiting with calculation of Noise and Flames etc.
	/// </summary>
    public class fswAssistFluid : fswObj, ICaseStudy
	{
        /// <summary>
        /// Counts every instance ever created and is never decremented. It seeds the static tables
        /// on first use and numbers the key, so keys stay unique even after deletions.
        /// </summary>
        static int _createCount;

		private viewAssistFluid _AFView;

		private globals.fswAssistFluidBasisEnum _flowBasis;
        private globals.fswAssistFluidTypeEnum _fluidType;
        private globals.fswAssistSmokelessMethodEnum _smokelessMethod;
        
        // Fluid Types.  The current type will be reflected in the api method enum
        private stringvalue _flowBasisString;
        private stringvalue _fluidTypeString;
        private stringvalue _smokelessSteamMethodString;
        private stringvalue _smokelessAirMethodString;
        
        private dimnumber _userFlowRatio;
        
        private boolvalue _applyEmissivityCorrection;
        private boolvalue _applyLengthCorrection;
        
        // LP Air Specific Variables
        private dimnumber _lpAirRatioSaturated;
        private dimnumber _lpAirRatioUnSaturated;

		#region Static Tables

        // Used by CalcAFactor
        static double[,] _airLength;
        static double[,] _airFactor;
        static double[] _steamNoise;

		#endregion

        #region Constructor and Initialiser
            
		/// <summary>
		/// Constructor.  When created, also auto generates a new name.
		/// The object is also put onto the calculation queue since new objects will need
		/// to be calculated.
		/// </summary>
		/// <param name="TheCase">Parent object</param>
		public fswAssistFluid(fswObj TheCase)
			: base(TheCase)
		{
            // The lookup tables are static and filled only when the first instance is built. Every
            // later instance shares them, and no calculation may run before one instance exists.
            if (_createCount == 0) 
            { 
                InitStaticData(); 
            }
            _createCount++;

            // The key comes from the running count, while the display name comes from the case's
            // name generator. The two can diverge, and Delete removes by key, not by name.
            _key = "AssistFluid " + _createCount.ToString();
            _name = ((fswCase)TheCase).AssistFluids.GetNewName();

			// The option strings must match the case labels in the Notify methods exactly. A label
			// that matches no case leaves the enum at its previous value without any error.
			_flowBasisString = new stringvalue(this, "User", "User|Smokeless", NotifyFlowBasis);
            _fluidTypeString = new stringvalue(this, "Air", "Air|Steam", NotifyFluidType);
            _smokelessSteamMethodString = new stringvalue(this, "Flaresim", "API|Flaresim|User Ratio|API 2014", NotifySmokelessMethod);
            // The air and steam lists both use "Flaresim" and "User Ratio", so both map onto the
            // one shared _smokelessMethod field.
            _smokelessAirMethodString = new stringvalue(this, "Flaresim", "Flaresim|User Ratio|API HP Air|API LP Air", NotifySmokelessMethod);

            // The user ratio is a unitless assist-to-primary mass ratio, bounded from 0.0001 to
            // 100. For example, 0.3 with a primary flow of 10 kg/s gives 3 kg/s of assist.
            _userFlowRatio = new dimnumber(this, fswFlaresim.UnitMgr.UnitLess, 1.0, 0.0001, 100.0);

            // These are percentages used by the LP air method. The saturated default is 20 and the
            // unsaturated default is 35, both limited to the range 0 to 200.
            _lpAirRatioSaturated = new dimnumber(this, fswFlaresim.UnitMgr.Percent, 20.0, 0.0, 200.0);
            _lpAirRatioUnSaturated = new dimnumber(this, fswFlaresim.UnitMgr.Percent, 35.0, 0.0, 200.0);

            // The enums are set directly here and not through the Notify methods. They must agree
            // with the string defaults above: Air, User and Flaresim.
            _fluidType = globals.fswAssistFluidTypeEnum.atAir;
			_flowBasis = globals.fswAssistFluidBasisEnum.abUser;
            _smokelessMethod = globals.fswAssistSmokelessMethodEnum.smFlaresim;
            
            _applyEmissivityCorrection = new boolvalue(this, true);
            _applyLengthCorrection = new boolvalue(this, true);

            // This must run last, because the case study wrappers hold references to the value
            // objects created above.
            InitialiseCaseStudy();
		}

        void InitStaticData()
        {
            #region Assist Length

            // Row 0 holds the assist-to-primary ratio and row 1 holds the length multiplier. The
            // ratios must ascend for the interpolation in CalcLengthCorrection to work, and its
            // search is bounded to index 6.
            _airLength = new double[2, 7];

            _airLength[0, 0] = 0;   _airLength[1, 0] = 1.00;
            _airLength[0, 1] = 3;   _airLength[1, 1] = 0.75;
            _airLength[0, 2] = 5;   _airLength[1, 2] = 0.50;
            _airLength[0, 3] = 10;  _airLength[1, 3] = 0.40;
            _airLength[0, 4] = 20;  _airLength[1, 4] = 0.35;
            _airLength[0, 5] = 40;  _airLength[1, 5] = 0.30;
            _airLength[0, 6] = 80;  _airLength[1, 6] = 0.25;
            #endregion

            #region Assist Factor

            // This has the same layout as _airLength, with row 0 as the ascending ratio and row 1
            // as the flame factor. The search in CalcFFactorCorrection is bounded to index 6,
            // so ratios at or above the last entry interpolate on the last segment.
            _airFactor = new double[2, 7];

            _airFactor[0, 0] = 0.0;     _airFactor[1, 0] = 1.00;
            _airFactor[0, 1] = 3.0;     _airFactor[1, 1] = 0.75;
            _airFactor[0, 2] = 5.0;     _airFactor[1, 2] = 0.60;
            _airFactor[0, 3] = 10.0;    _airFactor[1, 3] = 0.50;
            _airFactor[0, 4] = 20.0;    _airFactor[1, 4] = 0.30;
            _airFactor[0, 5] = 40.0;    _airFactor[1, 5] = 0.20;
            _airFactor[0, 6] = 80.0;    _airFactor[1, 6] = 0.15;
            #endregion

            // Steam Noise used in API 521
            _steamNoise = new double[10];
            // There are ten entries, one per position of the array returned by
            // CalcNoiseAdjustment, and the loops there assume exactly ten.
            _steamNoise[0] = 10;
            _steamNoise[1] = 8;
            _steamNoise[2] = 6;
            _steamNoise[3] = 0;
            _steamNoise[4] = -3;
            _steamNoise[5] = -4;
            _steamNoise[6] = 4;
            _steamNoise[7] = 12;
            _steamNoise[8] = 13;
            _steamNoise[9] = 13;
            
        }
            
		/// <summary>
		/// Copy all data from a source object into the current object.
		/// This copy is reqired since we typacally want to copy the aux
		/// object (e.g. Assist) into a Tip Assist.  GetCopy creates a 
		/// whole new object.
		/// </summary>
		/// <param name="Source">The object being copied</param>
        public void Copy(fswAssistFluid Source)
		{
			// The enums are copied directly alongside their strings, so no Notify runs and no tips
			// are updated. The target keeps the source's method without re-deriving it.
			_userFlowRatio.Value = Source.UserFlowRatio.Value;
			_fluidType = Source.AssistFluidType;
			_flowBasis = Source.AssistFluidBasis;
            _smokelessMethod = Source.SmokelessMethod;
			// The value and status are both copied, so whether an entry was user-set or defaulted
			// carries over to the target.
			_fluidTypeString.CopyValueAndStatus(Source.AssistFluidTypeString);
			_flowBasisString.CopyValueAndStatus(Source.AssistFluidBasisString);
			_smokelessSteamMethodString.CopyValueAndStatus(Source.SmokelessSteamMethodString);
			_smokelessAirMethodString.CopyValueAndStatus(Source.SmokelessAirMethodString);
            _applyEmissivityCorrection.CopyValueAndStatus(Source.ApplyEmissivityCorrection);
            _applyLengthCorrection.CopyValueAndStatus(Source.ApplyLengthCorrection);
            _lpAirRatioSaturated.CopyValueAndStatus(Source.LPAirRatioSaturated);
            _lpAirRatioUnSaturated.CopyValueAndStatus(Source.LPAirRatioUnSaturated);
        }

        /// <summary>
        /// Set the name of the Objects.  The new name (from the UI) will be vlidated for
        /// illegal characters (e.g. '/') and stripped of leading and trailing spaces.
        /// FSW allows you to set the name to be the same as the current name (e.g. to 
        /// overwrite illegal chars) but it will not allow a name change to conflict with
        /// an existing name.
        /// </summary>
        /// <param name="Value">The new name.</param>
        public override void SetName(string Value)
        {
            // Input that fails validation is dropped silently. The name stays unchanged and
            // nothing is reported.
            if (!generics.ValidateUserInput(Value, @"@()", 150))
                return;

            string newName = generics.CheckName(Value);
            // The comparison ignores case and includes this object. Renaming to the same name in a
            // different case, or to the identical name, therefore matches itself and returns
            // without a change.
            foreach (fswAssistFluid TheFluid in ((fswCase)Owner).AssistFluids)
                if (TheFluid.Name.ToLower() == newName.ToLower())
                    return;

            _name = newName;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            // The view is refreshed before the case is told of the rename. The case renames by
            // this object, so _name must already hold the new value.
            GetCase().RenameItem(this);
        }

        /// <summary>
        /// Completeness check.  For Assist, the only condition we test for is a 
        /// specified flow rqatio using the smokeless user rqatio methow.
        /// This is the only completeness test because generally user defined
        /// rates take priority and errors that would otherwise exist would
        /// be fixed by a user rate.
        /// </summary>
        /// <param name="WriteStatus">Controls update of the class status</param>
        /// <returns>True/False reporting completeness</returns>
        public override bool IsReady(bool WriteStatus)
        {
            bool OK = true;

            // Only smokeless basis combined with the User Ratio method needs a ratio. Every other
            // combination is reported as ready.
            if (_flowBasis == globals.fswAssistFluidBasisEnum.abSmokeless)
                if (_smokelessMethod == globals.fswAssistSmokelessMethodEnum.smUserRatio)
                    if (_userFlowRatio.Value == Constants.Defines.UNKNOWN)
                    {
                        Status = "Unknown Flow Ratio";
                        if (WriteStatus)
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown User Defined Flow Ratio", Name)));
                        return false;
                    }

            return OK;
        }
        #endregion

        #region Housekeeping Functions
        /// <summary>
		/// Delete method that is over-ridden here so that the object is also removed from the environment
		/// and placed back on the shared queue for re=calculation (e.g. so that other objects affected by
		/// the change will also recalculate).
		/// </summary>
        public override void Delete()
        {
            // The form is hidden and dropped before removal so that no later UpdateView reaches a
            // form for a deleted object.
            if (_AFView != null)
            {
                _AFView.Hide();
                _AFView = null;
            }

            // The object is removed from the case by key, before the base Delete runs.
            GetCase().AssistFluids.Remove(Key);
            base.Delete();
        }

        /// <summary>
        /// Set the UI (form) to visible.  The UI automatically instantiate itt and refresh Data
        /// as required.
        /// </summary>
        /// <returns>The UI for this object (should this be void?)</returns>
        public override Control ViewData()
        {
            // The form is created lazily on first view. A reused form is refreshed only when
            // hidden or minimised, because a visible form is kept current by UpdateView.
            if (_AFView == null)
            {
                _AFView = new viewAssistFluid(this);
                _fswView = _AFView;
            }
            else
            {
                if (!_AFView.Visible || _AFView.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                {
                    _AFView.UpdateData();
                    _AFView.UpdateStatus();
                }
            }
          
            _AFView.Show();
            return _fswView;
        }

        /// <summary>
        /// View refresh method for the assist object.  The views are optimised to
        /// store governing data about the views state so that if the view is closed
        /// nothing gets updated.  In the same way, we know when the whole case is
        /// currently recaculating and therefore don't update.  When the case recalculates,
        /// it calls the view update on all objects
        /// </summary>
        /// <param name="Source">Object reuesting the refresh (a tip usually)</param>
        /// <param name="Scope">The scope of the refresh (data or status if implemented)</param>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            // There are no updates without a form, during a case calculation, or while the form is
            // hidden or minimised. A hidden form catches up when ViewData shows it again.
            if (_AFView == null)
                return;

            if (GetCase().IsCalculating)
                return;

            // the root Assist object can be updated remotely from other view forms like main,
            // so refresh everything during the update.
            if ((!_AFView.Visible) || (_AFView.WindowState == System.Windows.Forms.FormWindowState.Minimized))
                return;

            if ((Scope == globals.fswUpdateViewEnum.uvAll) || (Scope == globals.fswUpdateViewEnum.uvData))
            	    _AFView.UpdateData();

            if ((Scope == globals.fswUpdateViewEnum.uvAll) || (Scope == globals.fswUpdateViewEnum.uvStatus))
                _AFView.UpdateStatus();
        }

        public override void ClearResults(bool Local)
        {
            // Results are not cleared while the case is being recalled, so loading a file does not
            // cascade invalidations.
            if (GetCase().InRecall)
                return;

            if (_resultsok)
            {
                // Delete all intermediate values here since we don't want calculations to continue
                // to be distrubted just because of stale intermediate values.
                _resultsok = false;
            }

            // Only a local clear pushes upward. The owner is then cleared with Local false, which
            // stops it from bouncing back down into this object.
            if (Local)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }
        #endregion

        #region Public Properties

        public dimnumber UserFlowRatio { get { return _userFlowRatio; } }
        public dimnumber LPAirRatioSaturated { get { return _lpAirRatioSaturated; } }
        public dimnumber LPAirRatioUnSaturated { get { return _lpAirRatioUnSaturated; } }

        public boolvalue ApplyEmissivityCorrection { get { return _applyEmissivityCorrection; } }
        public boolvalue ApplyLengthCorrection { get { return _applyLengthCorrection; } }

        /// <summary>
        /// Property getter/setter for assist fluid type.  The actual fluid type is captured here
        /// rather than being accessed from the package fluid type.  This is because we want the 
        /// user defined package fluid type to persist even if they link to an alternative fluid type.
        /// </summary>
        /// <returns>Assist fluid type</returns>
        public globals.fswAssistFluidTypeEnum AssistFluidType { get { return _fluidType; } }

        /// <summary>
        /// Property getter/setter for assist fluid type string which holds the string 
        /// version of the fluid type enum that is used by the rest of the UI
        /// </summary>
        /// <returns>Assist fluid type as a string</returns>
        public stringvalue AssistFluidTypeString { get { return _fluidTypeString; } }

        /// <summary>
        /// Property getter/setter for assist basis enum
        /// </summary>
        /// <returns>Assist basis as a global fswenum</returns>
        public globals.fswAssistFluidBasisEnum AssistFluidBasis { get { return _flowBasis; } }

        /// <summary>
        /// Property getter/setter for assist basis string which holds the string 
        /// version of the basis enum that is used by the rest of the UI
        /// </summary>
        /// <returns>Assist basis as a string</returns>
        public stringvalue AssistFluidBasisString { get { return _flowBasisString; } }
        
        /// <summary>
        /// Access the smokeless assist calculation method.  The method will depend 
        /// on the assist fluid type.
        /// </summary>
        public globals.fswAssistSmokelessMethodEnum SmokelessMethod { get { return _smokelessMethod; } }

        /// <summary>
        /// Access the smokeless assist fluid ratio calculation method when the 
        /// fluid type is steam.  The numeric method value itself is retained in
        /// the same variable (SmokelesMethod) as is the Air method and only one 
        /// will be set at any moment.
        /// </summary>
        /// <returns>The steam specific smokeless method as a stringvalue (for UI)</returns>
        public stringvalue SmokelessSteamMethodString { get { return _smokelessSteamMethodString; } }

        
        /// <summary>
        /// Access the smokeless assist fluid ratio calculation method when the 
        /// fluid type is air.  The numeric method value itself is retained in
        /// the same variable as is the Steam method and only one 
        /// will be set at any moment.
        /// </summary>
        /// <returns>The air specific smokeless method as a stringvalue</returns>
        public stringvalue SmokelessAirMethodString { get { return _smokelessAirMethodString; } }

        #endregion

        #region Notification functions

        /// <summary>
        /// Notification function for Fluid Type.  This notification is called whenever
        /// the user changes the fluid type and is used to set the governing fluid
        /// type enum that is used in numerous calcs.  Note the fluid type does not depend
        /// on the current package fluid type, since we maintain the same assist fluid type
        /// no matter what the current package fluid is set to.  This is so that switching 
        /// fluids doesn't wipe out the assist fluids users defined rates, etc.
        /// </summary>
        /// <param name="TheValue">The new fluid type (from current selected in UI).</param>
        public void NotifyFluidType(stringvalue SV)
        {
            // because the fluid type does ot govern the package type, we must manually
            // set the calculation method reflexive to the Assiste fluid type
            string TheValue = _fluidTypeString.Value;
            // Selecting the fluid type also re-derives the method from the list for that fluid,
            // because both lists share _smokelessMethod. An unmatched string changes nothing.
            switch (TheValue)
            {
                case "Air":
                    _fluidType = globals.fswAssistFluidTypeEnum.atAir;
                    NotifySmokelessMethod(_smokelessAirMethodString);
                    break;
                case "Steam":
                    _fluidType = globals.fswAssistFluidTypeEnum.atSteam;
                    NotifySmokelessMethod(_smokelessSteamMethodString);
                    break;  
            }
            
            // Every tip in the case is told of the change, not only the tips that use this fluid.
            foreach (fswTip TheTip in GetCase().Tips)
            {
                TheTip.UpdateAssistFluid(this);
            }
        }

        /// <summary>
        /// Notification function for flow basis.  This notification is called whenever
        /// the user changes the flow basis and is used to set the governing basis
        /// enum that is used in numerous calcs.
        /// </summary>
        /// <param name="TheValue">The new calculation basis (from current selected in UI).</param>
        public void NotifyFlowBasis(stringvalue S)
        {
            // The method reads the stored string rather than the argument, so it can be called
            // with any stringvalue.
            string TheValue = _flowBasisString.Value;
            switch (TheValue)
            {
                case "User":
                    _flowBasis = globals.fswAssistFluidBasisEnum.abUser;
                    break;
                case "Smokeless":
                    _flowBasis = globals.fswAssistFluidBasisEnum.abSmokeless;
                    break;
            }

            // No need to update on UI status since we don't keep results for Assist calcs
            // and the Assist screen will refresh for the case when we return to it.

            foreach (fswTip TheTip in GetCase().Tips)
            {
               TheTip.UpdateView(this, globals.fswUpdateViewEnum.uvData);
            }
        }

        /// <summary>
        /// Notification function for smokless calc method.  This notification is called whenever
        /// the user changes the method and is used to set the governing method
        /// enum that is used in numerous calcs.  Note the method will depend on the user defined assist
        /// fluid type.
        /// </summary>
        /// <param name="TheValue">The new calculation method (from current selected in UI).</param>
        public void NotifySmokelessMethod(stringvalue S)
        {
            // This reads the string that was passed in. The caller must pass the list for the
            // current fluid type, or the method will follow the other fluid's list.
            string TheValue = S.Value;
            switch (TheValue)
            {
                case "API 2014" :
                    _smokelessMethod = globals.fswAssistSmokelessMethodEnum.smAPI2014;
                    break;
                case "API":
                    _smokelessMethod = globals.fswAssistSmokelessMethodEnum.smAPI;
                    break;
                case "Flaresim":
                    _smokelessMethod = globals.fswAssistSmokelessMethodEnum.smFlaresim;
                    break;
                case "User Ratio":
                    _smokelessMethod = globals.fswAssistSmokelessMethodEnum.smUserRatio;
                    break;
                case "API HP Air":
                    _smokelessMethod = globals.fswAssistSmokelessMethodEnum.smAPIHPAir;
                    break;
                case "API LP Air":
                    _smokelessMethod = globals.fswAssistSmokelessMethodEnum.smAPILPAir;
                    break;
            }

            // No need to update on UI status since we don't keep results for Assist calcs
            // and the Assist screen will refresh for the case when we return to it.
        }
        #endregion

        #region Xml Read and Save

        /// <summary>
        /// Read the Xml data for the assist object from a file (e.g. case file) that is formatted
        /// as per the global Xml schema.
        /// </summary>
        /// <param name="El">Xml Element for the Assist Data</param>
        public void XmlRead(XElement El)
        {
            try
            {
                _name = El.Attribute("Name").Value;

                // this does a rexlexive notify. which might be necessary
                // becuse we need to update the computational enums so e.g.
                // the results screen knows to report the calculated ratio.
                _flowBasisString.XmlReadAndNotify(El, "FlowBasis", true);
                // The order matters here. FluidType must be read and notified before
                // SmokelessMethod, because _fluidType chooses which string list receives the saved
                // method.
                _fluidTypeString.XmlReadAndNotify(El, "FluidType", true);
                
                if (_fluidType == globals.fswAssistFluidTypeEnum.atAir)
                {
                    // Only the method for the active fluid was saved, so the other fluid's list
                    // keeps its default after loading.
                    _smokelessAirMethodString.XmlReadAndNotify(El, "SmokelessMethod", true);
                }
                else
                {
                    _smokelessSteamMethodString.XmlReadAndNotify(El, "SmokelessMethod", true);
                }
                
                _userFlowRatio.XmlRead(El, "UserFlowRatio", true);
                _applyEmissivityCorrection.XmlRead(El, "ApplyEmissivityCorrection", true, true);
                _applyLengthCorrection.XmlRead(El, "ApplyLengthCorrection", true, true);

                // The LP air ratios only exist in files at version code 50300 or later. Older
                // files keep the constructor defaults of 20 and 35.
                if (GetCase().CaseSummary.FileVersionCode >= 50300)
                 {
                    _lpAirRatioSaturated.XmlRead(El, "LPAirRatioSaturated", true);
                    _lpAirRatioUnSaturated.XmlRead(El, "LPAirRatioUnSaturated", true);
                }

                _resultsok = true;
            }
            catch (fsexFlaresimException ex)
            {
                // Flaresim exceptions pass through, while any other failure is wrapped as a file
                // error with the original as the inner exception.
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error reading Assist Fluid", ex);
            }
        }

        /// <summary>
        /// Saves the Assist Fluids as part of the save case.  Data is added to the Complete Case 
        /// XML object as a new Xml element.
        /// </summary>
        /// <param name="caseEl">XElement for the case</param>
        public void XmlSave(XElement caseEl)
        {
            try
            {
                XElement El = new XElement("AssistFluid", new XAttribute("Name", _name));

                _flowBasisString.XmlSave(El, "FlowBasis");
                _fluidTypeString.XmlSave(El, "FluidType");

                // Only the active fluid's method is written under the one SmokelessMethod tag,
                // which matches the way XmlRead picks a list.
                if (_fluidType == globals.fswAssistFluidTypeEnum.atAir)
                {
                    _smokelessAirMethodString.XmlSave(El, "SmokelessMethod");
                }
                else
                {
                    _smokelessSteamMethodString.XmlSave(El, "SmokelessMethod");
                }

                _userFlowRatio.XmlSave(El, "UserFlowRatio");
                _applyEmissivityCorrection.XmlSave(El, "ApplyEmissivityCorrection");
                _applyLengthCorrection.XmlSave(El, "ApplyLengthCorrection");
                _lpAirRatioSaturated.XmlSave(El, "LPAirRatioSaturated");
                _lpAirRatioUnSaturated.XmlSave(El, "LPAirRatioUnSaturated");

                caseEl.Add(El);
            }
            catch (fsexFlaresimException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFileException("Unknown error saving Assist Fluid", ex);
            }
        }
        #endregion

        #region Calculation
        /// <summary>
        /// Calculation Method to determine the required Assist Fluid Flow rate.  The calculated
        /// method used will depend on the user defined assist fluid type and method.
        /// </summary>
        /// <param name="TIP">Tip whose primary flow is assisted</param>
        /// <returns>The calculated assist fluid rate in the units set by the user.</returns>
        public double CalcSmokeless(fswTip TIP)
        {
            double Result, SmokeFreeFlaresim;
            string TipTypeString;

            // The inputs are read once from the tip. The tip type string decides which formulas
            // apply, and any tip type other than Pipe or WellTest leaves the result at -32767.0.
            double mf = TIP.PrimaryMassFlow.Value;
            double mw = TIP.PrimaryFluid.MoleWt.Value;
            double csat = TIP.PrimaryFluid.Saturation.CalculationValue;

            TipTypeString = TIP.TipTypeString.Value;

            // a result value to return
            Result = Constants.Defines.UNKNOWN;

            // let's sync the calculation methods based on the value set by the user.
            // again, notification funcs sync the calc enums and the current method is genereated from user
            // interaction.  This already happens but is reenforced here as a precautionary measure.  The
            // calculation methods could really be gnerated locally, but are required by the assisted fluid 
            // object since we can't pass parameters to it i.e. it might not be the same fluid as the tip
            // who asked us to calculate.
            if (_fluidType == globals.fswAssistFluidTypeEnum.atAir)
            { 
                // The shared method enum is re-synced from the list for the current fluid, in case
                // the other fluid's list was the last one notified.
                NotifySmokelessMethod(this.SmokelessAirMethodString); 
            }
            else
            { 
                NotifySmokelessMethod(this.SmokelessSteamMethodString); 
            }

            if (this.AssistFluidBasis == globals.fswAssistFluidBasisEnum.abUser)
            {
                Result = CalcSteamAPI2014(TIP);
            }
            else
            {
                switch (_fluidType)
                {
                    case globals.fswAssistFluidTypeEnum.atAir:
                        // Air assist is only calculated for pipe tips.
                        if (TipTypeString == "Pipe")
                        {
                            if (_smokelessMethod == globals.fswAssistSmokelessMethodEnum.smFlaresim)
                            {
                                // The Flaresim air method uses a fixed assist ratio of 5 mass
                                // units of air per unit of primary mass.
                                Result = 5.0 * mf;
                            }
                            else if (this.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smUserRatio)
                            {
                                Result = _userFlowRatio.Value * mf;
                            }
                            else if (this.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smAPIHPAir)
                            {
                                // The HP air method takes the composition-based steam rate and
                                // scales it by 1.2.
                                Result = CalcSteamAPI2014(TIP) * 1.2;
                            }
                            else if (this.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smAPILPAir)
                            {
                                Result = CalcLPAirAPI2014(TIP);
                            }
                        }
                        break;
                    case globals.fswAssistFluidTypeEnum.atSteam:
                        if (TipTypeString == "Pipe")
                        {
                            if (_smokelessMethod == globals.fswAssistSmokelessMethodEnum.smAPI)
                                Result = mf * (0.68 - 10.8 / mw);
                            else if (this.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smAPI2014)
                            {
                                Result = CalcSteamAPI2014(TIP);
                            }
                            else if (this.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smFlaresim)
                            {
                                // This adds a saturation term to a constant. For example, with
                                // csat = 0 and mw = 20, 0.08 + 0.55 − 0.54 = 0.09, so the rate is
                                // 0.09 × mf. csat = 1 drops the first term.
                                SmokeFreeFlaresim = (1.0 - csat) * (1.0 - 0.92) + 0.55 - 10.8 / mw;
                                if (SmokeFreeFlaresim > 0.0)
                                    Result = mf * SmokeFreeFlaresim;
                                else
                                    Result = 0.0;
                            }
                            else if (this.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smUserRatio)
                            {
                                Result = _userFlowRatio.Value * mf;
                            }
                        }
                        else if (TipTypeString == "WellTest")
                        {
                            if (this.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smFlaresim)
                            {
                                // The mass flow is scaled by 3600 and 2.2046 before the log fit is
                                // applied. The guard keeps Math.Log away from zero and negative
                                // flows.
                                SmokeFreeFlaresim = mf * 3600.0 * 2.2046;
                                if (SmokeFreeFlaresim > 0.0)
                                {
                                    Result = (System.Math.Log(SmokeFreeFlaresim) + 4.668) / 1.361;
                                    // The fit is applied in log space and then exponentiated and
                                    // divided back down, giving an assist mass rate in the same
                                    // basis as mf.
                                    Result = System.Math.Exp(Result) / 7936.56;
                                }
                                else
                                {
                                    Result = 0;
                                }
                            }
                            else if (this.SmokelessMethod == globals.fswAssistSmokelessMethodEnum.smUserRatio)
                            {
                                Result = _userFlowRatio.Value * mf;
                            }
                        }
                        break;
                }
            }

            // Apply checks peculiar to flaresim
            if (Result != Constants.Defines.UNKNOWN)
            {
                // Negative results are raised to zero. Results above 10 × mf are capped with a
                // warning, except for User Ratio, where the user's value is kept even when it is
                // large.
                if (Result < 0.0)
                    Result = 0.0;

                if (Result > 10.0 * mf)
                    if (this.SmokelessMethod != globals.fswAssistSmokelessMethodEnum.smUserRatio)
                    {
                        GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Assist Fluid {0}, Smokeless Rate Constraint Applied", Name)));
                        Result = 10.0 * mf;
                    }
            }

            return Result;
        }

        /// <summary>
        /// Calculates the required amount of steam using API 2014 Method for HP and LP NZ
        /// Steam.  In both cases, the steam mole fraction is fixed at 0.5
        /// </summary>
        double CalcSteamAPI2014(fswTip TIP)
        {
            // Every path below overwrites this starting value. Any exception is reported and
            // returns 0 rather than propagating.
            double StmRate = Constants.Defines.UNKNOWN;

            try
            {
                if (TIP.PrimaryFluid.HasComposition == false)
                {
                    // Without a composition, the rate falls back to the mole-weight formula, with
                    // a warning written to the case for every call.
                    StmRate = TIP.PrimaryMassFlow.Value * (0.68 - 10.8 / TIP.PrimaryFluid.MoleWt.Value);
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Tip {0}, Assist Fluid rate calculated from overall mole weight basis since fluid has no defined composition", TIP.Name)));
                }
                else
                {
                    // calculate steam ratio mass fraction
                    double TotalSteamRatio = 0;

                    // The total ratio is the sum over components of steam ratio times mass
                    // fraction. For example, fractions of 0.6 and 0.4 with ratios of 0.3 and 0.1
                    // give 0.22 kg/kg.
                    for (int i = 0; i < TIP.PrimaryFluid.Composition.Count; i++)
                    {
                        // required Absorbion rate of component
                        double ComponentSteamRatio = TIP.PrimaryFluid.Composition.GetComponent(i).SteamRatio.Value;
                        double ComponentMassFraction = TIP.PrimaryFluid.Composition.GetMassFraction(i);
                        if (generics.IsUnknown(ComponentMassFraction) || generics.IsUnknown(ComponentSteamRatio))
                        {
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Tip {0}, assist fluid steam rate calculation error, steam rate set to 0.0", TIP.Name)));
                            // One unknown component stops the loop. The total is then marked
                            // unknown and the rate below becomes 0.
                            TotalSteamRatio = Constants.Defines.UNKNOWN;
                            break;
                        }
                        TotalSteamRatio += ComponentSteamRatio * ComponentMassFraction;
                    }

                    if (!generics.IsUnknown(TotalSteamRatio))
                    {
                        // Above 0.5 kg/kg only a warning is given. The rate itself is not limited
                        // here.
                        if (TotalSteamRatio > 0.5)
                        {
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Tip {0}, required steam ratio calculated exceeds 0.5 kg/kg which risks quenching flare", TIP.Name)));
                        }
                    }

                    // Calculate flow

                    StmRate = (generics.IsUnknown(TotalSteamRatio)) ? 0 : TotalSteamRatio * TIP.PrimaryMassFlow.Value;
                }

            }
            catch
            {
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Tip {0}, unknown error calculating assist fluid steam rate, steam rate set to 0.0", TIP.Name)));
                StmRate = 0;
            }

            return StmRate;
        }

        /// <summary>
        /// Calculates the required amount of steam using API 2014 Method for HP and LP NZ
        /// air.  This is the same method as steam but the mole fractions are now based on defined 
        /// conditions.
        /// </summary>
        double CalcLPAirAPI2014(fswTip TIP)
        {
            double AirRate = 0.0;

            try
            {
                if (TIP.PrimaryFluid.HasComposition == false)
                {
                    string Msg = string.Format("Assist Fluid air rate cannot be calculated since fluid has no defined composition, air rate set to 0.0");
                    // The missing composition is thrown so that it goes through the single
                    // warning-and-zero path in the catch below.
                    throw new fsexFlaresimException(Msg);
                }
                else
                {
                    // calculate mass o2 fraction absorbed
                    double TotalAirO2Rate = 0.0;
                    fswComposition Comp = TIP.PrimaryFluid.Composition;
                    for (int i = 0; i < Comp.CompList.Count; i++)
                    {
                        fswComponent CurrentComp = (fswComponent)Comp.GetComponent(i);

                        // use this because the current components i.e. GetCase().Library equivalent may not have been updated in estimated comp case
                        double ComponentStoicO2 = CurrentComp.StoichiometricO2();
                        
                        // unlikely this will ever happen, but just in case
                        if (generics.IsUnknown(ComponentStoicO2))
                        {
                            string Msg = string.Format("Unknown stoichiometric O2 for component {0}", CurrentComp.Name);
                            throw new fsexFlaresimException(Msg);
                        }

                        // This is the the molar absorbed air for the current component
                        ComponentStoicO2 = ComponentStoicO2 * Comp.GetMoleFraction(i) * TIP.PrimaryMoleFlow.Value;
                        // Saturated and unsaturated components take different percentage
                        // multipliers from the two user ratios.
                        if (CurrentComp.IsSaturated())
                        {
                            TotalAirO2Rate += ComponentStoicO2 * this._lpAirRatioSaturated.CalculationValue;
                        }
                        else
                        {
                            TotalAirO2Rate += ComponentStoicO2 * this._lpAirRatioUnSaturated.CalculationValue;
                        }
                    }

                    // Dividing by 0.21 turns the O2 flow into an air molar flow, and multiplying
                    // by 28.84 turns that into a mass flow. For example, 1 O2 unit gives 4.76
                    // molar units of air and about 137 mass units.
                    AirRate = TotalAirO2Rate / 0.21 * 28.84;
                }
            }
            // either these errors were handled and rethrown from lower level (have to be careful that the lower level doesn't add erroronto the stack because they are often handled) or they occur here
            catch (fsexFlaresimException ex)
            {
                // Flaresim exceptions carry their own message, which is prefixed with the tip
                // name. The rate is then set to 0.
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Tip {0}, {1}", TIP.Name, ex.Message)));
                AirRate = 0;
            }
            // all other exceptions report a generic warning
            catch
            {
                
                GetCase().AddErrorMessage(new fswError(fswErrorEnum.eWarning, string.Format("Tip {0}, unknown error calculating assist fluid air rate, air rate set to 0.0", TIP.Name)));
                AirRate = 0;
            }
            return AirRate;
        }

        /// <summary>
        /// Determines the Flame Factor as a function of the assist ratio.  Where a factor in excess of unity 
        /// signifies that the flame shortening effects of using an assist fluid are outweighed by the improved
        /// mixing due to using a lower velocity assist fluid.
        /// </summary>
        /// <param name="MF">Primary mass flow (tip)</param>
        /// <param name="FA">Assist fluid mass flow (tip)</param>
        public double CalcFFactorCorrection(double MF, double FA)
        {
            double FFactor = 1;
            // An unknown assist flow or the correction being switched off gives a neutral factor
            // of 1. MF is not checked for zero before the division below.
            if (generics.IsUnknown(FA))
                return 1;
            
            if (!this._applyEmissivityCorrection.Value)
               return 1;
            
            double AFRatio = FA / MF;
            switch (AssistFluidType)
            {
                case globals.fswAssistFluidTypeEnum.atAir:
                    int lLower = 0;
                    int lHigher;
                    // Find lower point
                    do
                    {
                        // The loop walks up until it reaches the first table point above the
                        // ratio. lHigher ends as the point at or below the ratio, and lLower as
                        // the point after it.
                        lHigher = lLower;
                        lLower++;
                    } while (lLower < 6 && _airFactor[0, lLower] <= AFRatio);

                    double AFGrad = (_airFactor[1, lLower] - _airFactor[1, lHigher]) / (_airFactor[0, lLower] - _airFactor[0, lHigher]);
                    double AFLInt = _airFactor[1, lHigher] - AFGrad * _airFactor[0, lHigher];
                    // This is linear interpolation between the two table points. For example, a
                    // ratio of 4 lies between 3 (0.75) and 5 (0.60), giving 0.675.
                    FFactor = AFGrad * AFRatio + AFLInt;
                    break;

                case globals.fswAssistFluidTypeEnum.atSteam:
                    // For steam, a ratio of 0.5 gives 1 − 0.3 × 0.435 ≈ 0.87.
                    FFactor = 1 - 0.3 * System.Math.Pow(AFRatio, 1.2);
                    break;
            }
                
            return FFactor;
        }
             
        /// <summary>
        /// Determines the Assist Flame Length ratio.
        /// </summary>
        public double CalcLengthCorrection(double MF, double AF)
        {
            double ALRatio;
            double ALength = 1.0;
            int LowerIndex;
            int UpperIndex;
            double AGrad;
            double AInt;
            if (generics.IsUnknown(AF))
                return 1.0;

            // An unknown assist flow or the correction being switched off gives 1.0. The ratio is
            // capped at 80, the last table point.
            if (!this._applyLengthCorrection.Value)
                return 1.0;

            ALRatio = AF / MF;
            if (ALRatio > 80.0)
                ALRatio = 80.0;
            switch (this._fluidType)
            {
                case globals.fswAssistFluidTypeEnum.atAir:
                    // Find lower point
                    LowerIndex = 0;
                    // The search stops at index 6, so ratios at the top of the table interpolate
                    // on the last segment.
                    do
                    {
                        UpperIndex = LowerIndex;
                        LowerIndex += 1;
                    } while (LowerIndex < 6 && _airLength[0,LowerIndex] <= ALRatio);

                    AGrad = (_airLength[1, LowerIndex] - _airLength[1, UpperIndex]) / (_airLength[0, LowerIndex] - _airLength[0, UpperIndex]);
                    AInt = _airLength[1, UpperIndex] - AGrad * _airLength[0, UpperIndex];
                    // For example, a ratio of 4 lies between 3 (0.75) and 5 (0.50). The slope is
                    // −0.125, so the result is 0.625.
                    ALength = AGrad * ALRatio + AInt;
                    break;

                case globals.fswAssistFluidTypeEnum.atSteam:
                    // For steam, the length falls with the ratio and is floored at 0.5. For
                    // example, a ratio of 0.5 gives about 0.76.
                    ALength = 1.0 - 0.5 * System.Math.Pow(ALRatio, 1.05);
                    if (ALength < 0.5)
                        ALength = 0.5;
                    break;
            }
            return ALength;
        }

               /// <summary>
        /// Determines the NZ Noise adjustment for assist rate.
        /// </summary>
        public void CalcNoiseAdjustment(double mf, double af, double afideal, out double[] sp)
        {
            // Every one of the ten entries is always written. Invalid inputs fill the array with
            // -32767.0, and air fills it with zeros.
            sp = new double[10];
            if (mf > 0.0 && !generics.IsUnknown(af) && afideal > 0.0)
            {
                double afr = af / afideal;
                // The ratio of actual to ideal assist is capped at 4.
                if (afr > 4.0)
                    afr = 4.0;

                switch (this._fluidType)
                {
                    case globals.fswAssistFluidTypeEnum.atAir:
                        for (var i = 0; i <= 9; i++)
                            sp[i] = 0.0;
                        break;

                    case globals.fswAssistFluidTypeEnum.atSteam:
                        // At or above the ideal rate, each table value is raised by 4.32898 ×
                        // ln(afr). For example, afr = 2 adds about 3.0. Below the ideal rate, the
                        // table is scaled linearly down toward zero.
                        if (afr >= 1.0)
                        {
                            for (var i = 0; i <= 9; i++)
                                sp[i] = _steamNoise[i] + 4.32898 * System.Math.Log(afr);
                        }
                        else
                        {
                            for (var i = 0; i <= 9; i++)
                                sp[i] = afr * _steamNoise[i];
                        }
                        break;
                }
            }
            else
            {
                for (var i = 0; i <= 9; i++)
                    sp[i] = Constants.Defines.UNKNOWN;
            }
        }
        #endregion
        #region caseStudy

        List<csVarWrapper> _csInputVars;
        List<csVarWrapper> _csInputRangeVars;
        List<csVarWrapper> _csResultVars;
        string _sortOrder;


        public List<csVarWrapper> GetInputVars
        {
            get { return _csInputVars; }
        }

        public List<csVarWrapper> GetInputRangeVars
        {
            get { return _csInputRangeVars; }
        }

        public List<csVarWrapper> GetResultVars
        {
            get { return _csResultVars; }
        }

        public List<csActionOption> GetActionOptions
        {
            // This type offers no case study actions, and RunAction does nothing.
            get { return null; }
        }

        public string SortOrder
        {
            get { return _sortOrder; }
        }

        public void Sort(string SortType)
        {
            // Sorting is skipped when the requested order is already applied. Unknown sort types
            // fall back to ByIndex.
            if (SortType != _sortOrder)
            {
                switch (SortType)
                {
                    case "ByIndex":
                        _csInputVars.Sort(new csWrapperCompareIdx());
                        _csInputRangeVars.Sort(new csWrapperCompareIdx());
                        _csResultVars.Sort(new csWrapperCompareIdx());
                        _sortOrder = "ByIndex";
                        break;

                    case "ByAlpha":
                        _csInputVars.Sort(new csWrapperCompare());
                        _csInputRangeVars.Sort(new csWrapperCompare());
                        _csResultVars.Sort(new csWrapperCompare());
                        _sortOrder = "ByAlpha";
                        break;

                    default:
                        _csInputVars.Sort(new csWrapperCompareIdx());
                        _csInputRangeVars.Sort(new csWrapperCompareIdx());
                        _csResultVars.Sort(new csWrapperCompareIdx());
                        _sortOrder = "ByIndex";
                        break;
                }
            }
        }

        public void InitialiseCaseStudy()
        {
            _csInputVars = new List<csVarWrapper>();
            _csInputRangeVars = new List<csVarWrapper>();
            _csResultVars = new List<csVarWrapper>();

            _csInputVars.Add(new csVarWrapper("Fluid Type", _fluidTypeString, 1));
            _csInputVars.Add(new csVarWrapper("Flow Basis", _flowBasisString, 2));
            _csInputVars.Add(new csVarWrapper("Smokeless Air Method", _smokelessAirMethodString, 3));
            _csInputVars.Add(new csVarWrapper("Smokeless Steam Method", _smokelessSteamMethodString, 4));
            _csInputVars.Add(new csVarWrapper("Flow Ratio User", _userFlowRatio, 5));
            _csInputVars.Add(new csVarWrapper("Apply Emissivity Corr.", _applyEmissivityCorrection, 6));
            _csInputVars.Add(new csVarWrapper("Apply Length Corr.", _applyLengthCorrection, 7));
            _csInputVars.Add(new csVarWrapper("LP Air Ratio Saturated", _lpAirRatioSaturated, 8));
            _csInputVars.Add(new csVarWrapper("LP Air Ratio UnSaturated", _lpAirRatioUnSaturated, 9));
            // The inputs start in alphabetical order, but _sortOrder is left unset. A first Sort
            // call will therefore always re-sort.
            _csInputVars.Sort(new csWrapperCompare());
            _csResultVars.Sort(new csWrapperCompare());

            // The range list holds only the numeric inputs, and it shares the same wrapper objects
            // as the input list.
            foreach (csVarWrapper V in _csInputVars)
            {
                if (V.VarType == csVarTypeEnum.csvtDNum)
                    _csInputRangeVars.Add(V);
            }
        }

        public void RunAction(string SaveRoot, csAction TheAction)
        {
        }
        #endregion
    }
}
