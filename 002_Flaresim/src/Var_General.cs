/*
 * Holds typed model variables that pair a value with a status recording where it came from:
 * specified, fixed default, calculated default, calculated or fixed input. fswVar keeps the owning
 * object and the status, and defines virtual hooks for case-study copies, model updates and XML
 * load and save that do nothing by default. intnumber adds an integer with an inclusive range, an
 * optional change callback and a flag that makes user or model edits clear the owner's results.
 * Status travels through XML as a short text code in an SC attribute, written and parsed by
 * StatusCodeString.
 */
using System;
using Flaresim.ErrorHandling; using Flaresim;

namespace Flaresim 
{ 
   public class fswVar 
   { 
      protected fswObj _owner; 
      protected globals.StatusEnum _status;

      public fswVar(fswObj Owner)
      {
         _owner = Owner;
         // A new variable starts as a fixed default until something specifies, calculates or reads
         // it.
         _status = globals.StatusEnum.dnsFixDefault;
      }

      /// <summary>
      /// Shares the source's owner but not its status, so a base copy always comes back as a fixed
      /// default.
      /// </summary>
      public fswVar(fswVar Source) 
      {
         _owner = Source.Owner;
         _status = globals.StatusEnum.dnsFixDefault;
      }

      public fswObj Owner
      { 
         get { return _owner; }
      }

      public fswCase GetCase() 
      { 
         return _owner.GetCase(); 
      }

      /// <summary>
      /// Walks up the owner chain and returns the object sitting directly beneath the case, e.g.
      /// case → unit → port → variable gives the unit; casting to object makes the comparison by
      /// reference.
      /// </summary>
      public fswObj FirstOwner
      { 
         get 
         { 
            fswObj obj = _owner; 
            fswObj top = _owner.GetCase(); 
            while ((object)obj.Owner != (object)top) 
            { 
               obj = obj.Owner; 
            } 
            return obj; 
         } 
      }


      public globals.StatusEnum Status 
      { 
         get { return _status; } 
         set { _status = value; }
      }


      /// <summary>
      /// Short codes used for the SC attribute in files; any status not listed reads as "Calc".
      /// </summary>
      public string StatusCodeString 
      {
         get 
         {
            switch (_status)
            {
               case globals.StatusEnum.dnsSpecified:
                  return "Spec";
               case globals.StatusEnum.dnsFixDefault:
                  return "FDef";
               case globals.StatusEnum.dnsCalcDefault:
                  return "CDef";
               case globals.StatusEnum.dnsCalculated:
                  return "Calc";
               case globals.StatusEnum.dnsFixInput:
                  return "FInp";
               default:
                  return "Calc";
            }
         }
         set 
         {
            // Matching is case- and whitespace-insensitive, so " FDef " sets dnsFixDefault.
            switch (value.Trim().ToLower())
            {
               case "spec":
                  _status = globals.StatusEnum.dnsSpecified;
                  break;
               case "fdef":
                  _status = globals.StatusEnum.dnsFixDefault;
                  break;
               case "cdef":
                  _status = globals.StatusEnum.dnsCalcDefault;
                  break;
               case "calc":
                  _status = globals.StatusEnum.dnsCalculated;
                  break;
               case "finp":
                  _status = globals.StatusEnum.dnsFixInput;
                  break;
               // Any unrecognised code, including an empty one, falls back to calculated, so
               // reading a file never fails on a bad status code.
               default:
                  _status = globals.StatusEnum.dnsCalculated;
                  break;
            }
         }
      } 


      /// <summary>
      /// The base copy keeps only the owner; subclasses override this to carry their value.
      /// </summary>
      public virtual fswVar DuplicateForCaseStudy() 
      { 
         return new fswVar(this);
      }

      public virtual bool CheckForCaseStudy(string NewValue) 
      { 
         return false;
      }

      public virtual void SetCaseStudyValue(fswVar NewValue) 
      { 
      }

      public virtual void SetModelValue(fswVar NewValue) 
      { 
      }

