/*
 * Holds the text of a model variable, optionally restricted to a list of choices, and records how
 * it was set through the status inherited from fswVar. Choices come either from a '|'-separated
 * allowed string, where ';' adds aliases, or from the names of objects in an fswObjColln.
 * GetChoice maps input onto a choice's display value and is used by Value, the Validate methods,
 * the case-study methods and XmlRead. Changes made through ValidateString, ValidateFile and
 * SetModelValue call the optional notifyUpdate callback and, unless disabled, clear the owner's
 * results. XmlSave and XmlRead store the value with its status code in an SC attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Flaresim.ErrorHandling;
using System.Xml.Linq;
using System.IO;
using System.Windows.Forms;

namespace Flaresim
{
   using notifyUpdate = Flaresim.stringvalue.notifyUpdate;

   public class stringvalue : fswVar
   {
      private string _value;
      /// <summary>
      /// Null means no restriction, and GetChoice then returns input unchanged. An empty list
      /// instead rejects every input. Several entries may share one Value when aliases are given.
      /// </summary>
      private List<choice> _choices;
      private string _choiceText;
      private fswObjColln _objColln;
      private notifyUpdate _onUpdate;
      /// <summary>
      /// Number of leading choices, set by SetObjectChoices(string), that survive when
      /// SetObjectChoices() refreshes the object names.
      /// </summary>
      private int _fixedChoiceCount;
      /// <summary>
      /// When true, a user change through SetModelValue or the Validate methods calls the owner's
      /// ClearResults.
      /// </summary>
      private bool _clearResults = true;

      // Constructors
      public stringvalue(fswObj Obj, string Value)
         : base(Obj)
      {
         _value = Value;
      }

      public stringvalue(fswObj Obj, string Value, notifyUpdate Proc)
         : base(Obj)
      {
         _value = Value;
         _onUpdate = Proc;
      }

      /// <summary>
      /// A null Allowed leaves _choices null, so any text is accepted. An Allowed of "" gives an
      /// empty list that accepts nothing.
      /// </summary>
      public stringvalue(fswObj Obj, string Value, string Allowed)
         : base(Obj)
      {
         _value = Value;
         if (Allowed != null)
         {
            _choices = new List<choice>();
            this.InitChoices(Allowed);
         }
         _objColln = null;
      }

      public stringvalue(fswObj Obj, string Value, string Allowed, notifyUpdate Proc)
         : base(Obj)
      {
         _value = Value;
         _onUpdate = Proc;
         if (Allowed != null)
         {
            _choices = new List<choice>();
            this.InitChoices(Allowed);
         }
         _objColln = null;
      }

      public stringvalue(fswObj Obj, string Value, string Allowed, notifyUpdate Proc, bool ClearResults)
         : base(Obj)
      {
         _value = Value;
         _onUpdate = Proc;
         _clearResults = ClearResults;
         if (Allowed != null)
         {
            _choices = new List<choice>();
            this.InitChoices(Allowed);
         }
         _objColln = null;
      }

      /// <summary>
      /// Starts with an empty choice list, which SetObjectChoices fills from Colln.
      /// </summary>
      public stringvalue(fswObj Obj, string Value, fswObjColln Colln, notifyUpdate Proc)
         : base(Obj)
      {
         _value = Value;
         _onUpdate = Proc;
         _choices = new List<choice>();
         _objColln = Colln;
      }

      // Copy constructor
      public stringvalue(stringvalue Source)
         : base(Source._owner)
      {
         _value = Source.Value;
         _status = Source.Status;
         _onUpdate = Source._onUpdate;
         // Builds a new list, but the choice entries themselves are shared with Source, as is the
         // object collection.
         _choices = (Source._choices == null) ? null : new List<choice>(Source._choices);
         _clearResults = Source._clearResults;
         _objColln = Source._objColln;
         _fixedChoiceCount = Source._fixedChoiceCount;
      }

      // Make a copy for a case study
      public override fswVar DuplicateForCaseStudy()
      {
         // Dropping the callback keeps SetCaseStudyValue on the copy from running the update
         // callback.
         return new stringvalue(this) { _onUpdate = null }; // Need new object as opposed to copy by reference here
      }

      /// <summary>
      /// Returns false rather than throwing: empty or null input, or text matching no choice, ends
      /// in the catch. With no choice list, any non-empty text passes.
      /// </summary>
      public override bool CheckForCaseStudy(string NewValue)
      {
         try
         {
            if (NewValue == string.Empty || NewValue.Trim() == "")
               throw new fsexUserInputException(this,
                  string.Format("Empty values are not allowed for case study"));

            if (GetChoice(NewValue) == string.Empty)
               throw new fsexUserInputException(this,
                  string.Format("Error: {0} is not an allowed setting", NewValue));
            return true;
         }
         catch (System.Exception)
         {
            return false;
         }
      }

      /// <summary>
      /// Unlike SetModelValue, this leaves status alone and does not clear results. A value
      /// matching no choice becomes "".
      /// </summary>
      public override void SetCaseStudyValue(fswVar NewValue)
      {
         this._value = GetChoice(((stringvalue)NewValue).Value);
         if (_onUpdate != null)
            _onUpdate(this);
      }

      /// <summary>
      /// Sets status to specified, runs the callback, then clears the owner's results unless
      /// ClearResults was false at construction.
      /// </summary>
      public override void SetModelValue(fswVar NewValue)
      {
         this._value = GetChoice(((stringvalue)NewValue).Value);
         this._status = globals.StatusEnum.dnsSpecified;
         if (_onUpdate != null)
            _onUpdate(this);
         if (_clearResults == true)
         {
            _owner.ClearResults(true);
         }
      }

      /// <summary>
      /// Maps through GetChoice without running the callback or changing status.
      /// </summary>
      public override void SpecifyCaseStudyValue(string NewValue)
      {
         this._value = GetChoice(NewValue);
      }

      public override string GetCaseStudyValue
      {
         get { return this.Value; }
      }

      // Copy only value and status, not update proc or anything else
      public override void CopyValueAndStatus(fswVar Source)
      {
         // Goes through the Value setter, so the source text is remapped onto this variable's own
         // choices and becomes "" if none match.
         this.Value = ((stringvalue)Source).Value;
         this.Status = Source.Status;
      }


      // Properties
      public string CalculationValue
      {
         get { return this._value; }
         // These five setters store the text as given, without choice mapping or callback, and
         // differ only in the status they record.
         set
         {
            this._value = value;
            this._status = globals.StatusEnum.dnsCalculated;
         }
      }
      public string DefaultedValue
      {
         get { return this._value; }
         set
         {
            this._value = value;
            this._status = globals.StatusEnum.dnsCalcDefault;
         }
      }
      public string FixedDefaultedValue
      {
         get { return this._value; }
         set
         {
            this._value = value;
            this._status = globals.StatusEnum.dnsFixDefault;
         }
      }
      public string FixedValue
      {
         get { return this._value; }
         set
         {
            this._value = value;
            this._status = globals.StatusEnum.dnsFixInput;
         }
      }
      public string SpecifiedValue
      {
         get { return this._value; }
         set
         {
            this._value = value;
            this._status = globals.StatusEnum.dnsSpecified;
         }
      }
      public string Value
      {
         get { return this._value; }
         set
         {
            // Unlike the Validate methods, an unmatched value is stored as "" instead of being
            // rejected, and status and callbacks are untouched.
            string ch = this.GetChoice(value);
            if (ch == string.Empty)
               this._value = "";
            else
               this._value = ch;
         }
      }

      /// <summary>
      /// Gives the index among distinct display values, counting a run of aliases as one. For
      /// example, choices from "Yes;Y|No" give Yes 0 and No 1. Returns -1 with no list or no match.
      /// </summary>
      public int ChoiceAsInt
      {
         get
         {
            if (_choices != null)
            {
               int i = 0;
               string currentmatch = "";
               foreach (choice s in _choices)
               {
                  if (this._value == s.Value)
                     return i;
                  else
                  {
                     if (s.Value != currentmatch)
                     {
                        currentmatch = s.Value;
                        i++;
                     }
                  }
               }
            }
            return -1;
         }
         set
         {
            // The setter counts distinct values in the same way as the getter, so it is the
            // inverse of the getter. It throws when there is no choice list; an index out of
            // range stores "".
            int i = -1;
            string currentmatch = null;
            foreach (choice s in _choices)
            {
               if (s.Value != currentmatch)
               {
                  currentmatch = s.Value;
                  i++;
                  if (i == value)
                  {
                     this._value = s.Value;
                     return;
                  }
               }
            }
            this._value = "";
         }
      }

      /// <summary>
      /// True for an empty value, which Value, SetCaseStudyValue and XmlRead leave when text
      /// matches no choice.
      /// </summary>
      public bool IsUnknown
      {
         get
         {
            if (this._value == string.Empty || this._value == "")
               return true;
            else
               return false;
         }
      }
      public string ChoiceText
      {
         get { return _choiceText; }
      }

      public bool IsCollection
      {
         get { return _objColln != null; }
      }

      //-----------------------------------------
      // Local functions
      //-----------------------------------------

      private void InitChoices(string Allowed)
      {
         string[] ch;
         // An empty Allowed adds nothing and leaves the list as it was.
         if (Allowed.Length > 0)
         {
            ch = Allowed.Split(new char[] { '|' });
            foreach (string s in ch)
               AddChoice(s);
            UpdateChoiceText();
         }
      }

      public void ReplaceChoices(string Allowed)
      {
         string[] ch;
         // An empty Allowed keeps the current choices instead of clearing them.
         if (Allowed.Length > 0)
         {
            _choices.Clear();
            ch = Allowed.Split(new char[] { '|' });
            foreach (string s in ch)
               AddChoice(s);
            UpdateChoiceText();
         }
      }

      // Fill _choices with names of all fswObj objects
      public void SetObjectChoices()
      {
         // Keeps the first _fixedChoiceCount entries and replaces the rest with the current object
         // names, each matched by its lowercased name.
         if (_choices == null)
            _choices = new List<choice>();
         else if (_fixedChoiceCount > 0)
            _choices.RemoveRange(_fixedChoiceCount, _choices.Count - _fixedChoiceCount);
         else
            _choices.Clear();

         foreach (fswObj O in _objColln.ObjIterator())
         {
            choice ch = new choice(O.Name.ToLower(), O.Name);
            _choices.Add(ch);
         }
         UpdateChoiceText();
      }

      /// <summary>
      /// First is parsed like an allowed string, and its entries become the fixed leading choices,
      /// e.g. "none" followed by every object name.
      /// </summary>
      public void SetObjectChoices(string First)
      {
         if (_choices == null)
            _choices = new List<choice>();
         _choices.Clear();

         InitChoices(First);
         // Counting after InitChoices makes every alias given in First fixed as well.
         _fixedChoiceCount = _choices.Count;

         foreach (fswObj O in _objColln.ObjIterator())
            _choices.Add(new choice(O.Name.ToLower(), O.Name));

         UpdateChoiceText();
      }

      private void AddChoice(string S)
      {
         choice ch;
         // Without ';', the entry is matched by its trimmed lowercase form and shown as written.
         // With ';', every part is a match key for the first part, so "Yes;Y" adds the matches
         // "yes" and "y", both showing "Yes".
         if (S.IndexOf(';') < 0)
         {
            ch = new choice(S.Trim().ToLower(), S);
            _choices.Add(ch);
         }
         else
         {
            string[] vs = S.Split(new char[] { ';' });
            foreach (string v in vs)
            {
               ch = new choice(v.Trim().ToLower(), vs[0]);
               _choices.Add(ch);
            }
         }
      }

      private void UpdateChoiceText()
      {
         // Collapses only adjacent entries with equal Value, which is how alias groups sit in the
         // list. For "Yes;Y|No" the text is "Yes|No".
         _choiceText = "";
         bool first = true;
         choice lastch = null;
         foreach (choice ch in _choices)
         {
            if (first)
            {
               first = false;
               _choiceText = ch.Value; lastch = ch;
            }
            else
            {
               if (lastch.Value != ch.Value)
                  _choiceText = _choiceText + "|" + ch.Value;
               lastch = ch;
            }
         }
      }

      /// <summary>
      /// Input is trimmed and lowercased, and the loop does not stop at the first hit, so the last
      /// matching entry decides. No match returns string.Empty, which callers read as rejection.
      /// </summary>
      public string GetChoice(string S)
      {
         string v = string.Empty;
         if (_choices == null)
            v = S;
         else
         {
            string S1 = S.Trim().ToLower();
            foreach (choice ch in _choices)
            {
               if (S1 == ch.Match)
                  v = ch.Value;
            }
         }
         return v;
      }

      // Fill a combo box with the distinct choice values
      public void SetChoicesForComboBox(ComboBox CB)
      {
         if (_choices != null && CB != null)
         {
            // The IndexOf check skips every repeated display value, not only adjacent ones.
            CB.Items.Clear();
            bool first = true;
            foreach (choice ch in _choices)
            {
               if (first)
               {
                  first = false;
                  CB.Items.Add(ch.Value);
               }
               else if (CB.Items.IndexOf(ch.Value) < 0)
                  CB.Items.Add(ch.Value);
            }
         }
      }

      // If NewValue is in the list of choices, assign that value to Value
      public void ValidateString(string NewValue, bool AllowEmpty = false)
      {
         // Rejected input, whether empty when not allowed or matching no choice, leaves value and
         // status unchanged and is caught below, so the method returns normally. The callback and
         // result clearing run only when the value actually changes.
         try
         {
            string newvalue = "";

            if (NewValue == string.Empty || NewValue.Trim() == "")
            {
               if (AllowEmpty == true)
                  newvalue = "";
               else
                  throw new fsexUserInputException(this,
                     string.Format("Empty value not allowed for this variable"));
            }
            else
            {
               newvalue = GetChoice(NewValue);
               if (newvalue == string.Empty)
                  throw new fsexChoiceException(this, NewValue);
            }

            if (newvalue != this._value)
            {
               this._value = newvalue;
               this._status = globals.StatusEnum.dnsSpecified;
               if (_onUpdate != null)
                  _onUpdate(this);
               if (_clearResults == true)
                  _owner.ClearResults(true);
            }
         }
         catch (fsexFlaresimException)
         {
         }
         catch (System.Exception ex)
         {
            fsexFlaresimException fsex = new fsexFlaresimException("ValidateString:", ex);
         }
      }

      // If NewValue is in the list of choices, assign that value to Value
      public void ValidateString(string NewValue, string Allowed, bool AllowEmpty = false)
      {
         try
         {
            string newvalue = "";

            // A non-empty Allowed replaces the choice list before the input is checked against it.
            if (Allowed != "")
               this.ReplaceChoices(Allowed);

            if (NewValue == string.Empty || NewValue.Trim() == "")
            {
               if (AllowEmpty == true)
                  newvalue = "";
               else
                  throw new fsexUserInputException(this,
                     string.Format("Empty value not allowed for this variable"));
            }
            else
            {
               newvalue = GetChoice(NewValue);
               if (newvalue == string.Empty)
                  throw new fsexChoiceException(this, NewValue);
            }

            if (newvalue != this._value)
            {
               this._value = newvalue;
               this._status = globals.StatusEnum.dnsSpecified;
               if (_onUpdate != null)
                  _onUpdate(this);
               if (_clearResults == true)
                  _owner.ClearResults(true);
            }
         }
         catch (fsexFlaresimException)
         {
         }
         catch (System.Exception ex)
         {
            fsexFlaresimException fsex = new fsexFlaresimException("ValidateString:", ex);
         }
      }

      public void ValidateFile(string NewValue, bool AllowEmpty)
      {
         try
         {
            string newvalue = "";

            if (NewValue == string.Empty || NewValue.Trim() == "")
            {
               if (AllowEmpty == true)
                  newvalue = "";
               else
                  throw new fsexUserInputException(this,
                     string.Format("Empty value not allowed for this variable"));
            }
            else
            {
               // Only existence is checked, and the path is stored as typed, without choice
               // mapping.
               FileInfo FI = new FileInfo(NewValue);
               if (FI.Exists == false)
                  throw new fsexFlaresimException(string.Format("Error: File {0} does not exist", NewValue));
               newvalue = NewValue;
            }

            if (newvalue != this._value)
            {
               this._value = newvalue;
               this._status = globals.StatusEnum.dnsSpecified;
               if (_onUpdate != null)
                  _onUpdate(this);
               if (_clearResults == true)
                  _owner.ClearResults(true);
            }
         }
         catch (fsexFlaresimException)
         {
         }
         catch (System.Exception ex)
         {
            fsexFlaresimException fsex = new fsexFlaresimException("ValidateString:", ex);
         }
      }


      /// <summary>
      /// Runs the callback on demand without changing value or status.
      /// </summary>
      public void Notify()
      {
         if (_onUpdate != null)
            _onUpdate(this);
      }

      /// <summary>
      /// Match is the lowercase key compared in GetChoice, and Value is the text stored and shown.
      /// </summary>
      private class choice
      {
         public choice(string M, string V)
         {
            Match = M;
            Value = V;
         }
         public string Match { get; set; }
         public string Value { get; set; }
      }

      public override void XmlRead(XElement El, string Tag, bool UserSpec)
      {
         try
         {
            // Cleared first, so a missing tag or unmatched text leaves the value empty.
            _value = "";
            XElement vel = El.Element(Tag);
            if (vel == null)
            {
               if (UserSpec == true)
                  this.Status = globals.StatusEnum.dnsSpecified;
               else
                  this.Status = globals.StatusEnum.dnsCalculated;
            }
            else
            {
               string s;
               // Text for a collection-backed variable is kept as read without choice mapping.
               // Otherwise it must match a choice, or the value stays empty.
               if (this._objColln == null)
                  s = GetChoice(vel.Value);
               else
                  s = vel.Value;
               if (s != string.Empty)
                  this._value = s;

               // An SC attribute restores the saved status code. Without it, UserSpec chooses
               // specified or calculated.
               XAttribute sc = vel.Attribute("SC");
               if (sc == null)
               {
                  if (UserSpec == true)
                     this.Status = globals.StatusEnum.dnsSpecified;
                  else
                     this.Status = globals.StatusEnum.dnsCalculated;
               }
               else
                  this.StatusCodeString = sc.Value;
            }
         }
         catch (fsexFileException fse)
         {
            throw fse;
         }
         catch (System.Exception ex)
         {
            throw new fsexFileException(string.Format("Unknown error reading {0}", Tag), ex);
         }
      }

      /// <summary>
      /// Unlike the override, this runs GetChoice only when bound to a collection and CheckChoice
      /// is true. Every other case keeps the text as read.
      /// </summary>
      public void XmlRead(XElement El, string Tag, bool UserSpec, bool CheckChoice)
      {
         try
         {
            _value = "";
            XElement vel = El.Element(Tag);
            if (vel == null)
            {
               if (UserSpec == true)
                  this.Status = globals.StatusEnum.dnsSpecified;
               else
                  this.Status = globals.StatusEnum.dnsCalculated;
            }
            else
            {
               string s;
               if (this._objColln != null && CheckChoice != false)
                  s = GetChoice(vel.Value);
               else
                  s = vel.Value;
               if (s != string.Empty)
                  this._value = s;

               XAttribute sc = vel.Attribute("SC");
               if (sc == null)
               {
                  if (UserSpec == true)
                     this.Status = globals.StatusEnum.dnsSpecified;
                  else
                     this.Status = globals.StatusEnum.dnsCalculated;
               }
               else
                  this.StatusCodeString = sc.Value;
            }
         }
         catch (fsexFileException fse)
         {
            throw fse;
         }
         catch (System.Exception ex)
         {
            throw new fsexFileException(string.Format("Unknown error reading {0}", Tag), ex);
         }
      }

      /// <summary>
      /// Reads the element itself rather than a child tag, and does not clear _value first, so a
      /// null element or unmatched text keeps the previous value.
      /// </summary>
      public override void XmlRead(XElement El, bool UserSpec)
      {
         try
         {
            if (El == null)
            {
               if (UserSpec == true)
                  this.Status = globals.StatusEnum.dnsSpecified;
               else
                  this.Status = globals.StatusEnum.dnsCalculated;
            }
            else
            {
               string S = GetChoice(El.Value);
               if (S != string.Empty)
                  this._value = S;

               XAttribute sc = El.Attribute("SC");
               if (sc == null)
               {
                  if (UserSpec == true)
                     this.Status = globals.StatusEnum.dnsSpecified;
                  else
                     this.Status = globals.StatusEnum.dnsCalculated;
               }
               else
                  this.StatusCodeString = sc.Value;
            }
         }
         catch (fsexFileException fse)
         {
            throw fse;
         }
         catch (System.Exception ex)
         {
            throw new fsexFileException("Unknown error reading string value", ex);
         }
      }

      /// <summary>
      /// The callback runs only after both the value and the status have been read.
      /// </summary>
      public void XmlReadAndNotify(XElement El, string Tag, bool UserSpec)
      {
         try
         {
            this.XmlRead(El, Tag, UserSpec);
            if (_onUpdate != null)
               _onUpdate(this);
         }
         catch (fsexFileException fse)
         {
            throw fse;
         }
         catch (System.Exception ex)
         {
            throw new fsexFileException(string.Format("Unknown error reading {0}", Tag), ex);
         }
      }

      public override void XmlSave(XElement El, string Tag)
      {
         try
         {
            // Save the variable type and calculated/user status
            XElement newEl = new XElement(Tag, this._value, new XAttribute("SC", this.StatusCodeString));
            El.Add(newEl);
         }
         catch (System.Exception ex)
         {
            throw new fsexFileException(string.Format("Unknown error writing {0}", Tag), ex);
         }
      }
      /// <summary>
      /// Callback given the changed variable. It is set through the constructors and run by Notify,
      /// the Validate methods, SetModelValue, SetCaseStudyValue and XmlReadAndNotify.
      /// </summary>
      public delegate void notifyUpdate(stringvalue Sender);
   }
}
