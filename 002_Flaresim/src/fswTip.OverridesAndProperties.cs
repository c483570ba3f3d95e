/*
 * Provides the validation, result clearing, view refresh and reference upkeep for a flare tip,
 * plus accessors for its inputs and results. Most properties hand back the tip's value objects
 * (dimnumber, stringvalue, boolvalue, intnumber) themselves, so callers read and change inputs
 * through those objects rather than through setters here. ClearResults is the central step:
 * Ignore, Activate, Delete and the RadiationMethodInfo setter call it, and with Local true it also
 * refreshes status in the view, the case's tip collection and the owner, then calls the owner's
 * ClearResults with false. UpdateView does nothing while the case is calculating, and ViewData
 * makes up for skipped updates by fully refreshing a hidden or minimized window before showing it.
 * AddedObject, DeletedObject and RenamedObject keep the stack, fluid and assist fluid choice lists
 * and held references in step with the case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace Flaresim
{
 /// <summary>
 /// The tip class
 /// </summary>
    #region definition
    public partial class fswTip : fswObj, Flaresim.ICaseStudy
    {
        #endregion

        #region Methods
        /// <summary>
        /// Checks the inputs in a fixed order and stops at the first problem, setting Status to a
        /// short message and, when WriteStatus is true, adding an error prefixed with the tip's
        /// Name to the case. It returns true only when every check passes. Because it stops early,
        /// the order decides what the user sees: a tip with neither a primary fluid nor a stack
        /// reports only the missing fluid.
        /// </summary>
        public override bool IsReady(bool WriteStatus)
        {
            // Slot 0 of the fluid and flow arrays holds the primary stream and slot 1 the
            // secondary one.
            if (this._tipFluid[0] == null)
            {
                Status = "Primary Fluid Not Selected";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Primary Fluid Not Selected", Name)));
                return false;
            }

            // The fluid's own IsReady gets the same WriteStatus, so any errors it adds reach the
            // case before this tip's error.
            if (!this._tipFluid[0].IsReady(WriteStatus))
            {
                Status = "Primary Fluid Not Ready";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Primary Fluid Not Ready", Name)));
                return false;
            }

            // Either a mass or a mole flow is enough; the check fails only when both are unknown.
            if (_massFlow[0].IsUnknown && this._moleFlow[0].IsUnknown)
            {
                Status = "Unknown Primary Flow Rate";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:UnknownPrimary Flow Rate", Name)));
                return false;
            }

            // The secondary fluid, its flow and the maximum F factor are required only for the
            // "Combined HP/LP" tip type; any other type skips this block and never looks at slot
            // 1.
            if (_tipType.Value == "Combined HP/LP")
            {
                if (this._tipFluid[1] == null)
                {
                    Status = "Unknown Secondary Fluid Not Selected";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Secondary Fluid Not Selected", Name)));
                    return false;
                }

                if (!this._tipFluid[1].IsReady(WriteStatus))
                {
                    Status = "Secondary Fluid Not Ready";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Secondary Fluid Not Ready", Name)));
                    return false;
                }

                if (this._massFlow[1].IsUnknown && this._moleFlow[1].IsUnknown)
                {
                    Status = "Unknown Secondary Flow Rate";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Secondary Flow Rate", Name)));
                    return false;
                }

                if (_emmisivityMax.IsUnknown)
                {
                    Status = "Unknown Maximum F Factor";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Maximum F Factor", Name)));
                    return false;
                }
            }

            // An assist fluid is optional: with none selected nothing is checked, but a selected
            // one must itself report ready.
            if (_assistFluid != null)
            {
                if (!_assistFluid.IsReady(WriteStatus))
                {
                    Status = "Assist Fluid Not Ready";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Assist Fluid {1} Not Ready", Name, _assistFluid.Name)));
                    return false;
                }
            }

            // Every tip must sit on a stack; this reference is cleared by DeletedObject when its
            // stack is removed.
            if (_onStack == null)
            {
                Status = "Stack Not Selected";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Stack Not Selected", Name)));
                return false;
            }

            if (this._length.IsUnknown)
            {
                Status = "Unknown Tip Length";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Tip Length", Name)));
                return false;
            }

            if (this._theta1.IsUnknown)
            {
                Status = "Unknown Tip Angle to Horizontal";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Tip Angle to Horizontal", Name)));
                return false;
            }

            if (this._theta2.IsUnknown)
            {
                Status = "UnknownTip Angle from North";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Tip Angle From North", Name)));
                return false;
            }

            if (this._diameter.IsUnknown)
            {
                Status = "Unknown Tip Diameter";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Tip Diameter ", Name)));
                return false;
            }

            if (this._roughness.IsUnknown)
            {
                Status = "Unknown Roughness";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Roughness", Name)));
                return false;
            }

            if (_riserDiameter.IsUnknown)
            {
                Status = "Unknown Riser Diameter";
                if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown Riser Diameter", Name)));
                return false;
            }

            // When the opening is calculated, the effective opening is a result that ClearResults
            // resets, so it is required as an input only when calculation is turned off.
            if (!_calcOpening.Value)
            {
                if (this._effectiveOpening.IsUnknown)
                {
                    Status = "Unknown Burner Opening";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown UnknownBurner Opening", Name)));
                    return false;
                }
            }

            // StartsWith means any F factor method string beginning with "User Specified" requires
            // the user F factor.
            if (_fFactorMethodString.Value.StartsWith("User Specified"))
            {
                if (this._emmisivityUser.IsUnknown)
                {
                    Status = "Unknown User F Factor";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:Unknown User F Factor", Name)));
                    return false;
                }
            }

            // A user-specified flame length needs both the multiplier and the power known; each is
            // checked separately.
            if (_flameLengthMethodString.Value.StartsWith("User Specified"))
            {
                if (_flameLengthUserMultiplier.IsUnknown)
                {
                    Status = "Flame Length Multiplier Unknown";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:User Defined Flame Length Multiplier  Unknown", Name)));
                    return false;
                }
                if (_flameLengthUserPower.IsUnknown)
                {
                    Status = "Flame Length Multiplier Unknown";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:User Defined Flame Length Multiplier Power Unknown", Name)));
                    return false;
                }
            }

            // The "Acoustic Efficiency" combustion noise method requires the efficiency value.
            if (_combNoiseMethodString.Value == "Acoustic Efficiency")
            {
                if (_combNoiseEfficiency.IsUnknown)
                {
                    Status = "User F Factor Unknown";
                    if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:User F Factor Unknown", Name)));
                    return false;
                }
            }
            if (_combNoiseMethodString.Value == "User Reference")
            {
                // The "User Reference" noise method needs the first ten spectrum values all known,
                // so the spectrum array must hold at least ten entries.
                for (int i = 0; i < 10; i++)
                {
                    if (_combNoiseSpectrumData[i].IsUnknown)
                    {
                        Status = "User Noise Data Incomplete";
                        if (WriteStatus) GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError, string.Format("{0}:User Noise Data Incomplete", Name)));
                        return false;
                    }
                }
            }

            return true;

        }

        /// <summary>
        /// Marks the tip inactive and clears its results with Local true, so the status change also
        /// reaches the case's tip list and the owner; the cast requires Owner to be an fswCase.
        /// </summary>
        public override void Ignore()
        {
            _isactive.Value = false;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Reactivates the tip; results are cleared so nothing computed before it was ignored is
        /// shown, and the owning case refreshes the tip's status.
        /// </summary>
        public override void Activate()
        {
            _isactive.Value = true;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// Tears the tip down: hides its windows, clears results if it is active, removes it from
        /// the case's tip collection by Key, then runs the base deletion last.
        /// </summary>
        public override void Delete()
        {
            if (_tipView != null)
            {
                _tipView.Hide();
                // Dropping the reference means a later ViewData would build a fresh editor rather
                // than reuse this one.
                _tipView = null;
            }
            if (_dynView != null)
            {
                _dynView.Hide();
                _dynView.Close();
            }

            // An ignored tip already had its results cleared when Ignore ran, so only an active
            // tip needs it here.
            if (_isactive.Value) ClearResults(true);

            GetCase().Tips.Remove(Key);
            base.Delete();
        }

        /// <summary>
        /// Builds the editor on the first call and records it as the general view; returns that
        /// view after showing it.
        /// </summary>
        public override System.Windows.Forms.Control ViewData()
        {
            if (_tipView == null)
            {
                _tipView = new viewTip(this);
                _fswView = _tipView;
            }
            else
            {
                // UpdateView pushes changes only to a visible, non-minimized window, so a hidden
                // or minimized editor may be stale; all four parts are refreshed before it is
                // shown again.
                if (!_tipView.Visible || _tipView.WindowState == FormWindowState.Minimized)
                {
                    _tipView.UpdateReferences();
                    _tipView.UpdateData();
                    _tipView.UpdateResults();
                    _tipView.UpdateStatus();
                }
            }

            _tipView.Show();
            return _fswView;
        }

        /// <summary>
        /// Refreshes the parts of the editor named by Scope, then passes the same request on to the
        /// dynamics view if one exists.
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope)
        {
            // While the case is calculating, neither the editor nor the dynamics view is
            // refreshed.
            if (GetCase().IsCalculating) return;

            if (_tipView != null && _tipView.Visible && (_tipView.WindowState != FormWindowState.Minimized))
            {
                // A Scope of 0 refreshes every part; any single value refreshes only its part, so
                // uvResults runs UpdateResults alone.
                if (Scope == 0 || Scope == globals.fswUpdateViewEnum.uvReferences) _tipView.UpdateReferences();
                if (Scope == 0 || Scope == globals.fswUpdateViewEnum.uvData) _tipView.UpdateData();
                if (Scope == 0 || Scope == globals.fswUpdateViewEnum.uvResults) _tipView.UpdateResults();
                if (Scope == 0 || Scope == globals.fswUpdateViewEnum.uvStatus) _tipView.UpdateStatus();
            }

            // The dynamics view is updated even when the editor is hidden or minimized.
            if (_dynView != null) DynamicsUpdateView(Source, Scope);//Update the dynamics if they exist
        }

        /// <summary>
        /// Resets calculated values to UNKNOWN and empties computed collections, then notifies
        /// views. It does nothing during a recall, and the reset itself runs only while _resultsok
        /// is set; the flag is cleared at the end, so a second call skips the reset but with Local
        /// true still sends the notifications.
        /// </summary>
        public override void ClearResults(bool Local)
        {
            if (GetCase().InRecall) return;

            if (_resultsok)
            {
                _emmisivity.Value = Constants.Defines.UNKNOWN;

                // Assist rate and ratio are reset when there is no assist fluid or when its basis
                // is smokeless; for any other basis they are kept.
                if (_assistFluid == null)
                {
                    _assistFluidRate.Value = Constants.Defines.UNKNOWN;
                    _assistFluidRatio.Value = Constants.Defines.UNKNOWN;                    
                }
                else 
                {
                    if (_assistFluid.AssistFluidBasis == globals.fswAssistFluidBasisEnum.abSmokeless)
                    {
                        _assistFluidRate.Value = Constants.Defines.UNKNOWN;
                        _assistFluidRatio.Value = Constants.Defines.UNKNOWN;                    
                    }
                }

                // The opening is cleared only when it is calculated, so a user-entered opening
                // survives.
                if (_calcOpening.Value) _effectiveOpening.Value = Constants.Defines.UNKNOWN;

                _velocity.Value = Constants.Defines.UNKNOWN;
                _machNumber.Value = Constants.Defines.UNKNOWN;
                _volumeFlow.Value = Constants.Defines.UNKNOWN;
                // A value of 2 marks the flow type as not yet known; TipFlowTypeString shows an
                // empty string for it.
                _isCritical = 2;
                _contraction.Value = Constants.Defines.UNKNOWN;

                _heatRelease.Value = Constants.Defines.UNKNOWN;
                _flameLength.Value = Constants.Defines.UNKNOWN;
                _apiFlameLength.Value = Constants.Defines.UNKNOWN;
                // Exit temperature is cleared through CalculationValue, unlike the other results,
                // which use Value.
                _exitTemperature.CalculationValue = Constants.Defines.UNKNOWN;

                _PresDropEngine.Clear();

                _tipOutletPressure.Value = Constants.Defines.UNKNOWN;
                _tipTotalOutletPressure.Value = Constants.Defines.UNKNOWN;
                _tipBackPressure.Value = Constants.Defines.UNKNOWN;
                _tipTotalBackPressure.Value = Constants.Defines.UNKNOWN;
                _tipDP.Value = Constants.Defines.UNKNOWN;
                _tipTotalDP.Value = Constants.Defines.UNKNOWN;

                _sealBackPressure.Value = Constants.Defines.UNKNOWN;
                _sealTotalBackPressure.Value = Constants.Defines.UNKNOWN;
                _sealDP.Value = Constants.Defines.UNKNOWN;
                _sealTotalDP.Value = Constants.Defines.UNKNOWN;

                _stackBackPressure.Value = Constants.Defines.UNKNOWN;
                _stackTotalBackPressure.Value = Constants.Defines.UNKNOWN;
                _stackDP.Value = Constants.Defines.UNKNOWN;
                _stackTotalDP.Value = Constants.Defines.UNKNOWN;

                _noise.Value = Constants.Defines.UNKNOWN;
                _noiseDistance.Value = Constants.Defines.UNKNOWN;
                CombustionNoise.ClearResults();
                JetNoise.ClearResults();
                NoiseSpectrum.ClearResults();

                _endOfTip.ClearValues();

                // The flame shape arrays are dropped and their count set to zero, so code reading
                // them after a clear must allow for null.
                _flameShape = null;
                _flameMidPoints = null;
                _flameShapePoints = 0;

                _windspeedAtTip.Value = Constants.Defines.UNKNOWN;

                ClearPurgeResults(null);


                _heatReleaseShape.Value = Constants.Defines.UNKNOWN;
                _startVelocity.Value = Constants.Defines.UNKNOWN;
                _sonic.Value = Constants.Defines.UNKNOWN;
                _exitChoked = false;

                // Assist corrections go back to 1.0, the value that leaves a multiplied length or
                // F factor unchanged.
                _assistLengthCorrection = 1.0;
                _assistFFactorCorrection = 1.0;

                // The flame temperature is reset only when its status marks it as calculated, so a
                // user-entered flame temperature is kept.
                if (_flameTemperature.Status == globals.StatusEnum.dnsCalculated) _flameTemperature.Value = Constants.Defines.UNKNOWN;
                _flameTemperatureCalc.Value = Constants.Defines.UNKNOWN;

                _adiabaticFlameTemp.Value = Constants.Defines.UNKNOWN;

                _totalCombGasMole.Value = Constants.Defines.UNKNOWN;
                _totalCombGasMass.Value = Constants.Defines.UNKNOWN;
                _combGases.Clear();

                // Dynamics results are kept while the case is running a case study.
                if (!GetCase().InCaseStudy) DynamicsClearResults();

                // The results view is refreshed before _resultsok is cleared.
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                _resultsok = false;
            }

            // With Local true the clear is announced outward: own status, the case's tip list data
            // and status, owner status, and finally the owner's ClearResults with false.
            if (Local)
            {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                GetCase().Tips.UpdateView(this, globals.fswUpdateViewEnum.uvData);  //Need for bypass tips
                GetCase().Tips.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }

        /// <summary>
        /// Refreshes choice lists when an object joins the case. Matching compares the exact
        /// runtime type with the type found by name, so an object of a derived class matches none
        /// of the branches.
        /// </summary>
        public override void AddedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                _onStackString.SetObjectChoices();
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswFluid"))
            {
                _primaryFluidString.SetObjectChoices();
                _secondaryFluidString.SetObjectChoices();
                // The purge fluid choices are given the fixed entries "Nitrogen|Methane" along
                // with the refresh.
                _purgeFluid.SetObjectChoices("Nitrogen|Methane");
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswAssistFluid"))
            {
                // Assist fluid choices include a blank and "<None>" entry so the user can leave
                // the tip without assist.
                _assistFluidString.SetObjectChoices(" |<None>");
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
        }
        
        /// <summary>
        /// When an object leaves the case, refreshes the matching choice lists, drops any reference
        /// this tip holds to that object and blanks its name string, then refreshes the whole
        /// editor and the case's status. IsReady will then fail on the missing stack or fluid until
        /// a new one is chosen.
        /// </summary>
        public override void DeletedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                _onStackString.SetObjectChoices();
                if (_onStack == TheObj)
                {
                    _onStack = null;
                    _onStackString.Value = "";
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                GetCase().UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswFluid"))
            {
                _primaryFluidString.SetObjectChoices();
                _secondaryFluidString.SetObjectChoices();
                _purgeFluid.SetObjectChoices("Nitrogen|Methane");
                // Primary and secondary slots are checked independently, so a fluid used in both
                // is cleared from both.
                if (_tipFluid[0] == TheObj)
                {
                    _tipFluid[0] = null;
                    _primaryFluidString.Value = "";
                }
                if (_tipFluid[1] == TheObj)
                {
                    _tipFluid[1] = null;
                    _secondaryFluidString.Value = "";
                }
                // A deleted purge fluid falls back to "Nitrogen" rather than to a blank name.
                if (_purgeFluidObj == TheObj)
                {
                    _purgeFluid.Value = "Nitrogen";
                    _purgeFluidObj = null;
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                GetCase().UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswAssistFluid"))
            {
                _assistFluidString.SetObjectChoices(" |<None>");
                if (_assistFluid == TheObj)
                {
                    _assistFluid = null;
                    _assistFluidString.Value = "";
                }
                UpdateView(this, globals.fswUpdateViewEnum.uvAll);
                GetCase().UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
            }
        }

        /// <summary>
        /// After a rename, rebuilds the choice lists and rewrites each name string from the held
        /// object's current Name; the held references themselves do not change.
        /// </summary>
        public override void RenamedObject(fswObj TheObj)
        {
            if (TheObj.GetType() == Type.GetType("Flaresim.fswStack"))
            {
                _onStackString.SetObjectChoices();
                if (_onStack != null) _onStackString.Value = _onStack.Name;
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswFluid"))
            {
                _primaryFluidString.SetObjectChoices();
                _secondaryFluidString.SetObjectChoices();
                _purgeFluid.SetObjectChoices("Nitrogen|Methane");
                if (_tipFluid[0] != null) _primaryFluidString.Value = _tipFluid[0].Name;
                if (_tipFluid[1] != null) _secondaryFluidString.Value = _tipFluid[1].Name;
                if (_purgeFluidObj != null) _purgeFluid.Value = _purgeFluidObj.Name;
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);
            }
            else if (TheObj.GetType() == Type.GetType("Flaresim.fswAssistFluid"))
            {
                _assistFluidString.SetObjectChoices(" |<None>");
                if (_assistFluid != null) _assistFluidString.Value = _assistFluid.Name; 
                UpdateView(this, globals.fswUpdateViewEnum.uvReferences);

            }

        }

        #endregion
        #region properties

        /// <summary>
        /// Gets if there is a tip position error
        /// </summary>
        public bool TipPositionError
        {
            // Read-only flag; this file never sets it.
            get { return _tipPositionError; }
        }

        public  boolvalue ExpertMode
        {
            get { return _expertMode; }
        }
 
        public  stringvalue RadiationMethodString
        {
            get { return _radiationMethodString; }
        }

        /// <summary>
        /// Sets or returns the radiation method info class
        /// </summary>
        public RadiationInfo RadiationMethodInfo
        {
            // Returns the radiation method info last assigned; the getter does no other work.
            get { return _radiationMethodInfo; }
            // Stores the info, copies its default element count and position, then configures the
            // method settings. When the method string is "Global", element count and position come
            // from the case's calculation options; otherwise the info's MenuName is written into
            // the method string and element settings are reset only where their status is a fixed
            // default or fixed input, leaving other statuses alone. Afterwards the radiation
            // object is rebuilt, the data view refreshed and results cleared.
            set
            {
                _radiationMethodInfo = value;
                _defFlameElementCount.FixedValue = _radiationMethodInfo.DefaultFlameElements;
                _defElementPosition.FixedValue = _radiationMethodInfo.DefaultElementPosition;

                if (_radiationMethodString.Value == "Global")
                {
                    _flameElementCount.FixedValue = GetCase().CalcOptions.WorkingFlameElementCount.CalculationValue;
                    _elementPosition.FixedValue = GetCase().CalcOptions.WorkingElementPosition.CalculationValue; ;
                    // The F factor method is forced to the info's default unless the info takes an
                    // external F factor.
                    if (!_radiationMethodInfo.ExternalFFactor) _fFactorMethodString.FixedValue = _radiationMethodInfo.DefaultFFactorMethod;
                    // The flame length method is forced to the default unless expert mode is on
                    // and the info allows an external flame shape; in that case it is changed only
                    // when its status is a fixed input.
                    if (!GetCase().CalcOptions.ExpertMode.Value || !_radiationMethodInfo.ExternalFlameShape) _flameLengthMethodString.FixedValue = _radiationMethodInfo.DefaultFlameLengthMethod;
                    else if (_flameLengthMethodString.Status == globals.StatusEnum.dnsFixInput) _flameLengthMethodString.FixedDefaultedValue = _radiationMethodInfo.DefaultFlameLengthMethod;

                }
                else
                {
                    _radiationMethodString.Value = RadiationMethodInfo.MenuName;
                    if (_radiationMethodInfo.MultipleFlameElements)
                    {
                        if (_flameElementCount.Status == globals.StatusEnum.dnsFixDefault || _flameElementCount.Status == globals.StatusEnum.dnsFixInput)
                        {
                            _flameElementCount.FixedDefault = _radiationMethodInfo.DefaultFlameElements;
                        }
                    }
                    if (_radiationMethodInfo.VariableElementPosition)
                    {
                        if (_elementPosition.Status == globals.StatusEnum.dnsFixDefault || _elementPosition.Status == globals.StatusEnum.dnsFixInput)
                        {
                            _elementPosition.FixedDefaultValue = _radiationMethodInfo.DefaultElementPosition;
                        }
                    }
                    if (!_radiationMethodInfo.ExternalFFactor) _fFactorMethodString.FixedValue = _radiationMethodInfo.DefaultFFactorMethod;
                    if (!GetCase().CalcOptions.ExpertMode.Value || !_radiationMethodInfo.ExternalFlameShape) _flameLengthMethodString.FixedValue = _radiationMethodInfo.DefaultFlameLengthMethod;
                }

                _radiationObj = _radiationMethodInfo.CreateRadiationObject();  //Must come after the FlameLength method

                UpdateView(this, globals.fswUpdateViewEnum.uvData);
                // Clearing results after the change means no result from the previous radiation
                // method stays on show.
                ClearResults(true);
            }

        }

        public stringvalue TipTypeString
        {
            get { return _tipType; }
        }

        public intnumber BurnerCount
        {
            get { return _numOfBurners; }
        }

        public stringvalue SealTypeString
        {
            get { return _sealType; }
        }

        public stringvalue SealDiameterBasis
        {
            get { return _sealDiamBasis; }
        }


        public stringvalue FFactorMethodString
        {
            get { return _fFactorMethodString; }
        }


        public stringvalue FlameLengthString
        {
            get { return _flameLengthMethodString; }
        }

        public dimnumber FFactor
        {
            get { return _emmisivity; }
        }

        public dimnumber FFactorMax
        {
            get { return _emmisivityMax; }
        }

        public dimnumber FFactorUser
        {
            get { return _emmisivityUser; }
        }

        public dimnumber FlameLengthUserMultiplier
        {
            get { return _flameLengthUserMultiplier; }
        }

        public dimnumber FlameLengthUserPower
        {
            get { return _flameLengthUserPower; }
        }

        public intnumber FlameElementCount
        {
            get 
            { 
                // Returns the adjustable count only when the method supports multiple flame
                // elements, otherwise the default copied from the info; RadiationMethodInfo must
                // be set before this is read.
                if (_radiationMethodInfo.MultipleFlameElements) return _flameElementCount;
                else return _defFlameElementCount;
            }
        }
                
        public dimnumber ElementPosition
        {
            get
            {
                // Returns the adjustable position only when the method allows a variable element
                // position, otherwise the default copied from the info.
                if (_radiationMethodInfo.VariableElementPosition) return _elementPosition;
                else return _defElementPosition;
            }
        }

        public boolvalue CorrectUserFFactor
        {
            get { return _correctUserFFactor; }
        }

        public stringvalue DPCurveRefTUnit
        {
            get { return _DPCurveRefTUnit; }
        }

        public boolvalue DPCurveDisplayedNotSaved
        {
            get { return _DPCurveDisplayedNotSaved; }
            // Replaces the whole boolvalue object rather than its value.
            set { _DPCurveDisplayedNotSaved = value; }
        }

        public dimnumber DPCurveReferenceMw
        {
            get { return _DPCurveReferenceMw; }
        }

        public dimnumber[] DPCurveFlowData
        {
            get { return _DPCurveFlowData; }
        }

        public dimnumber[] DPCurveTipDPData
        {
            get { return _DPCurveTipDPData; }
        }

        public dimnumber[] DPCurveSealDPData
        {
            get { return _DPCurveSealDPData; }
        }

        public dimnumber DPCurveReferenceT
        {
            get { return _DPCurveReferenceT; }
        }

        /// <summary>
        /// Returns the string of the DP Curve Method String
        /// </summary>
        public stringvalue DPCurveMethodString
        {
            get
            {
                // Every read rebuilds the choices from the global DP curve list plus "User
                // Reference", so the list reflects curves present at the time of reading.
                _DPCurveMethodString.ReplaceChoices(fswFlaresim.DPCurves.DPCurveText + "|User Reference");
                return _DPCurveMethodString;
            }
        }

        public stringvalue DPCurveTypeUsedString
        {
            get { return _DPCurveTypeUsedString; }
        }

        public stringvalue DPCurveFlowBasis
        {
            get { return _DPCurveFlowBasis; }
        }

        public stringvalue DPCurveMassFlowUnit
        {
            get { return _DPCurveMassFlowUnit; }
        }

        public stringvalue DPCurveDPUnit
        {
            get { return _DPCurveDPUnit; }
        }

        public stringvalue DPCurveInterpolationBasis
        {
            get { return _DPCurveInterpolationBasis; }
        }

        public boolvalue NoiseCurveDisplayedNotSaved
        {
            get { return _NoiseCurveDisplayedNotSaved; }
            set { _NoiseCurveDisplayedNotSaved = value; }
        }

        public stringvalue CombNoiseMethodString
        {
            get { return _combNoiseMethodString; }
        }

        public stringvalue CombNoiseCurveString
        {
            get { return _combNoiseCurveString; }
        }

        /// <summary>
        /// Returns the combustion noise curve
        /// </summary>
        public NoiseCurve CombNoiseCurve
        {
            get { return _combNoiseCurve; }
        }

        public stringvalue CombNoisePeakFrequencyString
        {
            get { return _combNoisePeakFrequencyString; }
        }


        public dimnumber CombNoiseEfficiency
        {
            get { return _combNoiseEfficiency; }
        }

        public dimnumber RefHeatRelease
        {
            get { return _combNoiseHeatRelease; }
        }

        public stringvalue JetNoiseMethodString
        {
            get { return _jetNoiseMethodString; }
        }

        /// <summary>
        /// IsReady requires the first ten of these to be known when the "User Reference" noise
        /// method is chosen.
        /// </summary>
        public dimnumber[] CombNoiseSpectrumData
        {
            get { return _combNoiseSpectrumData; }
        }

        public dimnumber Length
        {
            get { return _length; }
        }

        public dimnumber Theta1
        {
            get { return _theta1; }
        }

        public dimnumber Theta2
        {
            get { return _theta2; }
        }

        public dimnumber Diameter
        {
            get { return _diameter; }
        }

        public dimnumber BurnerOpening
        {
            // The effective opening is an input when CalculateOpening is false and a calculated
            // result, cleared by ClearResults, when it is true.
            get { return _effectiveOpening; }
        }

        public dimnumber RiserDiameter
        {
            get { return _riserDiameter; }
        }

        public dimnumber Roughness
        {
            get { return _roughness; }
        }

        public dimnumber ContractionSpec
        {
            get { return _contractionSpec; }
        }

        public dimnumber ExitLossCoefficient
        {
            get { return _exitLoss; }
        }

        public dimnumber OutletPressureSpec
        {
            get { return _tipOutletPressureSpec; }
        }

        public boolvalue CalculateOpening
        {
            get { return _calcOpening; }
        }

        public dimnumber LastSizeMach
        {
            get { return _lastSizeMach; }
        }

        /// <summary>
        /// Returns the stack on which the tip resides
        /// </summary>
        public fswStack OnStack
        {
            // Null until a stack is chosen, and set back to null when that stack is deleted.
            get { return _onStack; }
        }

        public stringvalue OnStackString
        {
            get { return _onStackString; }
        }

        public fswSizeTip Sizer
        {
            get { return _sizer; }
        }

        public stringvalue PrimaryFluidString
        {
            get { return _primaryFluidString; }
        }

        public stringvalue SecondaryFluidString
        {
            get { return _secondaryFluidString; }
        }

        public fswFluid PrimaryFluid
        {
            // Null until a fluid is selected or after the selected fluid is deleted.
            get { return _tipFluid[0]; }
        }

        public fswFluid SecondaryFluid
        {
            get { return _tipFluid[1]; }
        }

        public dimnumber PrimaryMassFlow
        {
            // IsReady accepts the primary stream when either this or PrimaryMoleFlow is known.
            get { return _massFlow[0]; }
        }

        public dimnumber SecondaryMassFlow
        {
            get { return _massFlow[1]; }
        }

        public dimnumber PrimaryMoleFlow
        {
            get { return _moleFlow[0]; }
        }

        public dimnumber SecondaryMoleFlow
        {
            get { return _moleFlow[1]; }
        }

        public dimnumber BBLFlow
        {
            get { return _bblFlow; }
        }

        public fswAssistFluid AssistFluid
        {
            get { return _assistFluid; }
        }

        public stringvalue AssistFluidName
        {
            get { return _assistFluidString; }
        }

        public dimnumber AssistFluidRate
        {
            get { return _assistFluidRate; }
        }

        public dimnumber AssistFluidRateUser
        {
            get { return _assistFluidRateUser; }
        }

        public dimnumber AssistFluidFlowRatio
        {
            get { return _assistFluidRatio; }
        }

        public dimnumber FlameTemperature
        {
            get { return _flameTemperature; }
        }

        public dimnumber FlameTemperatureCalc
        {
            get { return _flameTemperatureCalc; }
        }

        /// <summary>
        /// Returns the mass ratio of combustion air per mass of steam per mass of VAM to burn.
        /// </summary>
        public dimnumber CombustionAirRatio
        {
            get { return _combAirRatio; }
        }

        public stringvalue CombGasMethod
        {
            get { return _combGasMethod; }
        }

        public stringvalue NOxBasis
        {
            get { return _NOxBasis; }
        }

        public dimnumber NOxRate
        {
            get { return _NOxRate; }
        }

        public stringvalue COBasis
        {
            get { return _COBasis; }
        }

        public dimnumber CORate
        {
            get { return _CORate; }
        }

        public stringvalue HCBasis
        {
            get { return _HCBasis; }
        }

        public dimnumber HCRate
        {
            get { return _HCRate; }
        }

        public dimnumber CombustionEfficiency
        {
            get { return _combEfficiency; }
        }

        /// <summary>
        /// Returns true if the combustion efficiency should be used to determine the heat release
        /// </summary>
        public boolvalue UseCombEffForHeatRelease
        {
            get { return _useCombEffForHeatRelease; }
        }

        public dimnumber HydrocarbonEfficiency
        {
            get { return _hydrocarbonEfficiency; }
        }

        public dimnumber AromaticEfficiency
        {
            get { return _aromaticEfficiency; }
        }

        public dimnumber COCH4Ratio
        {
            get { return _COCH4Ratio; }
        }

        public dimnumber H2SEfficiency
        {
            get { return _H2SEfficiency; }
        }

        public dimnumber ExitVelocity
        {
            get { return _velocity; }
        }

        public dimnumber MachNumber
        {
            get { return _machNumber; }
        }

        public string TipFlowTypeString
        {
            get
            {
                // 0 means sub-critical and 1 critical; 2, the value ClearResults sets, and any
                // other value give an empty string.
                switch (_isCritical)
                {
                    case 0: return "Sub-Critical";
                    case 1: return "Critical";
                    case 2: return "";
                    default: return "";
                }
            }
        }

        public dimnumber ContractionCoeff
        {
            get { return _contraction; }
        }


        public dimnumber HeatRelease
        {
            get { return _heatRelease; }
        }

        public dimnumber FlameLength
        {
            get { return _flameLength; }
        }

        public dimnumber APIFlameLength
        {
            get { return _apiFlameLength; }
        }

        public dimnumber TipOutletPressure
        {
            get { return _tipOutletPressure; }
        }

        public dimnumber TipBackPressure
        {
            get { return _tipBackPressure; }
        }

        public dimnumber SealBackPressure
        {
            get { return _sealBackPressure; }
        }

        public dimnumber StackBackPressure
        {
            get { return _stackBackPressure; }
        }

        public dimnumber TipTotalOutletPressure
        {
            get { return _tipTotalOutletPressure; }
        }

        public dimnumber TipTotalBackPressure
        {
            get { return _tipTotalBackPressure; }
        }

        public dimnumber SealTotalBackPressure
        {
            get { return _sealTotalBackPressure; }
        }

        public dimnumber StackTotalBackPressure
        {
            get { return _stackTotalBackPressure; }
        }

        public dimnumber TipDP
        {
            get { return _tipDP; }
        }

        public dimnumber SealDP
        {
            get { return _sealDP; }
        }

        public dimnumber StackDP
        {
            get { return _stackDP; }
        }

        public dimnumber TipTotalDP
        {
            get { return _tipTotalDP; }
        }

        public dimnumber SealTotalDP
        {
            get { return _sealTotalDP; }
        }

        public dimnumber StackTotalDP
        {
            get { return _stackTotalDP; }
        }

        public dimnumber HeatReleaseShape
        {
            get { return _heatReleaseShape; }
        }

        public dimnumber Sonic
        {
            get { return _sonic; }
        }

        public bool ExitChoked
        {
            get { return _exitChoked; }
            // A plain flag set by callers; ClearResults resets it to false.
            set { _exitChoked = value; }
        }

        public dimnumber ExitTemperature
        {
            get { return _exitTemperature; }
        }
        public dimnumber StartVelocity
        {
            get { return _startVelocity; }
        }

        public double AssistLengthCorrection
        {
            get { return _assistLengthCorrection; }
            // Reset to 1.0 by ClearResults.
            set { _assistLengthCorrection = value; }
        }

        public double AssistFFactorCorrection
        {
            get { return _assistFFactorCorrection; }
            set { _assistFFactorCorrection = value; }
        }

        public dimnumber AdiabaticFlameTemperature
        {
            get { return _adiabaticFlameTemp; }
        }

        public dimnumber TotalCombustionGasMole
        {
            get { return _totalCombGasMole; }
        }

        public dimnumber TotalCombustionGasMass
        {
            get { return _totalCombGasMass; }
        }

        public List<FlueGasComponent> FlueGases
        {
            // Returns the live list, so callers see it emptied when results are cleared.
            get { return _combGases; }
        }

        public dimnumber GetFlueGasMass(string CName)
        {
            // Finds the first flue gas whose component Name matches CName exactly; returns null
            // when none matches, which includes every call after ClearResults has emptied the
            // list.
            FlueGasComponent fg = _combGases.Find(x => x.Component.Name == CName);
            if (fg != null) return fg.Mass; 

            return null;
        }

        public dimnumber GetFlueGasMole(string CName)
        {
            // Same lookup as GetFlueGasMass, returning the mole amount instead of the mass.
            FlueGasComponent fg = _combGases.Find(x => x.Component.Name == CName);
            if (fg != null) return fg.Mole;

            return null;
        }

        public bool JetDispOk
        {
            get { return _jetOk; }
        }

        public dimnumber Noise
        {
            get { return _noise; }
        }

        public dimnumber ReferenceDistance
        {
            get { return _noiseDistance; }
        }

        public dimnumber GetFrequency(int Idx)
        {
            // Indexes the frequency array directly, so an Idx outside its bounds throws
            // IndexOutOfRangeException.
            return _frequencies[Idx];
        }

          #endregion        
    }
}
