/*
 * Holds one boolean model variable and its status code, attached to the owning object passed to
 * the base class. Values arrive from user input, calculations and defaults, case studies (as
 * "yes"/"no" text) and XML, where the value is stored as True/False with its status in an SC
 * attribute. User-level changes mark the case dirty, run the optional update callback and, unless
 * that is switched off, clear the owner's results. The plain Value setter only marks the case
 * dirty, and only when the value actually changes.
 */
using System;
using System.Xml.Linq;

namespace Flaresim
{
    public class boolvalue : fswVar
    {
        private bool _value;
        /// <summary>
        /// Optional callback run after user, model or case-study changes; when it is null, no
        /// notification happens.
        /// </summary>
        private boolvalue.notifyUpdate _onUpdate;
        /// <summary>
        /// When true, which is the default, user-level changes also make the owner clear its
        /// results; only the four-argument constructor can turn this off.
        /// </summary>
        private bool _clearResults = true;

        #region Delegate

        public delegate void notifyUpdate(boolvalue Sender);

        #endregion

        #region Constructors

        public boolvalue(fswObj Obj, bool Value)
            : base(Obj)
        {
            _value = Value;
        }

        public boolvalue(fswObj Obj, bool Value, notifyUpdate Proc)
            : base(Obj)
        {
            _value = Value;
            _onUpdate = Proc;
        }

        public boolvalue(fswObj Obj, bool Value, notifyUpdate Proc, bool ClearResults)
            : base(Obj)
        {
            _value = Value;
            _onUpdate = Proc;
            _clearResults = ClearResults;
        }

        /// <summary>
        /// Copies the value, status, callback and clearing flag, and the copy is attached to the
        /// same owner as the source.
        /// </summary>
        public boolvalue(boolvalue Source)
            : base(Source._owner)
        {
            this._value = Source.Value;
            this._status = Source._status;
            this._onUpdate = Source._onUpdate;
            this._clearResults = Source._clearResults;
        }

        #endregion

        /// <summary>
        /// The copy's callback is removed, so case-study values set on the copy do not run the
        /// source's callback.
        /// </summary>
        public override fswVar DuplicateForCaseStudy()
        {
            boolvalue _new = new boolvalue(this);
            _new._onUpdate = null;
            return _new;
        }

