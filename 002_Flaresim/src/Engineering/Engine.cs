/*
 * Runs the whole calculation for one fswCase. Run first checks a licence and validates the case's
 * objects. It then takes one of two paths: either it fits one tip's factor to observed radiation,
 * or it runs dynamic time steps and case studies. Both paths end with FinaliseRun recalculating
 * the case. Most stages are private methods that return bool and are chained so that a false
 * result skips the stages after it, with problems reported through mCase.AddErrorMessage. The
 * shield collection built in PreCalculateFixed is passed to every later tip, receptor and grid
 * calculation, and the wind-rose and sizing loops overwrite the environment's wind speed and
 * direction and then restore them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Flaresim.ErrorHandling;
using globals2 = Flaresim.generics;
using Flaresim.FlaresimThermo;

namespace Flaresim.Engineering
{
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("71C00A79-A6CF-4267-8F0F-E55B08F1D744"), ComVisible(false)]
    public class Engine : IEngine
    {
        #region private class variables
        /// <summary>
        /// The case being calculated. All messages and progress go to it, and the collections not
        /// cached below (fluids, grids, shields, drums, dispersions, case studies) are read through
        /// it on every use.
        /// </summary>
        private fswCase mCase;
        /// <summary>
        /// Active environment, first taken at construction and taken again from the options by
        /// ValidateObjects before any calculation uses it. Its wind speed and direction are
        /// temporarily overwritten by the wind-rose and sizing sweeps.
        /// </summary>
        private fswEnvironment mEnv;
        /// <summary>
        /// Calculation options of the case: the sizing, fitting, dispersion and dynamics switches,
        /// the stack length bounds, and the fields where sizing and fitting results are written
        /// back.
        /// </summary>
        private fswCalcOptions mOptions;
        /// <summary>
        /// Receptor points of the case. Some methods loop over this field and others over
        /// mCase.RPoints.
        /// </summary>
        private fswRPoints mReceptors;
        private fswStacks mStacks;
        private fswTips mTips;
        /// <summary>
        /// Shield geometry filled by active shields in PreCalculateFixed and then passed to tips,
        /// receptors and grids. It is cleared before each refill, so repeated precalculations do
        /// not pile up shapes.
        /// </summary>
        private Shield3DCollection mS3DColl;
        /// <summary>
        /// Non-null only while DoCaseStudyRuns is working through a study. RunTheCase calculates
        /// grids only when this is set.
        /// </summary>
        private fswCaseStudy mActiveCaseStudy;
        /// <summary>
        /// Recomputed by each DoPointCalcs: true only if every active tip reported JetDispOk.
        /// Receptor concentrations are calculated only when it is true.
        /// </summary>
        private bool mJetDispOk;
        /// <summary>
        /// Progress units for one full case calculation. Example: 3 tips and 5 receptors give 3 + 5
        /// + 1 = 9.
        /// </summary>
        private int mObjCount;
        /// <summary>
        /// Selects the fitting path in Run; set only by the two-argument constructor.
        /// </summary>
        private bool mDoFitting;
        /// <summary>
        /// Recomputed by Run from CheckSomethingToRun. When it is false, the calculation stages are
        /// skipped but drums are still calculated.
        /// </summary>
        private bool mSomethingToRun = true;
        #endregion

        #region constructor
        /// <summary>
        /// Caches the case's options, environment and collections; nothing is calculated until Run.
        /// Fitting is off with this overload.
        /// </summary>
        public Engine(fswCase TheCase)
        {
            //  constructor
            mCase = TheCase;
            mOptions = TheCase.CalcOptions;
            mEnv = mOptions.ActiveEnvironment;
            mTips = TheCase.Tips;
            mStacks = TheCase.Stacks;
            mReceptors = TheCase.RPoints;
            mS3DColl = new Shield3DCollection();
            mObjCount = mTips.Count() + mReceptors.Count() + 1; // because the Case is recalculated at the end
            mDoFitting = false;
            mSomethingToRun = true;
        }
        /// <summary>
        /// Same as the one-argument constructor, except that DoFitting selects the fitting path in
        /// Run. mSomethingToRun keeps its field initializer here and is recomputed by Run anyway.
        /// </summary>
        public Engine(fswCase TheCase, bool DoFitting)
        {
            //  constructor
            mCase = TheCase;
            mOptions = TheCase.CalcOptions;
            mEnv = mOptions.ActiveEnvironment;
            mTips = TheCase.Tips;
            mStacks = TheCase.Stacks;
            mReceptors = TheCase.RPoints;
            mS3DColl = new Shield3DCollection();
            mObjCount = mTips.Count() + mReceptors.Count() + 1; // because the Case is recalculated at the end
            mDoFitting = DoFitting;
        }
        #endregion

        #region CAPE-Open interface methods
        /// <summary>
        /// Entry point for a full calculation. Exceptions of type fsexFlaresimException become a
        /// false return with a terminal message, any other exception is wrapped and rethrown, and
        /// DoTidyUp runs in every case.
        /// </summary>
        public bool Run()
        {
            //  run the calcs; this is the method exposed to CAPE-Open
            bool functionReturnValue = default(bool);
            functionReturnValue = true;
            // Opens the run's messages with an eNone entry before anything else is reported.
            mCase.AddErrorMessage(new fswError(fswErrorEnum.eNone, ""));
            try
            {
                bool rc = true;
                int mode = 6;
                // The licence check passes only when CheckLicense returns true and also leaves
                // mode at the single value tested here. Any other outcome logs a terminal message
                // and throws, and the fsexFlaresimException handler below turns that into a false
                // return.
                if ((thermoVMGIface.CheckLicense(ref mode, 29, false) == true) && (mode == 64))
                    rc = true;
                else
                    rc = false;

                if (rc == false)
                {
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, "A valid Flaresim license is required to run."));
                    throw new fsexFlaresimException(String.Format("A valid Flaresim license is required to run.", ""));
                }

                // Clears any case study left from an earlier call, so RunTheCase selects no grids
                // unless DoCaseStudyRuns sets a study again.
                mActiveCaseStudy = null;
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Calculations started at " + DateTime.Now.ToString("G")));
                // Gives the case's progress reporting one case's worth of units; the stages below
                // call AddProgress(0) as individual objects are done.
                mCase.AddProgress(mObjCount);

                // When nothing is active, validation and sanity checks are skipped, but case
                // studies and FinaliseRun are still called, which leaves only the drum
                // calculations doing work.
                mSomethingToRun = CheckSomethingToRun();
                if (mSomethingToRun)
                {
                    // Run is the only caller that validates before the fitting path; FinaliseRun
                    // does not validate again.
                    functionReturnValue = ValidateObjects();       //  sets tip firing model based on options
                    mCase.AddProgress(0);
                }

                if (mSomethingToRun)
                {
                    if (functionReturnValue)
                        functionReturnValue = DoSanityChecks();
                }

                if (functionReturnValue == true)
                {
                    // Fitting path: fixed data is precalculated once, DoFittingCalcs varies only
                    // the fitting tip, and the full recalculation through FinaliseRun happens only
                    // if the search succeeds. With fitting requested but nothing active, control
                    // goes to the else branch instead.
                    if (mSomethingToRun == true && mDoFitting == true)
                    {
                        if (functionReturnValue == true)
                            functionReturnValue = PreCalculateFixed();
                        if (functionReturnValue == true)
                        {
                            functionReturnValue = DoFittingCalcs();
                            if (functionReturnValue == true)
                            {
                                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Fitting calculations completed at " + DateTime.Now.ToString("T")));
                                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Re-calculating case"));
                                functionReturnValue = FinaliseRun();
                            }
                            else
                                mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, "Fitting calculations failed"));
                        }
                    }
                    else
                    {
                        // Standard path: dynamic runs, then case studies, then FinaliseRun.
                        // DoDynamicRuns returns true when dynamics are off or incomplete. A false
                        // from either earlier stage skips FinaliseRun and is reported as a case
                        // study failure.
                        if (mSomethingToRun == true)
                            functionReturnValue = DoDynamicRuns();
                        if (functionReturnValue == true)
                            functionReturnValue = DoCaseStudyRuns();
                        if (functionReturnValue == true)
                            functionReturnValue = FinaliseRun();
                        else
                            mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, "Case study runs failed"));
                    }
                }

                // Reached only when no exception escaped, so a licence failure or any thrown error
                // leaves the last-calculated time unchanged.
                DateTime tnow = DateTime.Now;
                mCase.CaseSummary.SetLastCalculated(tnow);
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Calculations completed at " + tnow.ToString("T")));
            }
            catch (System.Threading.ThreadAbortException)
            {
                //  do nothing
            }
            catch (fsexFlaresimException exFlaresim)
            {
                // Covers the licence failure, failures that ValidateObjects wraps, and any
                // fsexFlaresimException thrown from FinaliseRun or ValidateSizing.
                functionReturnValue = false;
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, exFlaresim.Message));
            }
            catch (Exception ex)
            {
                // Not reported to the case; the caller receives the wrapped exception after
                // DoTidyUp has run in the finally block.
                throw new fsexFlaresimException("Exception", ex);
            }
            finally
            {
                // Runs after success, failure, abort or exception, calling PostCalculate on every
                // fluid and every KODrum.
                DoTidyUp();
            }
            return functionReturnValue;

        }
        /// <summary>
        /// One complete recalculation of the case, used by DoCaseStudyRuns for each case after the
        /// study has set its variable values. Validation, sanity checks and fixed precalculation
        /// are repeated each time so the changed values are checked and picked up. Next come
        /// sizing, wind rose, sterile area and point calculations, then the grids chosen by the
        /// active study, dispersion and post-calculation. Drums run last, and they run even when
        /// nothing else is active.
        /// </summary>
        public bool RunTheCase()
        {
            //  the calculations are disaggregated so they can be applied in dynamics mode
            //  this method does the "standard" run
            bool functionReturn = true;
            try
            {
                if (mSomethingToRun)
                {
                    #region Run Standard Case
                    if (functionReturn)
                        functionReturn = ValidateObjects();

                    if (functionReturn)
                        functionReturn = DoSanityChecks();

                    if (functionReturn)
                        functionReturn = PreCalculateFixed();

                    // Sizing runs before the wind-rose and point stages so those use the sized
                    // stack length. Passing false keeps per-case sizing messages quiet.
                    if (functionReturn && mOptions.SizingMode)
                        functionReturn = DoSizingCalcs(false);

                    if (functionReturn)
                    {
                        // The wind rose is calculated only when the environment requests a wind
                        // speed array or wind speed by direction.
                        if (mEnv.DoWindSpeedArray.Value || mEnv.DoWindSpeedvsDirection.Value)
                            functionReturn = DoWindRoseCalcs();
                    }

                    if (functionReturn)
                        functionReturn = DoSterileAreaCalcs();

                    if (functionReturn)
                        functionReturn = DoPointCalcs("Case");

                    // Grids are calculated here only during a case study. DoThisGrid returning any
                    // value other than 1 or 2 leaves the grid uncalculated.
                    if (functionReturn && mActiveCaseStudy != null)
                    {
                        //  Max Radiation Grids calculated in Base Case
                        foreach (fswRGrid grid in mCase.RGrids)
                        {
                            switch (mActiveCaseStudy.DoThisGrid(grid))
                            {
                                case 1: // do max radiation
                                    // Each grid's result is combined into functionReturn, so a
                                    // failure on any grid is kept while later grids still run.
                                    functionReturn = DoMaxRadiationCalcs(grid) && functionReturn;
                                    break;
                                case 2: // do full profile
                                    functionReturn = DoGridCalcs(grid) && functionReturn;
                                    break;
                            }
                        }
                    }


                    if (functionReturn)
                        functionReturn = DoDispersionCalcs();

                    if (functionReturn)
                        functionReturn = DoPostCalculate();
                    #endregion
                }
                // Drums are calculated whenever the earlier stages succeeded, including when
                // mSomethingToRun is false and no other stage ran.
                if (functionReturn)
                    functionReturn = DoDrums();
                return functionReturn;
            }
            catch (System.Threading.ThreadAbortException e)
            {
                throw e;
            }
        }
        /// <summary>
        /// One dynamic time step. Fixed data is precalculated again so that each step's settings
        /// are picked up. Stacks, tips and receptors are then recalculated in Dynamics mode, which
        /// uses the incremental receptor temperature instead of the full curve. Grids, dispersion
        /// and drums are not touched per step.
        /// </summary>
        public bool RunDynStep()
        {
            //  the calculations are disaggregated so they can be applied in dynamics mode
            //  this method does the "dynamic" run.  Stack and tip corrections already set. 
            bool functionReturn = true;
            functionReturn = PreCalculateFixed();
            if (functionReturn)
                functionReturn = DoPointCalcs("Dynamics");
            return functionReturn;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Recalculates the base case after fitting, dynamics or case studies. It repeats the
        /// licence check, runs sizing with ReportAll on, and calculates every active non-wind-rose
        /// grid through DoGridCalcs(null). Unlike RunTheCase, it does not validate or sanity-check
        /// again. Exceptions other than ThreadAbortException propagate to Run.
        /// </summary>
        private bool FinaliseRun()
        {
            /// <summary>
            /// Re-calcs case, calculates max radiation, results for max radiation case grids
            /// and for any  output grids
            /// </summary>

            bool functionReturn = true;
            try
            {
                bool rc = true;
                int mode = 61;
                // Same pattern as the check in Run, but with different arguments and a different
                // expected mode. A failure throws, and Run reports it as terminal.
                if ((thermoVMGIface.CheckLicense(ref mode, -11, false) == true) && (mode == 72))
                    rc = true;
                else
                    rc = false;

                if (rc == false)
                {
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, "A valid Flaresim license is required to run."));
                    throw new fsexFlaresimException(String.Format("A valid Flaresim license is required to run.", ""));
                }

                // Logged even when nothing is active and only the drums will be calculated.
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Calculating base case"));
                if (mSomethingToRun)
                {
                    functionReturn = PreCalculateFixed();
                    if (functionReturn && mOptions.SizingMode)
                        functionReturn = DoSizingCalcs(true);

                    if (functionReturn)
                    {
                        if (mEnv.DoWindSpeedArray.Value || mEnv.DoWindSpeedvsDirection.Value)
                            functionReturn = DoWindRoseCalcs();
                    }

                    if (functionReturn)
                        functionReturn = DoSterileAreaCalcs();

                    // Finalise mode logs each point as it is calculated and reports when jet
                    // dispersion was skipped.
                    if (functionReturn)
                        functionReturn = DoPointCalcs("Finalise");

                    if (functionReturn)
                        functionReturn = DoGridCalcs(null);

                    if (functionReturn)
                        functionReturn = DoDispersionCalcs();

                    if (functionReturn)
                        functionReturn = DoPostCalculate();
                }
                if (functionReturn)
                    functionReturn = DoDrums();
                return functionReturn;
            }
            catch (System.Threading.ThreadAbortException e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Runs every active, ready case study, one case at a time through RunTheCase. For each
        /// case it sets the study's variables, recalculates, runs actions and extracts results only
        /// if that case succeeded, then clears results before the next case. A failed case only
        /// adds its own messages, and an exception ends only the current study. The method returns
        /// true unless something outside the per-study handler throws.
        /// </summary>
        private bool DoCaseStudyRuns()
        {
            bool rc;

            try
            {
                // Success with nothing to do when case study calculations are switched off or no
                // study is active.
                if (mCase.CalcOptions.CaseStudyCalcs.Value == false || mCase.CaseStudies.ActiveCount == 0)
                    return true;
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Case study runs starting at " + DateTime.Now.ToString("T")));

                int progressCount = 0;
                foreach (fswCaseStudy cs in mCase.CaseStudies)
                {
                    if (cs.IsActive)
                        progressCount += cs.CaseCount;
                }
                // Every case counts as a whole case recalculation. Example: active studies of 4
                // and 6 cases with mObjCount 9 give (4 + 6) * 9 = 90.
                mCase.AddProgress(progressCount * mObjCount);  // allow for needing to recalc the base case
                mCase.InCaseStudy = true;
                //  run each case
                foreach (fswCaseStudy cs in mCase.CaseStudies)
                {
                    // Studies that are inactive or not ready are skipped with no message.
                    if (cs.IsActive && cs.IsReady())
                    {
                        try
                        {
                            mActiveCaseStudy = cs;
                            // An invalid save folder disables only the study's actions; results
                            // are still extracted for each successful case.
                            bool savedataOK = cs.VerifySaveFolder();
                            if (!savedataOK)
                                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("Cannot run Actions for case study {0}, specified SaveFolder is invalid", cs.Name) + DateTime.Now.ToString("T")));
                            cs.InitialiseVars();
                            for (int i = 0; i < cs.CaseCount; i++)
                            {
                                cs.SetVarValues(i);
                                bool ok = RunTheCase();
                                if (ok)
                                    if (savedataOK)
                                        cs.RunActions(i);
                                if (ok)
                                    cs.ExtractResults(i);
                                // Called after every case, successful or not. Run later
                                // recalculates the base case through FinaliseRun once all studies
                                // are done.
                                mCase.ForceClearResults(true);
                            }
                        }
                        catch (System.Threading.ThreadAbortException ex)
                        {
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("Exception {0} running case study {1}", ex.Message, cs.Name)));
                        }
                        finally
                        {
                            // Reset even when the study throws, so a later RunTheCase does no
                            // case-study grid selection and the study's variables are finalised.
                            mActiveCaseStudy = null;
                            cs.FinaliseVars();
                        }

                    }
                }
                mCase.InCaseStudy = false;
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Case study runs completed at " + DateTime.Now.ToString("T")));
                return true;
            }
            catch (System.Threading.ThreadAbortException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                rc = false;
            }
            return rc;
        }
        /// <summary>
        /// Steps every active tip and receptor through the configured time steps. It returns true
        /// without running anything when dynamics are off, when in sizing mode, or when any active
        /// tip's dynamic data is incomplete; the last two cases log a warning. Otherwise tips and
        /// points are started, each step is initialised, calculated by RunDynStep and collected,
        /// and every active tip and point is finished in the finally block whatever happened.
        /// </summary>
        private bool DoDynamicRuns()
        {
            bool functionReturn = true;
            try
            {
                if (!mCase.CalcOptions.DynamicsCalcs.Value)
                {
                    // dynamics not on
                    return true;
                }
                if (mCase.CalcOptions.SizingMode)
                {
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eWarning, "Dynamic calculations cannot run in sizing mode"));
                    return true;
                }
                foreach (fswTip tip in mCase.Tips)
                {
                    // Every incomplete tip is reported before giving up, since the loop does not
                    // stop at the first one.
                    if (tip.IsActiveForCalc && !tip.DynamicsIsReady())
                    {
                        functionReturn = false;
                        mCase.AddErrorMessage(new fswError(fswErrorEnum.eWarning, String.Format("Cannot run dynamic calculations; {0} dynamic data is incomplete, ", tip.Name)));
                    }
                }

                // Returning true here lets Run continue with case studies and FinaliseRun as if
                // dynamics were off.
                if (functionReturn == false)
                {
                    //  warning only
                    // just get on and run the case
                    return true;
                }

                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Dynamic calculations starting at " + DateTime.Now.ToString("T")));
                try
                {
                    //  initialise objects
                    foreach (fswTip tip in mCase.Tips)
                    {
                        // The && short-circuits, so once any start fails the remaining tips and
                        // points are not started. After such a failure no step is run.
                        if (tip.IsActiveForCalc)
                            functionReturn = functionReturn && tip.DynamicsStart();
                    }
                    foreach (fswRPoint pt in mCase.RPoints)
                    {
                        if (pt.IsActive)
                            functionReturn = functionReturn && pt.DynamicsStart();
                    }
                    // The bound is inclusive, so TimeSteps = 10 runs 11 steps, indexed 0 to 10.
                    if (functionReturn == true)
                        for (int i = 0; i <= mCase.CalcOptions.TimeSteps.Value; i++)
                        {
                            //  initialise objects
                            foreach (fswTip tip in mCase.Tips)
                            {
                                if (tip.IsActiveForCalc)
                                    functionReturn = functionReturn && tip.DynamicsInitStep(i);
                            }
                            // Skipped when a tip's DynamicsInitStep failed, in which case the step
                            // is reported as failed and the loop stops.
                            functionReturn = functionReturn && RunDynStep();
                            if (functionReturn == true)
                            {
                                foreach (fswTip tip in mCase.Tips)
                                {
                                    if (tip.IsActiveForCalc)
                                        functionReturn = functionReturn && tip.DynamicsGetResults(i);
                                }
                                foreach (fswRPoint pt in mCase.RPoints)
                                {
                                    if (pt.IsActive)
                                        functionReturn = functionReturn && pt.DynamicsGetResults(i);
                                }
                            }
                            if (functionReturn == false)
                            {
                                // Reports the index of the first failed step; later steps are not
                                // run.
                                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, String.Format("Dynamic calculations failed at time step {0:D}", i)));
                                break;
                            }
                        }
                    else
                        mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, "Dynamic calculations failed to initialise"));
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    // An unexpected exception is logged as an error and ends the steps, but the
                    // finally block still finishes every object.
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                    functionReturn = false;
                }
                finally
                {
                    // tidy up - close file
                    foreach (fswTip tip in mCase.Tips)
                    {
                        if (tip.IsActiveForCalc)
                        {
                            // The result is taken before combining it with functionReturn, so
                            // DynamicsFinish is called on each active tip and point even after a
                            // failure.
                            bool rc = tip.DynamicsFinish();
                            functionReturn = functionReturn && rc;
                        }
                    }
                    foreach (fswRPoint pt in mCase.RPoints)
                    {
                        if (pt.IsActive)
                        {
                            bool rc = pt.DynamicsFinish();
                            functionReturn = functionReturn && rc;
                        }
                    }
                }
                // Logged after failed steps as well; the failure itself was already reported with
                // its step number.
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Dynamic calculations completed at " + DateTime.Now.ToString("T")));
                return functionReturn;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Checks options, component data, environment, tips, receptor points, grids, shields and,
        /// when Gaussian dispersion is on, dispersions. Every problem is logged as terminal and the
        /// checks continue, so one call reports everything that is not ready. An unexpected
        /// exception is wrapped and thrown, and Run reports it as terminal.
        /// </summary>
        private bool ValidateObjects()
        {
            //  do validation of objects
            bool functionReturn = true;
            try
            {
                if (!mOptions.IsActive || !mOptions.IsReady())
                {
                    functionReturn = false;
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, "Calculation options not ready"));
                }
                // check compositions
                foreach (fswFluid fluid in mCase.Fluids)
                {
                    // Only fluids with a composition are checked; each component of the
                    // composition must report IsReady.
                    if (fluid.HasComposition)
                    {
                        foreach (fswComposition.fswX comp in fluid.Composition.CompList)
                        {
                            if (!comp.Comp.IsReady())
                            {
                                functionReturn = false;
                                mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, String.Format("Incomplete data for component {0}", comp.Comp.Name)));
                            }
                        }
                    }
                }
                // Taken again from the options here, so later stages use the environment currently
                // selected rather than the one seen at construction.
                mEnv = mOptions.ActiveEnvironment;
                if (mEnv == null || !mEnv.IsActive || !mEnv.IsReady(true))
                {
                    // env existence checked in options
                    functionReturn = false;
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, "Active environment is not set or is not ready"));
                }
                foreach (fswTip tip in mTips)
                {
                    if (tip.IsActiveForCalc)
                    {
                        if (!tip.IsReady(true))
                        {
                            mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, String.Format("Tip {0} is not ready", tip.Name)));
                            functionReturn = false;
                        }
                        // Tips are checked both for complete data and for consistent options; each
                        // failure gets its own message.
                        if (!tip.CheckOptions())
                        {
                            mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, String.Format("Tip {0} invalid options", tip.Name)));
                            functionReturn = false;
                        }
                    }
                }
                foreach (fswRPoint rp in mReceptors)
                {
                    if (rp.IsActive)
                    {
                        if (!rp.IsReady(true))
                        {
                            mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, String.Format("Receptor point {0} is not ready", rp.Name)));
                            functionReturn = false;
                        }
                    }
                }
                foreach (fswRGrid grid in mCase.RGrids)
                {
                    if (grid.IsActive)
                    {
                        if (!grid.IsReady(true))
                        {
                            mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, String.Format("Receptor grid {0} is not ready", grid.Name)));
                            functionReturn = false;
                        }
                    }
                }
                foreach (fswShield shield in mCase.Shields)
                {
                    if (shield.IsActive)
                    {
                        if (!shield.IsReady(true))
                        {
                            mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, String.Format("Shield {0} is not ready", shield.Name)));
                            functionReturn = false;
                        }
                    }
                }
                // Dispersion objects are checked only when Gaussian dispersion is switched on,
                // matching DoDispersionCalcs.
                if (mOptions.GaussianDispersion.Value)
                {
                    foreach (fswGDisp gd in mCase.GDispersions)
                    {
                        if (gd.IsActive)
                        {
                            if (!gd.IsReady(true))
                            {
                                mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, String.Format("Dispersion {0} is not ready", gd.Name)));
                                functionReturn = false;
                            }
                        }
                    }
                }
                // Checked whether or not sizing mode is on; its result alone can make validation
                // fail.
                if (!mOptions.CheckSizing())
                {
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, "Unable to do sizing calculations"));
                    functionReturn = false;
                }
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                functionReturn = false;
                // The wrapped exception carries the original as its inner exception.
                throw new fsexFlaresimException("Unexpected error during validation", ex);
            }
            return functionReturn;
        }
        /// <summary>
        /// Warning-only checks: active shields combined with a single-point flame origin, and the
        /// case having no tip active for calculation. The shown checks never set rc to false, so
        /// the result is false only when a fsexFlaresimException is caught; other exceptions are
        /// wrapped and thrown.
        /// </summary>
        private bool DoSanityChecks()
        {
            //  do sanity checking
            try
            {
                bool rc = true;
                bool shieldSinglePointWarning = false;
                foreach (fswShield shd in mCase.Shields)
                {
                    if (shd.IsActive)
                        shieldSinglePointWarning = true;
                }
                if (shieldSinglePointWarning && mOptions.RadiationMethodInfo.SinglePointFlameOrigin)
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eWarning, "Shields used with single point radiation method"));

                bool activeTip = false;
                foreach (fswTip tip in mCase.Tips)
                {
                    if (tip.IsActiveForCalc )
                        activeTip = true;
                }
                if (!activeTip)
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eWarning, "No active tip found. Radiation and other results will be missing"));

                return rc;
            }
            catch (fsexFlaresimException)
            {
                return false;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected exception in precalculation checks", ex);
            }
        }
        /// <summary>
        /// True when at least one tip active for calculation, receptor point, grid, stack or
        /// Gaussian dispersion is active. Shields and drums alone do not count, and every
        /// collection is visited because the loops do not stop early.
        /// </summary>
        private bool CheckSomethingToRun()
        {
            bool rc = false;
            foreach (fswTip tip in mCase.Tips)
            {
                if (tip.IsActiveForCalc)
                    rc = true;
            }
            foreach (fswRPoint rp in mCase.RPoints)
            {
                if (rp.IsActive)
                    rc = true;
            }
            foreach (fswRGrid grid in mCase.RGrids)
            {
                if (grid.IsActive)
                    rc = true;
            }
            foreach (fswStack sk in mCase.Stacks)
            {
                if (sk.IsActive)
                    rc = true;
            }
            foreach (fswGDisp gd in mCase.GDispersions)
            {
                if (gd.IsActive)
                    rc = true;
            }
            return rc;
        }
        /// <summary>
        /// Calculates everything that stays fixed across dynamic steps and sizing iterations, in
        /// dependency order: location coordinates, fluids, environment, stacks, shields, tips,
        /// receptor points and grids. The first failure is logged as an eError message and returns
        /// false, skipping the rest. Unexpected exceptions are wrapped and thrown.
        /// </summary>
        private bool PreCalculateFixed()
        {
            try
            {
                //  calculate anything that will not change in a dynamic run
                foreach (fswLocation loc in mCase.Locations)
                {
                    // Absolute coordinates come first because later objects are precalculated at
                    // those locations.
                    if (!loc.CalculateAbsCoordinates(true))
                        throw new fsexFlaresimException(String.Format("Error calculating location coordinates for {0}", loc.Name));
                }
                foreach (fswFluid fld in mCase.Fluids)
                {
                    if (!fld.PreCalculate())
                        throw new fsexFlaresimException(String.Format("Error initialising fluid {0}", fld.Name));
                }
                if (!mEnv.PreCalculate())
                    throw new fsexFlaresimException("Error initialising Active Environment");
                // Only active stacks are precalculated, while fluids and locations are all
                // processed regardless of activity.
                foreach (fswStack stk in mStacks)
                {
                    if (stk.IsActive)
                    {
                        if (!stk.PreCalculate())
                            throw new fsexFlaresimException(String.Format("Error initialising stack {0}", stk.Name));
                    }
                }
                mS3DColl.Clear();
                foreach (fswShield shd in mCase.Shields)
                {
                    if (shd.IsActive)
                    {
                        // Shields fill mS3DColl before tips and receptors are precalculated, and
                        // tips take the filled collection.
                        if (!shd.PreCalculate(mS3DColl))
                            throw new fsexFlaresimException(String.Format("Error initialising shield {0}", shd.Name));
                    }
                }
                foreach (fswTip tip in mTips)
                {
                    if (tip.IsActiveForCalc)
                    {
                        if (!tip.PreCalculate(mS3DColl))
                            throw new fsexFlaresimException(String.Format("Error initialising tip {0}", tip.Name));
                    }
                    // Progress advances for every tip, active or not; the same holds for receptor
                    // points below.
                    mCase.AddProgress(0);
                }
                foreach (fswRPoint rp in mCase.RPoints)
                {
                    if (rp.IsActive)
                    {
                        if (!rp.PreCalculate())
                            throw new fsexFlaresimException(String.Format("Error initialising receptor point {0}", rp.Name));
                    }
                    mCase.AddProgress(0);
                }
                foreach (fswRGrid rg in mCase.RGrids)
                {
                    if (rg.IsActive)
                    {
                        if (!rg.PreCalculate())
                            throw new fsexFlaresimException(String.Format("Error initialising receptor grid {0}", rg.Name));
                    }
                }
                return true;
            }
            catch (fsexFlaresimException ex)
            {
                // Failures that this method throws itself end here as an error message with a
                // false return.
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                return false;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new fsexFlaresimException("Unexpected Exception ", ex);
            }
        }
        /// <summary>
        /// Sizes the stack named in the options. It first gives the stack a starting length if it
        /// has none, then collects one sizingLimit for each defined receptor or grid limit and
        /// solves them at the prevailing wind. When wind-rose sizing is requested, it repeats the
        /// solve for each wind condition and keeps the longest length. ReportAll only controls the
        /// info and error messages; failures always return false.
        /// </summary>
        private bool DoSizingCalcs(bool ReportAll)
        {
            try
            {
                // Example: with the option minimum at 20 and maximum at 80, an unknown length
                // starts at (20 + 80) / 2 = 50.
                fswStack sizeStack = mOptions.StackToBeSized;
                //  just for the test, set the default stack length
                if (sizeStack.Length.IsUnknown)
                    //  setting the length at half way between min and max
                    sizeStack.Length.CalculationValue = (mOptions.StackMinLength.Value + mOptions.StackMaxLength.Value) / 2.0;
                // Despite its name, minLen is the stack's current length, which every limit uses
                // as its starting point, not the option minimum.
                double minLen = sizeStack.Length.Value;
                //  calculate all receptors

                foreach (fswStack stk in mCase.Stacks)
                {
                    // Active stacks are recalculated once before the limits are collected.
                    if (stk.IsActive)
                        stk.Calculate();
                }
                // for any receptor that has a sizing limit
                List<sizingLimit> limitList = new List<sizingLimit>();
                // Each active receptor point with a sizing limit contributes one entry per defined
                // maximum, so a point with both a radiation and a temperature limit adds two.
                foreach (fswRPoint rp in mReceptors)
                {
                    if (rp.IsActive && rp.SizingLimitDefined)
                    {
                        if (rp.MaxRadiation.IsUnknown == false)
                        {
                            // max radiation
                            sizingLimit sl = new sizingLimit();
                            sl.sizeObj = rp;
                            // limitType chooses what RunLimit recalculates: 0 is radiation, 1 is
                            // any of the three noise measures, 2 is temperature, and 3 is a grid's
                            // maximum radiation.
                            sl.limitType = 0;
                            sl.calcValue = rp.Radiation;
                            sl.targetValue = rp.MaxRadiation.Value;
                            sl.stackLength = minLen;
                            limitList.Add(sl);
                        }
                        if (rp.MaxNoise.IsUnknown == false)
                        {
                            // max noise
                            sizingLimit sl = new sizingLimit();
                            sl.sizeObj = rp;
                            sl.limitType = 1;
                            sl.calcValue = rp.Noise;
                            sl.targetValue = rp.MaxNoise.Value;
                            sl.stackLength = minLen;
                            limitList.Add(sl);
                        }
                        if (rp.MaxNoiseA.IsUnknown == false)
                        {
                            // max noiseA
                            sizingLimit sl = new sizingLimit();
                            sl.sizeObj = rp;
                            sl.limitType = 1;
                            sl.calcValue = rp.NoiseA;
                            sl.targetValue = rp.MaxNoiseA.Value;
                            sl.stackLength = minLen;
                            limitList.Add(sl);
                        }
                        if (rp.MaxAverageNoise.IsUnknown == false)
                        {
                            // maxaveragenoise
                            sizingLimit sl = new sizingLimit();
                            sl.sizeObj = rp;
                            sl.limitType = 1;
                            sl.calcValue = rp.AverageNoise;
                            sl.targetValue = rp.MaxAverageNoise.Value;
                            sl.stackLength = minLen;
                            limitList.Add(sl);
                        }
                        if (rp.MaxTemperature.IsUnknown == false)
                        {
                            // max Temperature
                            sizingLimit sl = new sizingLimit();
                            sl.sizeObj = rp;
                            sl.limitType = 2;
                            sl.calcValue = rp.Temperature;
                            sl.targetValue = rp.MaxTemperature.Value;
                            sl.stackLength = minLen;
                            limitList.Add(sl);
                        }
                    }
                }
                // for any grid that has a sizing limit
                foreach (fswRGrid gd in mCase.RGrids)
                {
                    // A grid contributes only when it is active, searches for maximum radiation,
                    // and has a known limit.
                    if (gd.IsActive && gd.FindMaxRadiation.Value && gd.MaxRadiationLimit.IsUnknown == false)
                    {
                        // max radiation
                        sizingLimit sl = new sizingLimit();
                        sl.sizeObj = gd;
                        sl.limitType = 3;
                        sl.calcValue = gd.MaxRadiation;
                        sl.targetValue = gd.MaxRadiationLimit.Value;
                        sl.stackLength = minLen;
                        limitList.Add(sl);
                    }
                }
                // Ten progress units are allowed for each limit.
                mCase.AddProgress(limitList.Count * 10);
                // First solve at the prevailing wind. MinError is true, so a length below the
                // option minimum fails here, unlike in the wind-rose runs.
                if (DoSizingRun(sizeStack, limitList, true) == false)
                    return false;
                // When wind-rose sizing is off, or no wind-rose data is requested, the
                // prevailing-wind length stands.
                if (mEnv.UseWindRoseForStackSizing.Value == false || (mEnv.DoWindSpeedArray.Value == false && mEnv.DoWindSpeedvsDirection.Value == false))
                {
                    if (ReportAll)
                        mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Sizing calculations complete"));
                    return true;
                }
                //  check the wind rose
                // save the prevailing wind speed and direction
                bool sizingErrors = false;
                // The prevailing-wind length is the baseline. A wind condition replaces it only
                // with a longer length, and the wind speed and direction kept are those of that
                // condition.
                double worstLength = sizeStack.Length.Value;
                double windSpeed = mEnv.WindSpeed.Value;
                double windDirection = mEnv.WindDirection.Value;
                double workingWindSpeed = windSpeed;
                double workingWindDirection = windDirection;
                try
                {
                    if (mEnv.DoWindSpeedArray.Value)
                    {
                        mCase.AddProgress(mEnv.WRWindSpeedSize * limitList.Count * 16 * 4);
                        for (int i = 0; i < mEnv.WRWindSpeedSize; i++)
                        {
                            // Each wind speed index is combined with all 16 directions below.
                            mEnv.WindSpeed.Value = mEnv.GetWindSpeed(i).Value;
                            // iterate over wind direction 
                            // always 16 directions
                            for (int j = 0; j < 16; j++)
                            {
                                // Directions step by pi/8 radians, so j = 4 gives pi/2, and the 16
                                // values cover the circle in 22.5-degree steps.
                                mEnv.WindDirection.Value = j * System.Math.PI / 8.0;
                                // Each solve starts from the lengths left in limitList by the
                                // previous solve, because DoSizingRun updates each limit's
                                // stackLength in place.
                                if (DoSizingRun(sizeStack, limitList, false) == true)
                                {

                                    if (sizeStack.Length.Value > worstLength)
                                    {
                                        worstLength = sizeStack.Length.Value;
                                        workingWindSpeed = mEnv.WindSpeed.Value;
                                        workingWindDirection = mEnv.WindDirection.Value;
                                    }
                                }
                                else
                                    sizingErrors = true;
                            }
                        }
                    }
                    if (mEnv.DoWindSpeedvsDirection.Value)
                    {
                        // The wind-by-direction sweep has 16 conditions, with the speed for each
                        // direction read from GetWindDirection(j).
                        mCase.AddProgress(limitList.Count * 16 * 4);
                        //  iterate over wind directions - always 16
                        for (int j = 0; j < 16; j++)
                        {
                            //  wind speed depends on wind direction
                            mEnv.WindSpeed.Value = mEnv.GetWindDirection(j).Value;
                            // Same direction mapping as in the speed-array sweep, so index j means
                            // the same angle in both.
                            mEnv.WindDirection.Value = j * System.Math.PI / 8.0;
                            if (DoSizingRun(sizeStack, limitList, false) == true)
                            {
                                if (sizeStack.Length.Value > worstLength)
                                {
                                    worstLength = sizeStack.Length.Value;
                                    workingWindSpeed = mEnv.WindSpeed.Value;
                                    workingWindDirection = mEnv.WindDirection.Value;
                                }
                            }
                            else
                                sizingErrors = true;
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException e)
                {
                    throw e;
                }
                catch (Exception)
                {
                    // Any exception in the sweeps marks sizing as failed rather than ending the
                    // method, so the wind is still restored and the length marked unknown.
                    sizingErrors = true;
                }
                finally
                {
                    // Restored whether the sweeps succeeded or threw, so later stages see the
                    // prevailing wind.
                    mEnv.WindSpeed.Value = windSpeed;
                    mEnv.WindDirection.Value = windDirection;
                }
                if (sizingErrors)
                {
                    // A failure at any single wind condition marks the stack length unknown for
                    // the whole sizing.
                    sizeStack.Length.CalculationValue = Constants.Defines.UNKNOWN;
                    if (ReportAll)
                        mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, "Wind rose sizing calculations failed"));
                    return false;
                }
                // The longest length found becomes both the stack length and the reported sized
                // length, along with the wind that produced it.
                sizeStack.Length.CalculationValue = worstLength;
                mOptions.StackCalcLength.CalculationValue = worstLength;
                mOptions.SizingWindSpeed.CalculationValue = workingWindSpeed;
                mOptions.SizingWindDirection.CalculationValue = workingWindDirection;
                if (ReportAll)
                {
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Wind rose sizing calculations complete"));
                    // Direction and speed are reported in interface units through InterfaceValue.
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, String.Format("Worst case wind direction is {0:G6} at {1:G4} {2}", mOptions.SizingWindDirection.InterfaceValue, mOptions.SizingWindSpeed.InterfaceValue, mOptions.SizingWindSpeed.InterfaceUnitSymbol)));
                }

                return true;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, String.Format("Sizing calculations failed : {0}", ex.Message)));
                return false;
            }
        }
        /// <summary>
        /// Sweeps the wind conditions requested by the environment: each speed with 16 directions,
        /// and/or 16 directions with their own speeds. At each condition it recalculates active
        /// tips and receptors, saves each receptor's results for that condition, and updates
        /// wind-rose grids. Stacks are recalculated once before the sweeps, and the prevailing wind
        /// is restored afterwards. Any exception yields false with no message.
        /// </summary>
        private bool DoWindRoseCalcs()
        {
            // force recalc of stacks outside wind loops
            // and also prerequisites that don't depend on the wind conditions
            bool functionReturn = false;
            double windSpeed = mEnv.WindSpeed.Value;
            double windDirection = mEnv.WindDirection.Value;
            try
            {
                foreach (fswStack stk in mStacks)
                {
                    if (stk.IsActive)
                        stk.Calculate();
                }
                // True only for the first wind condition processed across both sweeps, so
                // CalculateWR gets true once per call of this method.
                bool first = true;
                // iterate over wind speed first
                if (mEnv.DoWindSpeedArray.Value)
                {
                    mCase.AddProgress(mEnv.WRWindSpeedSize * 16 * 2);
                    for (int i = 0; i < mEnv.WRWindSpeedSize; i++)
                    {
                        mEnv.WindSpeed.Value = mEnv.GetWindSpeed(i).Value;
                        //  iterate over wind direction 
                        //  always 16 directions
                        for (int j = 0; j < 16; j++)
                        {
                            mEnv.WindDirection.Value = j * System.Math.PI / 8.0;
                            //  calculate any tips and receptors
                            foreach (fswTip tip in mTips)
                            {
                                if (tip.IsActiveForCalc)
                                    tip.Calculate(false);
                            }
                            mCase.AddProgress(0);
                            foreach (fswRPoint rp in mReceptors)
                            {
                                if (rp.IsActive)
                                {
                                    rp.Calculate(mS3DColl);
                                    // Results are stored per wind speed index i and direction
                                    // index j, so the sweep order matches the stored indices.
                                    rp.SaveWindSpeedResults(mEnv, i, j);
                                }
                            }
                            mCase.AddProgress(0);
                            foreach (fswRGrid rg in mCase.RGrids)
                            {
                                // Only grids oriented as wind-rose grids are calculated in the
                                // sweeps; DoGridCalcs skips exactly those.
                                if (rg.IsActive && rg.GridOrientation == globals.fswGridOrientation.goWR)
                                {
                                    rg.CalculateWR(mS3DColl, first);
                                }
                            }
                            first = false;
                        }
                    }
                }
                if (mEnv.DoWindSpeedvsDirection.Value)
                {
                    mCase.AddProgress(16 * 2);
                    //  iterate over wind directions - always 16
                    for (int j = 0; j < 16; j++)
                    {
                        //  wind speed depends on wind direction
                        mEnv.WindSpeed.Value = mEnv.GetWindDirection(j).Value;
                        mEnv.WindDirection.Value = j * System.Math.PI / 8.0;
                        //  calculate any tips and receptors
                        foreach (fswTip tip in mTips)
                        {
                            if (tip.IsActiveForCalc)
                                tip.Calculate(false);
                        }
                        mCase.AddProgress(0);
                        foreach (fswRPoint rp in mReceptors)
                        {
                            if (rp.IsActive)
                            {
                                rp.Calculate(mS3DColl);
                                // Only the direction index identifies these results, since the
                                // speed follows from the direction.
                                rp.SaveWindDirnResults(mEnv, j);
                            }
                        }
                        mCase.AddProgress(0);
                        foreach (fswRGrid rg in mCase.RGrids)
                        {
                            if (rg.IsActive && rg.GridOrientation == globals.fswGridOrientation.goWR)
                            {
                                rg.CalculateWR(mS3DColl, first);
                            }
                        }
                        first = false;
                    }
                }
                functionReturn = true;
                return functionReturn;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception)
            {
                // don't need to report in sizing mode
                functionReturn = false;
                // No message is logged on this path; callers see only the false result.
                return functionReturn;
            }
            finally
            {
                // reset wind speed and direction
                mEnv.WindSpeed.Value = windSpeed;
                mEnv.WindDirection.Value = windDirection;
            }
        }
        /// <summary>
        /// Recalculates stacks, active tips and active receptor points, and is also called per
        /// dynamic step. The Mode string chooses the temperature calculation: "Case" and "Finalise"
        /// calculate the full temperature curve, and "Dynamics" calculates the increment. Any other
        /// value does neither, and the comparison is case-sensitive. Exceptions are logged and
        /// return false.
        /// </summary>
        public bool DoPointCalcs(string Mode)
        {
            //  Mode = "Case" or "Dynamics" or "Finalise"
            //  need different calculations depending on the mode
            try
            {
                mCase.AddProgress(mObjCount);
                foreach (fswStack stk in mCase.Stacks)
                {
                    if (stk.IsActive)
                        stk.Calculate();
                }
                // Reset before the tips run, so a single active tip without valid jet dispersion
                // blocks concentrations for every receptor in this call.
                mJetDispOk = true;
                foreach (fswTip tip in mTips)
                {
                    if (tip.IsActiveForCalc)
                    {
                        mCase.AddProgress(0);
                        tip.Calculate(true);
                        if (tip.JetDispOk == false)
                            mJetDispOk = false;
                    }
                }

                foreach (fswRPoint rp in mReceptors)
                {
                    if (rp.IsActive)
                    {
                        rp.Calculate(mS3DColl);
                        // Concentrations need both the jet dispersion option and valid tip
                        // results. When the tip results are invalid, only Finalise mode reports
                        // it, and it does so once per receptor.
                        if (mOptions.JetDispersion.Value)
                        {
                            if (mJetDispOk)
                                rp.CalculateConcentration();
                            else if (Mode == "Finalise")
                                mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, "Jet dispersion calculations not run"));
                        }
                        if (Mode == "Case" || Mode == "Finalise")
                        {
                            rp.CalculateTemperatureCurve();
                        }
                        else if (Mode == "Dynamics")
                        {
                            rp.CalculateTemperatureInc();
                        }

                        mCase.AddProgress(0);
                        if (Mode == "Finalise")
                            mCase.AddErrorMessage(new fswError(fswErrorEnum.eInfo, String.Format("Point {0} : Calculated", rp.Name)));
                    }
                }
                return true;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                return false;
            }
        }
        /// <summary>
        /// Calculates the sterile area of each active stack. Exceptions are logged as errors and
        /// return false.
        /// </summary>
        private bool DoSterileAreaCalcs()
        {
            //  force recalc of recpetors etc
            //  sterile area calcs are CPU intensive; force recalc of everything first
            try
            {
                int progressCount = 0;
                foreach (fswStack stk in mCase.Stacks)
                {
                    // Progress allows 100 units per stack, active or not. Example: 3 stacks give
                    // 300.
                    progressCount += 100;
                }
                mCase.AddProgress(progressCount);
                foreach (fswStack stk in mCase.Stacks)
                {
                    if (stk.IsActive)
                        stk.CalculateSterileArea();
                }

                return true;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                return false;
            }
        }
        /// <summary>
        /// With a grid, calculates that grid's maximum radiation. With null, it does the same for
        /// every active grid that has FindMaxRadiation set. A grid returning false makes the result
        /// false, but the remaining grids are still calculated.
        /// </summary>
        private bool DoMaxRadiationCalcs(fswRGrid TheGrid)
        {
            try
            {
                bool ok = true;

                if (TheGrid == null)
                {
                    foreach (fswRGrid gr in mCase.RGrids)
                    {
                        if (gr.IsActive && gr.FindMaxRadiation.Value)
                        {
                            if(!gr.CalcMaxRadiation(mS3DColl))
                                ok = false;
                        }
                    }
                }
                else
                {
                    if(!TheGrid.CalcMaxRadiation(mS3DColl))
                        ok = false;
                }
                return ok;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                return false;
            }
        }
        /// <summary>
        /// With null, calculates every active grid that is not a wind-rose grid. With a specific
        /// grid, calculates only that one. Exceptions are logged and return false.
        /// </summary>
        private bool DoGridCalcs(fswRGrid TheGrid)
        {
            try
            {
                if (TheGrid == null)
                {
                    int progressValue = 0;
                    foreach (fswRGrid gr in mCase.RGrids)
                    {
                        // Progress counts points along Axis1 for every grid, including inactive
                        // and wind-rose grids that are then skipped.
                        progressValue += gr.Axis1.NumPoints.Value;
                    }
                    mCase.AddProgress(progressValue);
                    foreach (fswRGrid gr in mCase.RGrids)
                    {
                        if (gr.IsActive && gr.GridOrientation != globals.fswGridOrientation.goWR)
                            gr.Calculate(mS3DColl);
                    }
                }
                else
                {
                    // grid results only
                    // can't be a wind rose grid in this case
                    if (TheGrid.GridOrientation != globals.fswGridOrientation.goWR)
                    {
                        // A specific grid is calculated whatever its IsActive flag, provided it is
                        // not a wind-rose grid; a wind-rose grid adds no progress.
                        mCase.AddProgress(TheGrid.Axis1.NumPoints.Value);
                        TheGrid.Calculate(mS3DColl);
                    }

                }
                return true;
            }
            catch (System.Threading.ThreadAbortException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                return false;
            }
        }
        /// <summary>
        /// Runs only when Gaussian dispersion is on. Progress is the sum of CalcCount over all
        /// dispersions, active or not, and only active ones are calculated.
        /// </summary>
        private bool DoDispersionCalcs()
        {
            try
            {
                if (mOptions.GaussianDispersion.Value)
                {
                    int progressCount = 0;
                    foreach (fswGDisp gd in mCase.GDispersions)
                    {
                        progressCount += gd.CalcCount;
                    }
                    mCase.AddProgress(progressCount);
                    //  force recalc of grids
                    //  dispersion calcs are CPU intensive; force recalc of everything first
                    foreach (fswGDisp gd in mCase.GDispersions)
                    {
                        if (gd.IsActive)
                            gd.Calculate();
                    }
                }
                return true;
            }
            catch (System.Threading.ThreadAbortException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                return false;
            }
        }
        /// <summary>
        /// Calculates every active and ready KODrum and fswSealDrum, each precalculated and then
        /// calculated. Drums that are not ready are skipped with no message, and progress counts
        /// all drums.
        /// </summary>
        private bool DoDrums()
        {
            try
            {
                // should really check again if winds have changed after stack sizing
                mCase.AddProgress(mCase.KODrums.Count()+mCase.SealDrums.Count());
                foreach (fswKODrum drum in mCase.KODrums)
                {
                    if (drum.IsActive && drum.IsReady())
                    {
                        // PreCalculate is repeated here because, unlike other objects, drums are
                        // not precalculated in PreCalculateFixed.
                        drum.PreCalculate(); //hydrostatic head did not change with wind
                        drum.Calculate(false);
                    }
                }
                foreach (fswSealDrum drum in mCase.SealDrums)
                {
                    if (drum.IsActive && drum.IsReady())
                    {
                        drum.PreCalculate();
                        drum.Calculate(false);
                    }
                }
                return true;
            }
            catch (System.Threading.ThreadAbortException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Solves each limit for the stack length at which its calculated value equals its target.
        /// It steps 10 length units at a time until the sign of (calculated minus target) changes
        /// or a length bound is reached, then halves the step to narrow the crossing. The stack is
        /// then set to the longest length over all limits. MinError decides whether a result below
        /// the minimum is a failure or just an unknown length.
        /// </summary>
        private bool DoSizingRun(fswStack Stack, List<sizingLimit> LimitList, bool MinError)
        {
            try
            {
                double minLen = mOptions.StackMinLength.Value;
                double maxLen = mOptions.StackMaxLength.Value;
                // iterate
                foreach (sizingLimit sl in LimitList)
                {
                    double deltaLen = 10.0;
                    bool reDirect = false;
                    bool atLimit = false;
                    // A positive difference means the limit is exceeded at the current length and
                    // the step stays at +10 to lengthen the stack. A negative one sets the step to
                    // -10 to shorten it.
                    double yt = RunLimit(Stack, sl);
                    mCase.AddProgress(0);
                    if (yt < 0.0)
                        deltaLen = -10.0;
                    // find out when the curve crosses the datum
                    while (!(reDirect || atLimit))
                    {
                        double xt1 = sl.stackLength + deltaLen;
                        // The clamp sits 1.0E-5 beyond each bound, so a limit that never crosses
                        // keeps a length strictly outside the range and fails the later range
                        // checks.
                        if (xt1 < minLen - 1.0E-5)
                        {
                            xt1 = minLen - 1.0E-5;
                            atLimit = true;
                        }
                        else if (xt1 > maxLen + 1.0E-5)
                        {
                            xt1 = maxLen + 1.0E-5;
                            atLimit = true;
                        }
                        sl.stackLength = xt1;
                        double yt1 = RunLimit(Stack, sl);
                        // A sign change against the last value means the crossing lies between the
                        // previous length and this one.
                        if (yt1 * yt < 0.0)
                            // going in the right direction
                            reDirect = true;
                        else
                            yt = yt1;
                    }
                    // Without a sign change the limit keeps its clamped length. Example: still
                    // exceeded at maxLen gives maxLen + 1.0E-5, and the stack is then rejected as
                    // too high.
                    if (reDirect)
                    {
                        //  have bracketed the intercept; need to back off and find where the curve crosses the datum
                        sl.stackLength -= deltaLen;
                        do
                        {
                            // The step halves from 10 to 5, 2.5 and so on down to 0.009765625,
                            // where the loop stops after 10 more RunLimit calls; a probe that
                            // crosses the sign is undone.
                            deltaLen *= 0.5;
                            sl.stackLength += deltaLen;
                            double yt2 = RunLimit(Stack, sl);
                            if (yt2 * yt < 0.0)
                                sl.stackLength -= deltaLen;
                            else
                                yt = yt2;
                        } while (System.Math.Abs(deltaLen) > 0.01);
                    }
                    mCase.AddProgress(0);
                }

                // all limits for all calcs have been run
                //  set the stack length to the most limiting (largest)
                double maxStkLength = -1.0E10;
                // With an empty LimitList the maximum stays at -1.0E10, which is below minLen and
                // so follows the below-minimum branch.
                foreach (sizingLimit sl in LimitList)
                {
                    if (sl.stackLength > maxStkLength) maxStkLength = sl.stackLength;
                }
                // Example: limits solved at 42.3, 55.1 and 48.0 give 55.1, which must not exceed
                // the option maximum.
                if (maxStkLength > maxLen)
                {
                    // force length to -32767 to show error
                    mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, "Sizing calculation failed : Stack higher than maximum height specified in Calculation Options"));
                    Stack.Length.CalculationValue = Constants.Defines.UNKNOWN;
                    mOptions.StackCalcLength.CalculationValue = Constants.Defines.UNKNOWN;
                    return false;
                }
                if (maxStkLength < minLen)
                {
                    // Only the prevailing-wind solve treats a short stack as an error; wind-rose
                    // solves return true with the length marked unknown.
                    if (MinError)
                    {
                        mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, "Sizing calculation failed : Stack lower than minimum height specified in Calculation Options"));
                        Stack.Length.CalculationValue = Constants.Defines.UNKNOWN;
                        mOptions.StackCalcLength.CalculationValue = Constants.Defines.UNKNOWN;
                        return false;
                    }
                    else
                    {
                        // don't report if a lower length  - there will be an "optimum" somewhere in the wind rose
                        mOptions.StackCalcLength.CalculationValue = Constants.Defines.UNKNOWN;
                        Stack.Length.CalculationValue = Constants.Defines.UNKNOWN;
                        return true;
                    }
                }
                // A successful solve also records the wind in effect, so the last successful
                // wind-rose condition is what is stored unless DoSizingCalcs overwrites it.
                Stack.Length.CalculationValue = maxStkLength;
                mOptions.StackCalcLength.CalculationValue = maxStkLength;
                mOptions.SizingWindSpeed.CalculationValue = mEnv.WindSpeed.Value;
                mOptions.SizingWindDirection.CalculationValue = mEnv.WindDirection.Value;
                return true;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eTerminal, String.Format("Sizing calculation failed : {0}", ex.Message)));
                return false;
            }
        }
        /// <summary>
        /// Sets the stack to the limit's trial length, recalculates the stack and all active tips,
        /// then recalculates only the quantity the limit needs. It returns calculated minus target,
        /// positive when the limit is exceeded. Exceptions other than ThreadAbortException reach
        /// DoSizingRun's handler.
        /// </summary>
        private double RunLimit(fswStack Stack, sizingLimit SL)
        {
            //  this routine is time critical.  Only affect the minimum required
            try
            {
                //  run with target at minimum allowed stack height
                Stack.Length.CalculationValue = SL.stackLength;
                Stack.Calculate(); // force stack recalc
                foreach (fswTip tip in mTips)
                {
                    if (tip.IsActiveForCalc)
                        tip.Calculate(false);
                }
                // Temperature needs the radiation first. A limitType outside 0 to 3 recalculates
                // nothing at the receptor, but the difference is still returned.
                switch (SL.limitType)
                {
                    case 0: //  max radiation
                        ((fswRPoint)SL.sizeObj).CalculateRadiation(mS3DColl);
                        break;
                    case 1: // noise
                        ((fswRPoint)SL.sizeObj).CalculateNoise(mS3DColl);
                        break;
                    case 2: // temperature
                        ((fswRPoint)SL.sizeObj).CalculateRadiation(mS3DColl);
                        ((fswRPoint)SL.sizeObj).CalculateTemperature();
                        break;
                    case 3: // max radiation on grid
                        ((fswRGrid)SL.sizeObj).CalcMaxRadiation(mS3DColl);
                        break;
                }
                return SL.calcValue.Value - SL.targetValue;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Final work after the calculation stages: environment post-calculation, reading results
        /// from active shields, and, in sizing mode, checking the sized results against their
        /// limits. A failed check is logged as an error but still returns true.
        /// </summary>
        private bool DoPostCalculate()
        {
            //  do final post calculations not connected with COM interface
            try
            {
                mEnv.PostCalculate();
                foreach (fswShield shd in mCase.Shields)
                {
                    if (shd.IsActive)
                        shd.ReadResults();
                }

                if (mOptions.SizingMode)
                {
                    // An fsexFlaresimException from ValidateSizing is not caught here and
                    // propagates to the caller of this stage.
                    if (!ValidateSizing())
                        mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, "Sizing validation failed. Suggest" +
                            " increasing number of points used to initialise Max Radiation calculation in any Grids used for sizing"));
                }
                return true;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Checks each defined limit by relative excess, (calculated minus maximum) / maximum,
        /// against 0.0005. Example: a maximum of 5.0 and a calculated 5.003 give 0.0006, which
        /// fails. Most failures just return false, but a receptor radiation failure throws with the
        /// point name and both values in the message.
        /// </summary>
        private bool ValidateSizing()
        {
            //  check that sizing limits have been achieved
            //  returns false if a check fails
            bool functionReturn = true;
            foreach (fswRPoint rp in mReceptors)
            {
                if (rp.IsActive && rp.SizingLimitDefined)
                {
                    if (rp.MaxRadiation.IsUnknown == false)
                    {
                        // max radiation
                        if ((rp.Radiation.Value - rp.MaxRadiation.Value) / rp.MaxRadiation.Value > 0.0005)
                        {
                            functionReturn = false;
                            throw new fsexFlaresimException(String.Format("{0}, calc = {1:G}, max = {2:G}",rp.Name, rp.Radiation.Value , rp.MaxRadiation.Value));
                        }
                    }
                    if (rp.MaxNoise.IsUnknown == false)
                    {
                        // max noise
                        if ((rp.Noise.Value - rp.MaxNoise.Value) / rp.MaxNoise.Value > 0.0005)
                            functionReturn = false;
                    }
                    if (rp.MaxNoiseA.IsUnknown == false)
                    {
                        // max noise
                        if ((rp.NoiseA.Value - rp.MaxNoiseA.Value) / rp.MaxNoiseA.Value > 0.0005)
                            functionReturn = false;
                    }
                    if (rp.MaxAverageNoise.IsUnknown == false)
                    {
                        // max noise
                        if ((rp.AverageNoise.Value - rp.MaxAverageNoise.Value) / rp.MaxAverageNoise.Value > 0.0005)
                            functionReturn = false;
                    }
                    if (rp.MaxTemperature.IsUnknown == false)
                    {
                        // max temperature
                        if ((rp.Temperature.Value - rp.MaxTemperature.Value) / rp.MaxTemperature.Value > 0.0005)
                            functionReturn = false;
                    }
                }
            }
            // Grids are checked under the same conditions that made them sizing limits in
            // DoSizingCalcs.
            foreach (fswRGrid gr in mCase.RGrids)
            {
                // check any grid with max radiation defined
                if (gr.IsActive && gr.FindMaxRadiation.Value  && gr.MaxRadiationLimit.IsUnknown == false)
                {
                    // max radiation
                    if ((gr.MaxRadiation.Value - gr.MaxRadiationLimit.Value) / gr.MaxRadiationLimit.Value > 0.0005)
                        functionReturn = false;
                }
            }
            return functionReturn;
        }
        /// <summary>
        /// Called from Run's finally block: PostCalculate runs on every fluid and every KODrum,
        /// active or not.
        /// </summary>
        private void DoTidyUp()
        {
            //   de-allocates storage etc
            foreach (fswFluid fld in mCase.Fluids)
            {
                fld.PostCalculate();
            }
            foreach (fswKODrum dr in mCase.KODrums)
            {
                dr.PostCalculate();
            }
        }
        /// <summary>
        /// Searches for the fitting tip's FFactorUser value that minimises the squared radiation
        /// error at the fitting points. Other stacks and tips are calculated once first. A coarse
        /// upward search in steps of 0.02 runs from 0.02 until the error stops falling. A fine
        /// search then halves the step and tries each side. The search fails if the coarse search
        /// reaches 1.0 or a calculation returns unknown.
        /// </summary>
        private bool DoFittingCalcs()
        {
            try
            {
                mCase.AddProgress(20);
                // all stacks first
                foreach (fswStack stk in mCase.Stacks)
                {
                    if (stk.IsActive)
                        stk.Calculate();
                }
                // all tips but not the fitting tip
                // to ensure all local FFactors are frozen
                foreach (fswTip tip in mTips)
                {
                    if (tip != mOptions.FittingTip && tip.IsActiveForCalc)
                        tip.Calculate(false);
                }

                // Example: errors of 9, 6 and 7 at 0.02, 0.04 and 0.06 stop the coarse search at
                // 0.04, with the minimum somewhere between 0.02 and 0.06.
                double curEMM = 0.02;
                double xstep = 0.02;
                double curError = RunFittingCalc(curEMM);
                do
                {
                    //  search for  minimum in the error
                    //  coarse step first
                    //  find the local minimum by stepping upward
                    double tEMM = curEMM + xstep;
                    double terror = RunFittingCalc(tEMM);
                    if (generics.IsUnknown(terror))
                        throw new fsexFlaresimException("Error during Fitting calculations");
                    if (terror < curError)
                    {
                        curEMM = tEMM;
                        curError = terror;
                    }
                    else
                        break;
                } while (curEMM < 1.0);
                // Reaching 1.0 means the error was still falling at the top of the range, so the
                // fit is reported as failed.
                if (curEMM >= 1.0)
                    return false;
                //  fine step search
                do
                {
                    // The step halves from 0.01 through 0.005, 0.0025, 0.00125, 0.000625 and
                    // 0.0003125 to 0.00015625, where the loop stops after 7 rounds. Each round
                    // tries +step and, if that is not better, -step.
                    xstep /= 2.0;
                    double tEMM = curEMM + xstep;
                    double terror = RunFittingCalc(tEMM);
                    if (generics.IsUnknown(terror))
                        throw new fsexFlaresimException("Error during Fitting calculations");
                    if (terror < curError)
                    {
                        curEMM = tEMM;
                        curError = terror;
                    }
                    else
                    {
                        //reverse direction
                        tEMM = curEMM - xstep;
                        // The reverse trial's result is not checked for unknown; it is only kept
                        // if it is lower than the current error.
                        terror = RunFittingCalc(tEMM);
                        if (terror < curError)
                        {
                            curEMM = tEMM;
                            curError = terror;
                        }
                    }
                } while (xstep > 2.0E-4);
                return true;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                return false;
            }
        }
        /// <summary>
        /// Applies a trial FFactorUser value to the fitting tip, precalculates and calculates that
        /// tip alone, and sums squared differences between calculated and observed radiation at
        /// each fitting point. The trial value and its error are published to the options for
        /// progress display. Any exception is logged and returns Constants.Defines.UNKNOWN.
        /// </summary>
        private double RunFittingCalc(double EmmValue)
        {
            try
            {
                // calculates fitting error at EmmValue... returns -32767 if fails
                mOptions.FittingTip.FFactorUser.CalculationValue = EmmValue;
                mOptions.FittingTip.PreCalculate(mS3DColl);
                mOptions.FittingTip.Calculate(false);
                double theError = 0;
                foreach(fswRPoint rp in mOptions.FittingPointList)
                {
                    rp.CalculateRadiation(mS3DColl);
                    // Example: differences of 2 and -1 at two points give an error of 4 + 1 = 5.
                    theError += System.Math.Pow(rp.Radiation.Value - rp.ObservedRadiation.Value, 2);
                }
                // Each trial is published, including rejected ones, so the displayed result is the
                // last value tried, not necessarily the best.
                mOptions.FittingResult.Value = mOptions.FittingTip.FFactorUser.Value;
                mOptions.FittingError.Value = theError;
                mOptions.UpdateFittingProgress();
                mCase.AddProgress(0);
                return theError;
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                mCase.AddErrorMessage(new fswError(fswErrorEnum.eError, ex.Message));
                return Constants.Defines.UNKNOWN;
            }
        }
        #endregion

        /// <summary>
        /// One sizing target: the object it applies to, which quantity to recalculate, the
        /// calculated value and the target, and the working stack length that DoSizingRun updates.
        /// </summary>
        private class sizingLimit
        {
            public fswObj sizeObj { get; set; }
            public int limitType { get; set; }
            public dimnumber calcValue { get; set; }
            /// <summary>
            /// Starts at the stack length when sizing begins and is carried between successive
            /// DoSizingRun calls in the wind-rose sweep, so each solve starts from the previous
            /// answer.
            /// </summary>
            public double stackLength { get; set; }
            public double targetValue { get; set; }
        }
    }
}