      public virtual void SpecifyCaseStudyValue(string NewValue) 
      { 
      }

      public virtual string GetCaseStudyValue
      { 
         get { return ""; }
      }

      public virtual void CopyValueAndStatus(fswVar Source) 
      { 
         _status = Source.Status; 
      }

      public virtual void XmlRead(System.Xml.Linq.XElement El, string Tag, bool UserSpec)
      {
      }

      public virtual void XmlRead(System.Xml.Linq.XElement El, bool UserSpec)
      {
      }

      public virtual void XmlSave(System.Xml.Linq.XElement El, string Tag)
      {
      }
   } 

   public class intnumber : fswVar 
   { 
      #region Variables and Types
      /// <summary>
      /// Callback raised after the value changes through validation or a case-study or model
      /// update.
      /// </summary>
      public delegate void notifyUpdate(intnumber Sender);

      // int number - supports validation 

      private int _value;    
      /// <summary>
      /// Inclusive limits checked by ValidateInt and CheckForCaseStudy, e.g. with 1..10 both 1 and
      /// 10 pass and 11 fails.
      /// </summary>
      private int _lower;
      private int _upper;
      private notifyUpdate _onUpdate;
      /// <summary>
      /// When true, user edits and model updates also call the owner's ClearResults(true).
      /// </summary>
      private bool _clearResults = true;
      #endregion

      #region Construction
      public intnumber(fswObj Obj, int Value, int Lower, int Upper) : base(Obj) 
      {
         _value = Value;
         _lower = Lower;
         _upper = Upper;
      }

      public intnumber(fswObj Obj, int Value, int Lower, int Upper, notifyUpdate Proc) : base(Obj)
      {
         _value = Value;
         _lower = Lower;
         _upper = Upper;
         _onUpdate = Proc;
      }

      public intnumber(fswObj Obj, int Value, int Lower, int Upper, notifyUpdate Proc, bool ClearResults) : base(Obj)
      {
         _value = Value;
         _lower = Lower;
         _upper = Upper;
         _onUpdate = Proc;
         _clearResults = ClearResults;
      }

      /// <summary>
      /// Unlike the base copy constructor, this keeps the status as well as the value, limits,
      /// callback and flag.
      /// </summary>
      public intnumber(intnumber Source) : base(Source._owner)
      {
         _value = Source.Value;
         _lower = Source._lower;
         _upper = Source._upper;
         _status = Source.Status;
         _onUpdate = Source._onUpdate;
         _clearResults = Source._clearResults;
      }
      #endregion

      #region Methods
      public override fswVar DuplicateForCaseStudy()
      {
         // The copy drops the callback, so case-study values set on it do not notify anyone.
         return new intnumber(this) { _onUpdate = null };
      }

      /// <summary>
      /// Returns false instead of throwing for empty or blank text, text that ExtendedExtractInt
      /// rejects, or a value outside the limits; null text also ends up false because Trim throws
      /// inside the try.
      /// </summary>
      public override bool CheckForCaseStudy(string NewValue)
      {
         try
         {
            int newval = Constants.Defines.IUNKNOWN;
            if (NewValue == string.Empty || NewValue.Trim() == "")
            {
               throw new fsexUserInputException(this,
                     "Empty values are not allowed for case study");
            }
            else
            {
               newval = generics.ExtendedExtractInt(NewValue.Trim());
               if (newval < _lower || newval > _upper)
                  throw new fsexIntRangeException(this, newval, _lower, _upper);
            }
            return true;
         }
         catch (Exception)
         {
            return false;
         }
      }


      /// <summary>
      /// Case-study runs change only the value and raise the callback; status and owner results
      /// stay as they are. The argument must be an intnumber or the cast throws.
      /// </summary>
      public override void SetCaseStudyValue(fswVar NewValue)
      {
         _value = ((intnumber)NewValue).Value;
         if (_onUpdate != null)
            _onUpdate(this);
      }