        /// <summary>
        /// Accepts only "yes" or "no" in any letter case. Whitespace is not trimmed here, unlike in
        /// SpecifyCaseStudyValue, so " yes" fails this check.
        /// </summary>
        public override bool CheckForCaseStudy(string NewValue)
        {
            string _value = NewValue.ToLower();
            if (_value == "yes" || _value == "no")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Copies the value directly, so status, the case dirty flag and the owner's results are
        /// left alone; only the callback runs. The cast throws if NewValue is not a boolvalue.
        /// </summary>
        public override void SetCaseStudyValue(fswVar NewValue)
        {
            this._value = ((boolvalue)NewValue).Value;
            if (_onUpdate != null)
                _onUpdate(this);
        }

        /// <summary>
        /// Unlike SetCaseStudyValue, this also records the value as specified and, when clearing is
        /// enabled, clears the owner's results after the callback. The case dirty flag is not set,
        /// because the field is assigned directly.
        /// </summary>
        public override void SetModelValue(fswVar NewValue)
        {
            this._value = ((boolvalue)NewValue).Value;
            _status = globals.StatusEnum.dnsSpecified;
            if (_onUpdate != null)
                _onUpdate(this);

            if (_clearResults)
                _owner.ClearResults(true);
        }

        /// <summary>
        /// Trims and lowercases the text; anything other than yes or no leaves the value unchanged.
        /// Status, callback and dirty flag are untouched.
        /// </summary>
        public override void SpecifyCaseStudyValue(string NewValue)
        {
            string value = NewValue.Trim().ToLower();
            if (value == "yes")
                _value = true;
            else if (value == "no")
                _value = false;
        }

        public override string GetCaseStudyValue
        {
            get { return this.YesNo; }
        }

        #region Methods

        /// <summary>
        /// Goes through the Value setter, so the case is marked dirty only if the value differs,
        /// and then takes the source's status as given.
        /// </summary>
        public override void CopyValueAndStatus(fswVar Source)
        {
            this.Value = ((boolvalue)Source).Value;
            this.Status = Source.Status;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each of these four status setters writes the value and one fixed status code directly,
        /// with no dirty flag, callback or result clearing. They differ only in the status they
        /// record.
        /// </summary>
        public bool CalculationValue
        {
            set
            {
                this._value = value;
                _status = globals.StatusEnum.dnsCalculated; 
            }
            get { return _value; }
        }

        public bool DefaultedValue
        {
            set 
            {
                _value = value;
                _status = globals.StatusEnum.dnsCalcDefault; 
            }
            get { return _value; }
        }

        public bool FixedDefaultValue
        {
            set
            {
                _value = value;
                _status = globals.StatusEnum.dnsFixDefault; 
            }
            get { return _value; }
        }

        public bool FixedValue
        {
            set
            {
                this._value = value;
                _status = globals.StatusEnum.dnsFixInput; 
            }
            get { return _value; }
        }

        public bool SpecifiedValue
        {
            set
            {
                // XOR is true only when the new value differs, so assigning the current value
                // skips everything: status, dirty flag, callback and clearing. For example,
                // setting true over false runs the whole sequence.
                if (value ^ _value)
                {
                    this._value = value;
                    GetCase().IsDirty = true;
                    _status = globals.StatusEnum.dnsSpecified;
                    if (_onUpdate != null)
                        _onUpdate(this);

                    if (_clearResults)
                        _owner.ClearResults(true);
                }
            }
            get { return _value; }
        }

        public bool Value
        {
            set
            {
                // Changes the value and marks the case dirty only on a real change; the status
                // keeps whatever it held before.
                if (value ^ _value)
                {
                    this._value = value;
                    GetCase().IsDirty = true;
                }
            }
            get { return _value; }
        }

        /// <summary>
        /// Capitalised text form returned for case studies.
        /// </summary>
        public string YesNo
        {
            get 
            {
                if (Value)
                    return "Yes";
                else
                    return "No";
            }
        }
        /// <summary>
        /// Trims and lowercases the text, and accepts yes/no or true/false. It routes through
        /// SpecifiedValue, so an unchanged value triggers nothing, and any other text is silently
        /// ignored.
        /// </summary>
        public void ValidateBoolValue(String Value)
        {
            string _value = Value.Trim().ToLower();
            if (_value == "yes")
                SpecifiedValue = true;

            else if (_value == "no")
                SpecifiedValue = false;

            else if (_value == "true")
                SpecifiedValue = true;

            else if (_value == "false")
                SpecifiedValue = false;
        } 
        #endregion

        #region Xml

        /// <summary>
        /// Method to handle reading of a bool from an Xml file.
        /// </summary>
        /// <param name="El">The element containing the number</param>
        /// <param name="UserSpec">indicates user or program option</param>
        public override void XmlRead(XElement El, bool UserSpec)
        {
            try
            {
                // Accepts true/false or 1/0; any other text keeps the current value. Because Value
                // is used, a change marks the case dirty.
                string value = El.Value.Trim().ToLower();
                if (value == "true")
                    Value = true;
                else if (value == "false")
                    Value = false;
                else if (value == "1")      // for linux models
                    Value = true;
                else if (value == "0")      // for linux models
                    Value = false;

                // Without an SC attribute the status comes from UserSpec, dnsSpecified for user
                // data and dnsCalculated otherwise. With one, the stored status code string is
                // applied instead.
                XAttribute att = El.Attribute("SC");
                if (att == null)
                {
                    if (UserSpec)
                        Status = globals.StatusEnum.dnsSpecified;
                    else
                        Status = globals.StatusEnum.dnsCalculated;
                }
                else
                {
                    StatusCodeString = att.Value;
                }
            }
            catch (Flaresim.ErrorHandling.fsexFileException FFee)
            {
                // File exceptions pass through as they are, and every other exception is wrapped
                // with the element name, so callers only see fsexFileException.
                throw FFee;
            }
            catch (System.Exception e)
            {
                throw new Flaresim.ErrorHandling.fsexFileException(String.Format("Unknown error reading {0}", El.Name), e);
            }
        }

        /// <summary>
        /// Method to handle reading of a bool from an Xml file.
        /// </summary>
        /// <param name="El">The element containing the number</param>
        /// <param name="Tag">Containing element name</param>
        /// <param name="UserSpec">indicates user or program option</param>
        public override void XmlRead(XElement El, string Tag, bool UserSpec)
        {
            try
            {
                // If the child element is missing, the current value is kept and only the status
                // is set from UserSpec.
                XElement xEl = El.Element(Tag);
                if (xEl == null)
                {
                    if (UserSpec)
                        Status = globals.StatusEnum.dnsSpecified;
                    else
                        Status = globals.StatusEnum.dnsCalculated;
                }
                else
                {
                    string value = xEl.Value.Trim().ToLower();
                    if (value == "true")
                        Value = true;
                    else if (value == "false")
                        Value = false;
                    else if (value == "1")      // for linux models
                        Value = true;
                    else if (value == "0")      // for linux models
                        Value = false;

                    XAttribute att = xEl.Attribute("SC");
                    if (att == null)
                    {
                        if (UserSpec)
                            Status = globals.StatusEnum.dnsSpecified;
                        else
                            Status = globals.StatusEnum.dnsCalculated;
                    }
                    else
                    {
                        StatusCodeString = att.Value;
                    }
                }
            }
            catch (Flaresim.ErrorHandling.fsexFileException FFee)
            {
                throw FFee;
            }
            catch (System.Exception e)
            {
                // Non-file exceptions are wrapped with the tag name rather than the parent
                // element's name.
                throw new Flaresim.ErrorHandling.fsexFileException(String.Format("Unknown error reading {0}", Tag), e);
            }
        }

        /// <summary>
        /// Method to handle reading of a bool from an Xml file.
        /// </summary>
        /// <param name="El">The element containing the number</param>
        /// <param name="Tag">Containing element name</param>
        /// <param name="UserSpec">indicates user or program option</param>
        public void XmlRead(XElement El, string Tag, bool UserSpec, bool DefValue)
        {
            try
            {
                XElement xEl = El.Element(Tag);
                if (xEl == null)
                {
                    // A missing child element falls back to DefValue before the status is set from
                    // UserSpec.
                    Value = DefValue;
                    if (UserSpec)
                        Status = globals.StatusEnum.dnsSpecified;
                    else
                        Status = globals.StatusEnum.dnsCalculated;
                }
                else
                {

                    // Unlike the other overloads, unrecognised text also falls back to DefValue.
                    // For example, "maybe" with DefValue false stores false.
                    string value = xEl.Value.Trim().ToLower();
                    if (value == "true")
                        Value = true;
                    else if (value == "false")
                        Value = false;
                    else if (value == "1")      // for linux models
                        Value = true;
                    else if (value == "0")      // for linux models
                        Value = false;
                    else
                        Value = DefValue;

                    XAttribute att = xEl.Attribute("SC");
                    if (att == null)
                    {
                        if (UserSpec)
                            Status = globals.StatusEnum.dnsSpecified;
                        else
                            Status = globals.StatusEnum.dnsCalculated;
                    }
                    else
                    {
                        StatusCodeString = att.Value;
                    }
                }
            }
            catch (Flaresim.ErrorHandling.fsexFileException FFee)
            {
                throw FFee;
            }
            catch (System.Exception e)
            {
                throw new Flaresim.ErrorHandling.fsexFileException(String.Format("Unknown error reading {0}", Tag), e);
            }
        }

        /// <summary>
        /// Method to handle writing of a bool to an Xml file.
        /// </summary>
        /// <param name="El">The element to which the number should be added</param>
        /// <param name="Tag">Containing element name</param>
        public override void XmlSave(XElement El, string Tag)
        {
            try
            {
                string str;

                // Written capitalised as "True"/"False"; the readers lowercase before comparing,
                // so these values read back correctly.
                if (_value)
                    str = "True";
                else
                    str = "False";

                // The status code goes into the SC attribute, which the readers use to restore the
                // status in place of UserSpec.
                XElement New = new XElement(Tag,
                                            str,
                                            new XAttribute("SC", StatusCodeString));

                El.Add(New);
            }
            catch (System.Exception e)
            {
                // Any failure while building or adding the element is wrapped as a file exception
                // naming the tag.
                throw new Flaresim.ErrorHandling.fsexFileException(String.Format("Unknown error writing {0}", Tag), e);
            }
        }
        #endregion
    } //Class: boolvalue
}
