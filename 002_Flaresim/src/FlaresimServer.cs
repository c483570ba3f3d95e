/*
 * Handles text commands from a client connection against the set of simulation cases held
 * statically by fswFlaresim, and answers each request with a string that starts "OK:" or "Error:",
 * with any extra fields separated by '|'. CaseAction covers whole-case work: create, open, save,
 * close, run, read messages, set unit sets and move fluid files. Action works on objects inside a
 * case, addressed by a pipe-separated type and name. Both paths first validate the raw strings,
 * reporting failures through fsexFlaresimException.LastMessage, and then resolve the case through
 * VerifyCase. Each instance stamps its own lock code on the cases it creates or opens, only that
 * instance can then act on them, and Dispose clears the stamp.
 */
using System;
using System.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim
{
  /// <summary>
  /// One instance serves one connection; the case collection, logging flag and last error message
  /// it uses are static and shared with every other instance.
  /// </summary>
  public class FlaresimServer : IFlaresimServer, IDisposable
  {
    /// <summary>
    /// Identifies this connection: it is copied onto each case created or opened here and compared
    /// in VerifyCase, so cases stamped by other instances are refused.
    /// </summary>
    private string _lockCode;

    public FlaresimServer()
    {
      // Built from the local time in file-time ticks of 100 nanoseconds, giving a long decimal
      // digit string that stays fixed for the instance's lifetime.
      _lockCode = DateTime.Now.ToFileTime().ToString();
    }

    #region IFlaresimServer Members

    /// <summary>
    /// The same code that NEWCASE and OPEN return to the client after the case key.
    /// </summary>
    public string LockCode
    {
      get { return _lockCode; }
    }

    /// <summary>
    /// CaseName is a file path, unit-set text or fluid name depending on Action, and parameter is
    /// used only for the export file; file arguments are made full paths here, before validation
    /// and dispatch.
    /// </summary>
    public string CaseAction(string Action, string CaseKey, string CaseName, string parameter="")
    {
      string tmp = "";
      // Matched exactly as spelled here; for the unit-set action CaseName carries unit
      // information, not a path, so it passes through unchanged.
      if (Action == "customunitset")
      {
        tmp = CaseName;
      }
      else if (Action == "exportFluid")
      {
        parameter = System.IO.Path.GetFullPath(parameter);
        tmp = CaseName;
      }
      else if (CaseName != "")
      {
        tmp = System.IO.Path.GetFullPath(CaseName);
      }
      fsexFlaresimException exf = new fsexFlaresimException(string.Format("Case action {0} called for Key {1} with {2}", Action, CaseKey, CaseName));
      return ProcessCaseAction(Action, CaseKey, tmp, parameter);
    }

    /// <summary>
    /// ObjRef is "Type" or "Type|Name", and Parameter holds pipe-separated arguments whose count
    /// depends on Action.
    /// </summary>
    public string Action(string Action, string CaseKey, string ObjRef, string Parameter)
    {
      fsexFlaresimException ex = new fsexFlaresimException(string.Format("Object action {0} called for CaseKey {1}, type {2} with {3}", Action, CaseKey, ObjRef, Parameter));
      return ProcessAction(Action, CaseKey, ObjRef, Parameter);
    }
    
    /// <summary>
    /// LogFlag is static on the exception type, so this switches logging for every connection, not
    /// just this one.
    /// </summary>
    public void SetLogging(bool Active)
    {
      if (Active)
      {
        fsexFlaresimException.LogFlag = true;
      }
      else
      {
        fsexFlaresimException.LogFlag = false;
      }
    }

    /// <summary>
    /// The message is static, so it may come from any connection's most recent error.
    /// </summary>
    public string GetLastError()
    {
      return fsexFlaresimException.LastMessage;
    }

    /// <summary>
    /// Only raises the shared KillServer flag; nothing here waits for or checks a shutdown.
    /// </summary>
    public void StopServer()
    {
      fswFlaresim.KillServer = true;
    }
    #endregion

    #region IDisposable Members

    /// <summary>
    /// Clears the lock code on every case stamped with this instance's code, setting it to an empty
    /// string; the cases stay in the shared collection and are neither saved nor removed.
    /// </summary>
    public void Dispose()
    {
      foreach (fswCase cs in fswFlaresim.Cases)
      {
        if (cs.LockCode == _lockCode)
        {
          cs.LockCode = "";
        }
      }
    }
    #endregion
    
    #region CaseAction private methods

    /// <summary>
    /// Dispatches on the upper-cased action after validation. Every branch that needs an existing
    /// case goes through VerifyCase, so a wrong key and a case locked by another connection give
    /// the same error text.
    /// </summary>
    private string ProcessCaseAction(string Action, string CaseKey, string CaseName, string parameter="")
    {
      string respString = "";
      
      if (ValidateCaseAction(Action, CaseKey, CaseName, parameter))
      {
        switch (Action.ToUpper())
        {
          case "NEWCASE": //CaseName not used
            // A null result from CreateNewCase becomes an error reply with no key.
            fswCase newcase = fswFlaresim.CreateNewCase();
            if (newcase == null)
            {
              respString = string.Format("Error:Unable to create new case");
            }
            else
            {
              newcase.LockCode = _lockCode;
              // The reply is "OK:<key>|<code>"; VerifyCase needs exactly two '|' parts, so the
              // client can send this payload back as CaseKey.
              respString = string.Format("OK:{0}|{1}", newcase.Key, _lockCode);
            }
            break;
          case "OPEN": 
            // CaseName is already a full path with a checked extension; opening also locks the
            // case to this connection, with the same reply shape as NEWCASE.
            fswCase theCase = fswFlaresim.OpenCase(CaseName);
            if (theCase == null)
            {
              respString = string.Format("Error:Opening {0}", CaseName);
            }
            else
            {
              theCase.LockCode = _lockCode;
              respString = string.Format("OK:{0}|{1}", theCase.Key, _lockCode); 
            }
            break;
          case "SAVE":
            // sCase is declared here and reused by the later case labels, which share one switch
            // scope.
            fswCase sCase = VerifyCase(CaseKey);
            if (sCase != null)
            {
              // CaseName is the target file, already made absolute in CaseAction and checked for a
              // .fsw or .xml name in ValidateCaseAction.
              if (sCase.SaveCase(CaseName))
              {
                respString = string.Format("OK:{0}", sCase.Key);
              }
              else
              {
                respString = string.Format("Error:Saving {0}", sCase.Key);
              }
            }
            else
            {
              respString = string.Format("Error:Case {0} cannot be found or is locked by a different connection", CaseKey);
            }
            break;
          case "SAVEVMGZIP": 
            sCase = VerifyCase(CaseKey);
            if (sCase != null)
            {
              // Same flow as SAVE, but SaveAsFSZ writes the compressed .fsz form.
              if (sCase.SaveAsFSZ(CaseName))
              {
                respString = string.Format("OK:{0}", sCase.Key);
              }
              else
              {
                respString = string.Format("Error:Saving {0}", sCase.Key);
              }
            }
            else
            {
              respString = string.Format("Error:Case {0} cannot be found or is locked by a different connection", CaseKey);
            }
            break;
          case "CLOSE":
            sCase = VerifyCase(CaseKey);
            if (sCase != null)
            {
              // Removes the case from the shared collection; no save happens first.
              fswFlaresim.RemoveCase(sCase);
              respString = "OK:";
            }
            else
            {
              respString = string.Format("Error:Case {0} cannot be found or is locked by a different connection", CaseKey);
            }
            break;
          case "RUN":
            sCase = VerifyCase(CaseKey);
            if (sCase != null)
            {
              // The reply is OK even when the calculation records errors; the second field is the
              // description of the case's highest error level, so clients must check it.
              sCase.Calculate(false);
              string estr = fswErrors.ErrorDesc(sCase.MaxErrorLevel);
              respString = string.Format("OK:{0}|{1}", sCase.Key, estr);
            }
            else
            {
              respString = string.Format("Error:Case {0} cannot be found or is locked by a different connection", CaseKey);
            }
            break;
          case "GETFIRSTMESSAGE":
            sCase = VerifyCase(CaseKey);
            if (sCase != null)
            {
              respString = string.Format("OK:{0}", sCase.Errors.GetFirstMessage);
              // Newlines become '.' so the first message fits on one reply line; GETNEXTMESSAGE
              // below leaves its text unchanged.
              respString = respString.Replace("\n", ".");
            }
            else
            {
              respString = string.Format("Error:Case {0} cannot be found or is locked by a different connection", CaseKey);
            }
            break;
          case "GETNEXTMESSAGE":
            sCase = VerifyCase(CaseKey);
            if (sCase != null)
            {
              respString = string.Format("OK:{0}", sCase.Errors.GetNextMessage);
            }
            else
            {
              respString = string.Format("Error:Case {0} cannot be found or is locked by a different connection", CaseKey);
            }
            break;
          case "CUSTOMUNITSET":
            // Needs no case or lock; the reply string comes straight from SetCustomUnitSet.
            respString = fswFlaresim.SetCustomUnitSet(CaseName);
            break;
          case "IMPORTFLUID":
            sCase = VerifyCase(CaseKey);
            if (sCase == null)
            {
              respString = string.Format("Error:Case {0} cannot be found or is locked by a different connection", CaseKey);
              break;
            }
            fswFluids fluids = sCase.Fluids;
            // The success text is set first and replaced only when ImportFluidFile reports
            // failure; CaseName is the .fsf file path.
            respString = "OK: Fluid file imported";
            if (!fluids.ImportFluidFile(CaseName, true))
            {
              respString = "Error: Failed to import fluid file";
            }
            break;
          case "EXPORTFLUID":
            sCase = VerifyCase(CaseKey);
            if (sCase == null)
            {
              respString = string.Format("Error:Case {0} cannot be found or is locked by a different connection", CaseKey);
              break;
            }
            fluids = sCase.Fluids;
            // Flags for export each fluid whose name equals CaseName exactly; null entries are
            // skipped.
            foreach (fswFluid fluid in fluids)
            {
              if (fluid != null)
              {
                if (fluid.Name == CaseName)
                {
                  fluid.Export = true;
                }
              }
            }
            // Writes to the full path made in CaseAction; the OK reply follows whenever this call
            // returns without throwing, even if no fluid matched the name.
            fluids.SaveFluidsToFile(parameter);
            respString = "OK: Fluid file exported";
            break;
          default:
            respString = "Error:Unrecognised Case Action";
            break;
        }
      }
      else
      {
        // Reports the static last message as the reason validation failed.
        respString = string.Format("Error:Invalid data, {0}", fsexFlaresimException.LastMessage);
      }
      
      return respString;
    }
    
    /// <summary>
    /// For example, "K1|abc" splits into two parts, "K1" is looked up, and the case is returned
    /// only if its lock code equals this instance's code; the second part is never compared. A null
    /// key or one without exactly one '|', such as "K1" or "K1|a|b", returns null.
    /// </summary>
    private fswCase VerifyCase(string CaseKey)
    {
      fswCase retn = null;
      if (CaseKey == null)
      {
        return retn;
      }
      string[] keys = CaseKey.Split('|');
      if (keys.Count() == 2)
      {
        retn = fswFlaresim.GetCase(keys[0]);
        if (retn != null)
        {
          if (retn.LockCode != _lockCode)
          {
            retn = null;
          }
        }
      }
      return retn;
    }
    
    /// <summary>
    /// Problems are thrown inside the try and every exception turns into false, so callers see only
    /// true or false and read the reason from fsexFlaresimException.LastMessage. Action is
    /// upper-cased here, matching ProcessCaseAction.
    /// </summary>
    private bool ValidateCaseAction(string Action, string CaseKey, string CaseName, string parameter="")
    {
      try
      {
        switch (Action.ToUpper())
        {
          case "NEWCASE":
            break;
          case "OPEN":
            // OPEN needs a name ending in .fsw or .xml, in any letter case, and a file that exists
            // when validation runs.
            if (CaseName == null || CaseName == "")
            {
              throw (new fsexFlaresimException("Case Name must be provided"));
            }
            if (!CaseName.ToLower().EndsWith(".fsw"))  
             {
                if (!CaseName.ToLower().EndsWith(".xml"))  
                {
                  throw (new fsexFlaresimException(string.Format("{0} does not appear to be a Flaresim file", CaseName)));
                }
              }
              if (!(new System.IO.FileInfo(CaseName)).Exists)
              {
                throw (new fsexFlaresimException(string.Format("File {0} does not exist", CaseName)));   
              }
            break;
          case "SAVE":
            if (CaseKey == null || CaseKey == "")
            {
              throw (new fsexFlaresimException("Case Key must be provided"));
            }
            if (CaseName == null || CaseName == "")
            {
              throw (new fsexFlaresimException("Case Name must be provided"));
            }
            // SAVE only checks that ".fsw" or ".xml" occurs somewhere in the lower-cased name, not
            // necessarily at the end; the file itself need not exist yet.
            if(CaseName.ToLower().LastIndexOf(".fsw") < 0)  
            {
              if (CaseName.ToLower().LastIndexOf(".xml") < 0)  
              {
                throw (new fsexFileException("File must be saved as .fsw or .xml"));  
              }
            }
            break;
          case "SAVEVMGZIP":
            if (CaseKey == null || CaseKey == "")
            {
              throw (new fsexFlaresimException("Case Key must be provided"));
            }
            if (CaseName == null || CaseName == "")
            {
              throw (new fsexFlaresimException("Case Name must be provided"));
            }
            // Likewise needs ".fsz" somewhere in the name.
            if(CaseName.ToLower().LastIndexOf(".fsz") < 0)  
            {
              throw (new fsexFileException("Zip file must be saved as .fsz"));  
            }
            break;
          case "CLOSE":
          case "RUN":
          case "GETFIRSTMESSAGE":
          case "GETNEXTMESSAGE":
            // These actions only need a non-empty key here; ownership is checked later by
            // VerifyCase.
            if (CaseKey == null || CaseKey == "")
            {
              throw (new fsexFlaresimException("Case Key must be provided"));
            }
            break;
          case "CUSTOMUNITSET":
            if (CaseName == null || CaseName == "")
            {
              throw (new fsexFlaresimException("Unit set info must be provided"));
            }
            break;
          case "IMPORTFLUID":
            // The extension test ignores letter case through ToUpper, so "gas.FSF" and "gas.fsf"
            // both pass if the file exists.
            if (!CaseName.ToUpper().EndsWith(".FSF"))
            {
              throw (new fsexFileException("Invalid Flaresim fluid file"));
            }
            if (new System.IO.FileInfo(CaseName).Exists == false)
            {
              throw (new fsexFileException("Fluid file doesn't exist"));
            }
            break;
          case "EXPORTFLUID":
            // Only the output file in parameter is checked; the fluid name in CaseName is not, and
            // an unmatched name still reaches SaveFluidsToFile.
            if (!parameter.ToUpper().EndsWith(".FSF"))
            {
              throw (new fsexFileException("Invalid Flaresim fluid file extension"));
            }
            break;
          default:
            throw (new fsexFlaresimException("Unrecognised Case Action"));
        }
      }
      catch (fsexFlaresimException)
      {
        return false;
      }
      catch (Exception exc)
      {
        fsexFlaresimException newex = new fsexFlaresimException("Unexpected exception", exc);
        return false;
      }
      return true;
    }
    #endregion
    
    #region Action private methods
    
    /// <summary>
    /// Resolves the case first, then either a collection for the listing actions or a single object
    /// for everything else, and then dispatches. Action is upper-cased once here so that
    /// ValidateAction's exact-match switch and every later comparison see the same spelling.
    /// </summary>
    private string ProcessAction(string Action, string CaseKey, string ObjRef, string Parameter)
    {
      string respString = "";
      fswCase aCase = null;
      fswObj TheObj = null;
      fswObjColln TheColln = null;
      csVarWrapper TheVar = null;
      
      Action = Action.ToUpper();
      
      if (ValidateAction(Action, CaseKey, ObjRef, Parameter))
      {
        aCase = VerifyCase(CaseKey);
        if (aCase == null)
        {
          return string.Format("Error:Case {0} cannot be found or is locked by a different connection", CaseKey);
        }
        // refs[0] is the object type and refs[1], when present, its name or qualifier;
        // "KODrum|D1", for example, selects the object D1 of type KODrum.
        string[] refs = ObjRef.Split('|');
        if (Action == "ADD")
        {
          // For ADD, refs[0] is the type to create, and any refs[1] becomes its name in the switch
          // below.
          TheObj = aCase.AddObject(refs[0]);
          if (TheObj == null) 
          {
              string eStr = string.Format("Error: Unable to add object");
              // If the last message mentions a license, the failed add passes that message on
              // instead of the generic text.
              if (fsexFlaresimException.LastMessage.Contains("license"))
              {
                  eStr = fsexFlaresimException.LastMessage;
              }
              return eStr;
          }
        }
        else if ((Action == "GETNEXTOBJECT") || (Action == "GETOBJECTCOUNT"))
        {
          // The qualifier is optional, so a bare "Components" reference uses an empty one.
          string TheQual = refs.Count() == 1? "" : refs[1];
          TheColln = aCase.GetCollection(refs[0], TheQual);
          if (TheColln == null) 
          {
            return string.Format("Error: Unable to get collection");
          }
        }
        else if (refs.Count() == 1)
        {
          // Reached only by single-part references that ValidateAction allowed, that is ones
          // starting with "Calc"; they are looked up with an empty name.
          TheObj = aCase.GetObject(refs[0], "");
          if (TheObj == null) 
          {
            return string.Format("Error: Unable to get object");
          }          
        }
        else
        {
          TheObj = aCase.GetObject(refs[0], refs[1]);
          if (TheObj == null) 
          {
            return string.Format("Error: Unable to get object");
          }          
        }
        // Split on a non-null string always yields at least one element, so parms[0] exists; the
        // validators fix how many parts follow it.
        string[] parms = Parameter.Split('|');
        // The listing actions return here and never reach the object switch, where TheObj would be
        // null for them.
        if (Action == "GETNEXTOBJECT")
        {
          respString = GetNextObject(TheColln, refs, parms);
          return respString;
        }
        else if (Action == "GETOBJECTCOUNT")
        {
          respString = string.Format("OK:{0:d}", TheColln.Count());
          return respString;
        }
        if (TheObj == null)
        {
          return string.Format("Error: Unable to get object");
        }
        switch (Action)
        {
          case "ADD":
            // "Type|Name" on ADD renames the new object after passing the name through
            // generics.CheckName; the reply reports TheObj.Name afterwards, so the client gets the
            // name actually stored.
            if (refs.Count() == 2)
            {
              TheObj.SetName(generics.CheckName(refs[1]));
            }
            respString = string.Format("OK:{0}", TheObj.Name);
            break;
          case "DELETE":
            TheObj.Delete();
            respString = "OK:";
            break;
          case "ACTIVATE":
            TheObj.Activate();
            respString = "OK:";
            break;
          case "IGNORE":
            TheObj.Ignore();
            respString = "OK:";
            break;
          case "RUNLOCAL":
            // Only a reference whose type part is exactly "KODrum" is supported; the object is
            // cast through object, and a failed cast lands in the catch below.
            if (refs[0] == "KODrum")
            {
              try 
              {
                fswKODrum theDrum = (fswKODrum)(object)TheObj;
                if (theDrum == null)
                {
                  respString = string.Format("Error: Unable to cast object to knockout drum.");
                }
                else
                {
                  theDrum.CalculateLocal();
                  respString = "OK:";
                  // When the drum's results are not OK, a license-related message is replaced by a
                  // fixed hint and the method returns at once.
                  if (!theDrum.ResultsOK())
                  {
                    respString = string.Format("Error:{0}", fsexFlaresimException.LastMessage);
                    if (respString.Contains("license"))
                    {
                      respString = string.Format("Error: Unable to solve the knockout drum. Check license.");
                    }
                    return respString;
                  }
                }
              }
              catch
              {
                respString = string.Format("Error:{0}", fsexFlaresimException.LastMessage);
              }
            }
            else
            {
              respString = string.Format("Error: This object is not supported for runlocal.");
            }
            break;
          case "GETVALUE":
            // parms[0] names an input variable found through the object's ICaseStudy input list;
            // parms[1], if given, is the unit for a dimensioned value.
            TheVar = csVarWrapper.GetVarWrapper(((ICaseStudy)(object)TheObj).GetInputVars, parms[0]);
            if (TheVar == null)
            {
              respString = string.Format("Error:Unrecognised variable {0}", parms[0]);
            }
            else
            {
              respString = GetAValue(TheVar, parms);
            }
            break;
          case "SETVALUE":
            // parms is "name|value" or "name|value|unit"; variables flagged as expert-mode ones
            // are refused while the case's expert mode is off.
            TheVar = csVarWrapper.GetVarWrapper(((ICaseStudy)(object)TheObj).GetInputVars, parms[0]);
            if (TheVar == null)
            {
              respString = string.Format("Error:Unrecognised variable {0}", parms[0]);
            }
            else if (csVarWrapper.IsExpertModeVar(TheVar) && !aCase.CalcOptions.ExpertMode.Value)
            {
              respString = "Error:Expert mode must be active to update this variable";
            }
            else
            {
              respString = SetAValue(TheVar, parms);
            }
            break;
          case "GETRESULT":
            // Same as GETVALUE, but the name is looked up in the result variable list instead of
            // the inputs.
            TheVar = csVarWrapper.GetVarWrapper(((ICaseStudy)(object)TheObj).GetResultVars, parms[0]);
            if (TheVar == null)
            {
              respString = string.Format("Error:Unrecognised variable {0}", parms[0]);
            }
            else
            {
              respString = GetAValue(TheVar, parms);
            }
            break;
          case "RUNACTION":
            // The four parts are option name, output file path, parameter and option; parms[0]
            // picks the action option for this object.
            csActionOption theOption = csActionOption.GetActionOption(TheObj, parms[0]);
            if (theOption == null)
            {
              respString = string.Format("Error:Unrecognised action option {0}", parms[0]);
            }
            else
            {
              respString = RunTheAction(TheObj, theOption, parms);
            }
            break;
          case "ADDCOMPONENT":
            IComposition isacomp = null;
            try
            {
              // The cast throws for objects without IComposition, and the catch turns that into
              // null so the error reply below is sent.
              isacomp = (IComposition)(object)TheObj;
            }
            catch
            {
              isacomp = null;
            }
            if (isacomp == null)
            {
              respString = "Error:This object does not allow a composition";
            }
            else
            {
              respString = AddComp(TheObj, parms);
            }
            break;
          case "REMOVECOMPONENT":
            IComposition isacomp2 = null;
            try
            {
              isacomp2 = (IComposition)(object)TheObj;
            }
            catch
            {
              isacomp2 = null;
            }
            if (isacomp2 == null)
            {
              respString = "Error:This object does not allow a composition";
            }
            else
            {
              respString = DelComp(TheObj, parms);
            }
            break;
          case "SETCOMPOSITION":
            IComposition isacomp3 = null;
            try
            {
              isacomp3 = (IComposition)(object)TheObj;
            }
            catch
            {
              isacomp3 = null;
            }
            if (isacomp3 == null)
            {
              respString = "Error:This object does not allow a composition";
            }
            else
            {
              respString = SetComp(TheObj, parms);
            }
            break;
          case "RENAME":
            // Uses parms[0] as the new name, passed through the same CheckName as ADD.
            TheObj.SetName(generics.CheckName(parms[0]));
            respString = string.Format("OK:{0}", TheObj.Name);
            break;
          default:
            respString = string.Format("Error:Unrecognised action {0}", Action);
            break;          
        }
      }
      else
      {
        respString = string.Format("Error:Invalid data, {0}", fsexFlaresimException.LastMessage);
      }
      return respString;
    }
    
    /// <summary>
    /// Expects Action already upper-cased. Only the shape of the strings is checked: a non-empty
    /// key and reference, a name part unless the action needs none or the type starts with "Calc",
    /// and the number of '|' parts in Parameter for each action. Any failure returns false, with
    /// the reason left in LastMessage.
    /// </summary>
    private bool ValidateAction(string Action, string CaseKey, string ObjRef, string Parameter)
    {
      try
      {
        if (CaseKey == null || CaseKey == "")
        {
          throw (new fsexFileException("Case Key must be provided"));  
        }
        if (ObjRef == null || ObjRef == "")
        {
          throw (new fsexFileException("Object reference must be provided"));  
        }
        string[] refs = ObjRef.Split('|');
        string [] noObjs = {"ADD", "GETNEXTOBJECT", "GETOBJECTCOUNT"};
        // For example, "Pipe" alone fails for DELETE, while "Pipe" for ADD or "Components" for
        // GETOBJECTCOUNT passes.
        if ((refs.Count() == 1)) //Calc name
        {
          if (!noObjs.Contains(Action))    
          {
            if (!refs[0].StartsWith("Calc"))
            {
              throw (new fsexFileException("Object name must be provided"));  
            }
          }
        }
        switch (Action)
        {
          case "RENAME":
          case "GETVALUE":
          case "GETRESULT":
          case "ADDCOMPONENT":
          case "REMOVECOMPONENT":
            if (Parameter == null || Parameter == "")
            {
              throw (new fsexFileException("Parameter string must be provided"));  
            }
            string[] parms = Parameter.Split('|');
            // GETVALUE and GETRESULT use an optional second part as a unit; RENAME, ADDCOMPONENT
            // and REMOVECOMPONENT read only the first.
            if ((parms.Count() == 1) || (parms.Count() == 2))
            {
            }
            else
            {
              throw (new fsexFlaresimException("Expected to find 1 or 2 elements in Parameter entry"));
            }
            break;
          case "SETVALUE":
            if (Parameter == null || Parameter == "")
            {
              throw (new fsexFileException("Parameter string must be provided"));  
            }
            parms = Parameter.Split('|');
            if ((parms.Count() == 2) || (parms.Count() == 3))
            {
            }
            else
            {
              throw (new fsexFlaresimException("Expected to find 2 or 3 elements in Parameter entry"));
            }
            break;
          case "RUNACTION":
            if (Parameter == null || Parameter == "")
            {
              throw (new fsexFileException("Parameter string must be provided"));  
            }
            parms = Parameter.Split('|');
            // Exactly four parts are required because RunTheAction indexes parms[0] to parms[3]
            // without further checks.
            if (parms.Count() == 4)
            {
            }
            else
            {
              throw (new fsexFlaresimException("Expected to find 4 elements in Parameter entry"));
            }
            break;
          case "SETCOMPOSITION":
            // Only emptiness is checked here; SetComp matches the part count against the
            // composition.
            if (Parameter == null || Parameter == "")
            {
              throw (new fsexFileException("Parameter string must be provided"));  
            }
            break;
          // These actions read no Parameter fields, so nothing more is checked.
          case "ADD":
          case "DELETE":
          case "IGNORE":
          case "ACTIVATE":
          case "RUNLOCAL":
          case "GETNEXTOBJECT":
          case "GETOBJECTCOUNT":
            break;
          default:
            throw (new fsexFlaresimException("Unrecognised Action"));
        }
      }
      catch (fsexFlaresimException)
      {
        return false;
      }
      catch (Exception exc)
      {
        fsexFlaresimException newex = new fsexFlaresimException("Unexpected exception", exc);
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// Formats the value according to the variable's type: booleans become "OK:True" or "OK:False",
    /// and numbers use ToString in the current culture. Any exception becomes an "Error:Exception"
    /// reply.
    /// </summary>
    private string GetAValue(csVarWrapper theVar, string[] parms)
    {
      string respString = "";
      
      try 
      {
        switch (theVar.VarType) 
        {
          case csVarTypeEnum.csvtBoolVal:
            respString = theVar.BoolValue.Value ? "OK:True" : "OK:False";
            break;
          case csVarTypeEnum.csvtStrVal:
            respString = string.Format("OK:{0}", theVar.StringValue.Value);
            break;
          case csVarTypeEnum.csvtINum:
            int i = theVar.IntNumber.Value;
            respString = string.Format("OK:{0}", i.ToString());
            break;
          case csVarTypeEnum.csvtDNum:
            // With one part the stored Value is returned; with two, such as "P|bar",
            // GetValueWithUnits converts it to the named unit. Validation allows no other count.
            if (parms.Count() == 1)
            {
              double d = theVar.DimNumber.Value;
              respString = string.Format("OK:{0}", d.ToString());
            }
            else if (parms.Count() == 2)
            {
              double d = theVar.DimNumber.GetValueWithUnits(parms[1]);
              respString = string.Format("OK:{0}", d.ToString()); 
            }
            break;
          default:
            respString = "Error:Invalid variable type, should be impossible";
            break;
        }    
      }
      catch (Exception exc)
      {
        fsexFlaresimException newex = new fsexFlaresimException("Unexpected exception", exc);
        respString = string.Format("Error:Exception {0}", exc.Message);
      }
      return respString;
    }
    
    /// <summary>
    /// The Validate calls report nothing back here. Instead, the static last message is saved
    /// first, and any change after the call counts as a failure, with the new message sent as the
    /// reply.
    /// </summary>
    private string SetAValue(csVarWrapper theVar, string[] parms)
    {
      string respString = "";
      string startString = fsexFlaresimException.LastMessage;
      
      try 
      {
        switch (theVar.VarType) 
        {
          case csVarTypeEnum.csvtBoolVal:
            theVar.BoolValue.ValidateBoolValue(parms[1]);
            break;
          case csVarTypeEnum.csvtStrVal:
            theVar.StringValue.ValidateString(parms[1], false);
            break;
          case csVarTypeEnum.csvtINum:
            theVar.IntNumber.ValidateInt(parms[1], false);
            break;
          case csVarTypeEnum.csvtDNum:
            if (parms.Count() == 2)
            {
              // Without a unit part, the value is taken in the quantity's calculation unit, whose
              // symbol is passed explicitly.
              theVar.DimNumber.ValidateUnitValue(parms[1], theVar.DimNumber.Quantity.CalculationUnit.Symbol, false);
            }
            else if (parms.Count() == 3)
            {
              theVar.DimNumber.ValidateUnitValue(parms[1], parms[2], false);
            }
            break;
          default:
            throw (new fsexFlaresimException("Error:Invalid variable, should be impossible"));
        }   
        // An unchanged last message means the value was accepted.
        if (startString == fsexFlaresimException.LastMessage)
        {
          respString = "OK:";
        }
        else
        {
          respString = string.Format("Error:{0}", fsexFlaresimException.LastMessage);
        }
      }
      catch (fsexFlaresimException exf)
      {
        respString = string.Format("Error:{0}", exf.Message);
      }
      catch (Exception exc)
      {
        fsexFlaresimException newex = new fsexFlaresimException("Unexpected exception", exc);
        respString = string.Format("Error:Exception {0}", exc.Message);
      }
      return respString;
    }
    
    /// <summary>
    /// Checks the parameter and option against the chosen action option before touching the file
    /// system. It then makes sure the output folder exists and runs the action through
    /// ICaseStudy.RunAction with the path in parms[1].
    /// </summary>
    private string RunTheAction(fswObj TheObj, csActionOption TheOption, string[] parms)
    {
      string resp = "";
      try
      {
        if (!TheOption.ValidateParameter(parms[2]))
        {
          return string.Format("Error:{0} is not a valid parameter for {1}", parms[2], parms[0]);
        }
        if (!TheOption.ValidateOption(parms[3]))
        {
          return string.Format("Error:{0} is not a valid option for {1}", parms[3], parms[0]);
        }
        // Only a backslash marks a folder part: "out\\run1.txt" gives index 3, so "out\\" is
        // expanded to a full path and created if missing, while a bare file name skips this step.
        int indx = parms[1].LastIndexOf('\\');
        if (indx >= 0)
        {
          System.IO.DirectoryInfo diri = new System.IO.DirectoryInfo(System.IO.Path.GetFullPath(parms[1].Substring(0,indx+1)));
          if (!diri.Exists)
          {
            diri.Create();
          }
        }
        csAction theAction = new csAction(TheObj, TheOption.Action, parms[2], parms[3]);
        ((ICaseStudy)(object)TheObj).RunAction(parms[1], theAction);
        resp = "OK:";
      }
      catch (fsexFlaresimException exf)
      {
        resp = string.Format("Error:{0}", exf.Message);
      }
      catch (Exception exc)
      {
        fsexFlaresimException newex = new fsexFlaresimException("Unexpected exception", exc);
        resp = string.Format("Error:Exception {0}", exc.Message);
      }
      return resp;
    }
     
    /// <summary>
    /// Adds a component from the case's component list to this object's composition. For one thermo
    /// method, names are first respelled to that method's form, and unknown names are handed to the
    /// thermo object.
    /// </summary>
    private string AddComp(fswObj TheObj, string[] parms)
    {
      string resp = "";
      try
      {
        fswComposition TheComp = ((IComposition)(object)TheObj).Composition;
        string CompName = parms[0];
        fswComponent TheComponent = null;
        // The renaming path applies only when the thermo method has the exact name tested here; a
        // composition with no thermo object takes the plain path below.
        if ((TheComp.ThermoObject != null) && (TheComp.ThermoObject.MethodName == "Symmetry Fluids Engine"))
        {     //special for symmetry
          // For example, "vmg_i-butane" becomes "I-BUTANE" and then "ISOBUTANE", while "n-hexane"
          // becomes "n-HEXANE".
          if(CompName.StartsWith("vmg_")) {CompName = CompName.Substring(4);};
          CompName = CompName.ToUpper();
          if (CompName.StartsWith("I-"))
          {
            CompName = "ISO" + CompName.Substring(2);  
          }
          else if (CompName.StartsWith("N-"))
          {
            CompName = "n-" + CompName.Substring(2);  
          }
          TheComponent = TheObj.GetCase().Components.GetComponentName(CompName);
          try
          {
            // A name unknown to the case is offered to the thermo object to add. A known one is
            // added only when the composition has no entry under that VMG name.
            if (TheComponent == null)
            {
              if (TheComp.ThermoObject.AddComponent(CompName))
              {
                resp = "OK:";          
              }
              else
              {
                resp = string.Format("Error: Component {0} could notbe added with selected thermo", CompName);  
              }
            }
            else if (TheComp.Components.GetComponentVMGName(CompName) == null) //symm does not have same name as VMG
            {
              TheComp.AddComponent(TheComponent, true);
              resp = "OK:";
            }
            else
            {
              resp = string.Format("Error: Component {0} is already in list", parms[0]);
            }
          }
          catch 
          {
            // Any exception in this block, including one from AddComponent, becomes a "Cannot find
            // component" reply.
            resp = string.Format("Error:Cannot find component {0}", CompName);
          }
        }
        else //not symmetry
        {
          // The component must already exist in the case; the duplicate check below uses its key,
          // so adding the same component twice gives the "already in list" error.
          TheComponent = TheObj.GetCase().Components.GetComponentName(CompName);
          if (TheComponent == null)
          {
            resp = string.Format("Error:Cannot find component {0}", CompName);
          }
          else if (TheComp.GetComponent(TheComponent.Key) == null)
          {
            TheComp.AddComponent(TheComponent, true);
            resp = "OK:";
          }
          else
          {
            resp = string.Format("Error: Component {0} is already in list", parms[0]);
          }
        }
      }
      catch (fsexFlaresimException exf)
      {
        resp = string.Format("Error:{0}", exf.Message);
      }
      catch (Exception exc)
      {
        fsexFlaresimException newex = new fsexFlaresimException("Unexpected exception", exc);
        resp = string.Format("Error:Exception {0}", exc.Message);
      }
      return resp;
    }
    
    private string DelComp(fswObj TheObj, string[] parms)
    {
      string resp = "";
      try
      {
        fswComposition TheComp = ((IComposition)(object)TheObj).Composition;
        // The name is looked up within this composition only; the case's component list is left as
        // it is.
        fswComponent TheComponent = TheComp.GetComponentName(parms[0]);
        if (TheComponent == null)
        {
          resp =  string.Format("Error:Cannot find component {0}", parms[0]);
        }
        else
        {
          TheComp.RemoveComponent(TheComponent, true);
          resp = "OK:";
        }
      }
      catch (fsexFlaresimException exf)
      {
        resp = string.Format("Error:{0}", exf.Message);
      }
      catch (Exception exc)
      {
        fsexFlaresimException newex = new fsexFlaresimException("Unexpected exception", exc);
        resp = string.Format("Error:Exception {0}", exc.Message);
      }
      return resp;
    }
    
    private string SetComp(fswObj TheObj, string[] parms)
    {
      string resp = "";
      try
      {
        fswComposition TheComp = ((IComposition)(object)TheObj).Composition;
        // One fraction is needed per component, in order, so three components need something like
        // "0.5|0.3|0.2"; a count mismatch changes nothing.
        if (parms.Count() != TheComp.Count)
        {
          resp = "Error: Number of selected components does not match number of compositions provided";
        }
        else
        {
          int i = 0;
          foreach (string parm in parms)
          {
            // Fractions are set one at a time with an empty unit. If one throws partway, the
            // earlier ones stay set and Normalise is not reached.
            TheComp.GetFraction(i).ValidateUnitValue(parm, "", false);
            i++;
          }
          TheComp.Normalise(false);
          resp = "OK:"; 
        }
      }
      catch (fsexFlaresimException exf)
      {
        resp = string.Format("Error:{0}", exf.Message);
      }
      catch (Exception exc)
      {
        fsexFlaresimException newex = new fsexFlaresimException("Unexpected exception", exc);
        resp = string.Format("Error:Exception {0}", exc.Message);
      }
      return resp;
    }
    
    /// <summary>
    /// Passes Parms[0] to the collection's GetNextObject and replies with the found object's name.
    /// The two branches differ only in their error text, which mentions components when the type
    /// part is "COMPONENTS" in any letter case.
    /// </summary>
    private string GetNextObject(fswObjColln TheColl, string[] Objs, string[] Parms)
    {
      string resp = "";
      try
      {
        fswObj NextObject;
        if (Objs[0].ToUpper() == "COMPONENTS") 
        {
          // Parms always comes from Split in ProcessAction, so an empty Parameter arrives here as
          // a single empty string, not as an empty array.
          if (Parms == null || Parms.Count() == 0)
          {
            NextObject = TheColl.GetNextObject(""); 
          }
          else
          {
            NextObject = TheColl.GetNextObject(Parms[0]); 
          }
          resp = NextObject == null ? "Error:Component not found" : string.Format("OK:{0}", NextObject.Name);
        }
        else
        {
          if (Parms == null || Parms.Count() == 0)
          {
            NextObject = TheColl.GetNextObject(""); 
          }
          else
          {
            NextObject = TheColl.GetNextObject(Parms[0]); 
          }
          resp = NextObject == null ? "Error:Object not found" : string.Format("OK:{0}", NextObject.Name);
        }
      }
      catch (Exception exc)
      {
        fsexFlaresimException newex = new fsexFlaresimException("Unexpected exception", exc);
        resp = string.Format("Error:Exception {0}", exc.Message);
      }
      return resp;
    }
    #endregion
  }
}