      /// <summary>
      /// A model update counts as a user entry: status becomes specified, the callback fires, and
      /// results are cleared when the flag is set.
      /// </summary>
      public override void SetModelValue(fswVar NewValue)
      {
         _value = ((intnumber)NewValue).Value;
         _status = globals.StatusEnum.dnsSpecified;
         if (_onUpdate != null)
            _onUpdate(this);
         if (_clearResults)
            _owner.ClearResults(true);
      }

      /// <summary>
      /// Stores the parsed value with no range check, no status change and no callback.
      /// </summary>
      public override void SpecifyCaseStudyValue(string NewValue)
      {
         int newval = generics.ExtendedExtractInt(NewValue);
         _value = newval;
      }

      public override string GetCaseStudyValue 
      { 
         get {  return _value.ToString(); }
      }

      /// <summary>
      /// Goes through Value, so copying fires no callback and clears no results.
      /// </summary>
      public override void CopyValueAndStatus(fswVar Source)
      {
         Value = ((intnumber)Source).Value;
         Status = Source.Status;
      }
      
      
      // gives calcresult a specific notion and sets status accordingly.

      public int CalculationValue
      {
         get { return _value; }
         set 
         {
            _value = value;
            _status = globals.StatusEnum.dnsCalculated;
         }
      }

      public int DefaultedValue
      {
         get { return _value; }
         set
         {
            _value = value;
            _status = globals.StatusEnum.dnsCalcDefault;
         }
      }

      public int FixedValue
      {
         get { return _value; }
         set
         {
            _value = value;
            _status = globals.StatusEnum.dnsFixInput;
         }
      }

      public int FixedDefault
      {
         get { return _value; }
         set
         {
            _value = value;
            _status = globals.StatusEnum.dnsFixDefault;
         }
      }

      public int SpecifiedValue
      {
         get { return _value; }
         set
         {
            _value = value;
            _status = globals.StatusEnum.dnsSpecified;
         }
      }

      public int Value
      { 
         get { return _value; }
         set { _value = value; }
      }

      /// <summary>
      /// True only when the value equals the IUNKNOWN sentinel, which empty input and missing XML
      /// tags store.
      /// </summary>
      public bool IsUnknown
      {
         get
         {
            if (_value == Constants.Defines.IUNKNOWN)
               return true;
            return false;
         }
      }

      /// <summary>
      /// Parses user text and stores it as a specified value; a rejected entry leaves the value and
      /// status untouched because input and range exceptions are caught below.
      /// </summary>
      public void ValidateInt(string NewValue, bool AllowEmpty = false)
      {
         try
         {
            int newval = Constants.Defines.IUNKNOWN;
            // With AllowEmpty a blank entry stores the IUNKNOWN sentinel instead of failing.
            if (NewValue == string.Empty || NewValue.Trim() == "")
            {
                if (AllowEmpty) 
                    newval = Constants.Defines.IUNKNOWN;
                else 
                     throw new fsexUserInputException(this,
                                 "Empty value not allowed for this variable");
            }
            else
            {
                newval = generics.ExtendedExtractInt(NewValue.Trim());
                if (newval < _lower || newval > _upper)
                   throw new fsexIntRangeException(this, newval, _lower, _upper);
            }

            // Only a changed value, or re-entering the same value over a calculated one, counts as
            // an edit; e.g. typing 5 over a calculated 5 still promotes it to specified and clears
            // results.
            if (System.Math.Abs(newval - _value) > 0 || _status == globals.StatusEnum.dnsCalculated)
            {
               _value = newval;
               _status = globals.StatusEnum.dnsSpecified;
               if (_onUpdate != null)
                  _onUpdate(this);
               if (_clearResults)
                  _owner.ClearResults(true);
            }
         }
         catch (fsexFlaresimException) { }
         catch (Exception e)
         {
            new fsexFlaresimException("ValidateInt:", e);
         }
      }
      #endregion

      #region File Subroutines
      public override void XmlRead(System.Xml.Linq.XElement El, string Tag, bool UserSpec)
      {
         try
         {
            System.Xml.Linq.XElement subel = El.Element(Tag);
            // A missing tag stores IUNKNOWN; the status then follows UserSpec: specified for user
            // input, calculated otherwise.
            if (subel == null)
            {
               Value = Constants.Defines.IUNKNOWN;
               if (UserSpec) Status = globals.StatusEnum.dnsSpecified;
               else Status = globals.StatusEnum.dnsCalculated;
            }
            else
            {
               Value = generics.ReadFileInt(subel.Value);
               // When the SC attribute is present it overrides UserSpec through the
               // StatusCodeString setter.
               System.Xml.Linq.XAttribute scval = subel.Attribute("SC");
               if (scval == null)
               {
                  if (UserSpec)
                     Status = globals.StatusEnum.dnsSpecified;
                  else
                     Status = globals.StatusEnum.dnsCalculated;
               }
               else
               {
                  StatusCodeString = scval.Value;
               }
            }
         }
         catch (fsexFileException fe)
         {
            throw fe;
         }
         catch (Exception e)
         {
            // Other failures are wrapped in a file exception naming the tag.
            throw new fsexFileException(string.Format("Unknown error reading {0}", Tag), e);
         }
      }

      /// <summary>
      /// Same as the tag-based read except that a missing tag stores the supplied Default instead
      /// of IUNKNOWN.
      /// </summary>
      public void XmlRead(System.Xml.Linq.XElement El, string Tag, bool UserSpec, int Default)
      {
         try
         {
            System.Xml.Linq.XElement subel = El.Element(Tag);
            if (subel == null)
            {
               Value = Default;
               if (UserSpec) Status = globals.StatusEnum.dnsSpecified;
               else Status = globals.StatusEnum.dnsCalculated;
            }
            else
            {
               Value = generics.ReadFileInt(subel.Value);
               System.Xml.Linq.XAttribute scval = subel.Attribute("SC");
               if (scval == null)
               {
                  if (UserSpec)
                     Status = globals.StatusEnum.dnsSpecified;
                  else
                     Status = globals.StatusEnum.dnsCalculated;
               }
               else
               {
                  StatusCodeString = scval.Value;
               }
            }
         }
         catch (fsexFileException fe)
         {
            throw fe;
         }
         catch (Exception e)
         {
            throw new fsexFileException(string.Format("Unknown error reading {0}", Tag), e);
         }
      }

      /// <summary>
      /// Reads the given element itself; a null element is treated like a missing tag.
      /// </summary>
      public override void XmlRead(System.Xml.Linq.XElement El, bool UserSpec)
      {
         try
         {
            if (El == null)
            {
               Value = Constants.Defines.IUNKNOWN;
               if (UserSpec) Status = globals.StatusEnum.dnsSpecified;
               else Status = globals.StatusEnum.dnsCalculated;
            }
            else
            {
               Value = generics.ReadFileInt(El.Value);
               System.Xml.Linq.XAttribute scval = El.Attribute("SC");
               if (scval == null)
               {
                  if (UserSpec)
                     Status = globals.StatusEnum.dnsSpecified;
                  else
                     Status = globals.StatusEnum.dnsCalculated;
               }
               else
               {
                  StatusCodeString = scval.Value;
               }
            }
         }
         catch (fsexFileException fe)
         {
            throw fe;
         }
         catch (Exception e)
         {
            throw new fsexFileException("Unknown error reading Intnumber", e);
         }
      }

      public override void XmlSave(System.Xml.Linq.XElement El, string Tag)
      {
         try
         {
            // Writes <Tag SC="code">value</Tag>, the layout the XmlRead overloads parse back.
            System.Xml.Linq.XElement subel = new System.Xml.Linq.XElement(Tag, generics.SaveFileValue(Value),
                                      new System.Xml.Linq.XAttribute("SC", this.StatusCodeString));
            El.Add(subel);
         }
         catch (Exception e)
         {
            throw new fsexFileException(string.Format("Unknown error writing {0}", Tag), e);
         }
      }
      #endregion
   } 

}
