/*
 * Records diagnostic messages, each with a severity level, and gathers them in a list that also
 * tracks the highest level added. Levels convert to and from text prefixes such as "Error:", and
 * an error's full text is that prefix followed by its message. The list can be read by enumeration
 * or by calling GetFirstMessage and then GetNextMessage, which share a cursor. XmlSave and XmlRead
 * store the list as an "Errors" element whose "Error" children hold the prefix in a Level
 * attribute and the message as text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Linq;

namespace Flaresim
{
    // fswError

    public class fswError
    {
        private fswErrorEnum _level;
        private string _message;

        public fswError(fswErrorEnum Level, string Message)
        {
            _level = Level;
            _message = Message;
        }
        /// <summary>
        /// The level text goes through ErrorCode, so any unrecognised prefix gives eNone instead of
        /// failing.
        /// </summary>
        public fswError(string Level, string Message)
        {
            _level = fswErrors.ErrorCode(Level);
            _message = Message;
        }

        public string FullErrorText
        {
            // Only eNone has a newline as its prefix, so such an entry's full text starts on a new
            // line.
            get { return (fswErrors.ErrorDesc(_level) + _message); }
        }

        public fswErrorEnum ErrorLevel
        {
            get { return (_level); }
        }
        public string ErrorMsg
        {
            get { return (_message); }
        }
    }

    // fswErrors

    public class fswErrors : IEnumerable
    {
        private List<fswError> _theErrors;
        private fswErrorEnum _maxLevel;
        private int _nextError;

        public fswErrors()
        {
            _theErrors = new List<fswError>();
            _maxLevel = fswErrorEnum.eNone;
            _nextError=0;
        }

        /// <summary>
        /// Each prefix here reads back to its own level through ErrorCode; any unlisted value gives
        /// ":", which reads back as eNone.
        /// </summary>
        public static string ErrorDesc(fswErrorEnum ECode)
        {
            switch (ECode)
            {
                case fswErrorEnum.eAbort:
                    return ("Abort:");
                case fswErrorEnum.eError:
                    return ("Error:");
                case fswErrorEnum.eInfo:
                    return ("Info:");
                case fswErrorEnum.eNone:
                    return ("\n");
                case fswErrorEnum.eTerminal:
                    return ("Fatal:");
                case fswErrorEnum.eWarning:
                    return ("Warning:");
                default:
                    return (":");
            }
        }

        public static fswErrorEnum ErrorCode(string EDesc)
        {
            // Surrounding spaces and case are ignored but the colon is required: " WARNING: "
            // gives eWarning, while "warning" gives eNone.
            switch (EDesc.Trim().ToLower())
            {
                case "abort:":
                    return (fswErrorEnum.eAbort);
                case "error:":
                    return (fswErrorEnum.eError);
                case "info:":
                    return (fswErrorEnum.eInfo);
                case "fatal:":
                    return (fswErrorEnum.eTerminal);
                case "warning:":
                    return (fswErrorEnum.eWarning);
                default:
                    return (fswErrorEnum.eNone);
            }
        }



        public void Add(fswError TheError)
        {
            _theErrors.Add(TheError);
            // The comparison uses the enum's underlying order, so MaxLevel keeps the greatest
            // value added, and it only falls back to eNone through Clear.
            if (TheError.ErrorLevel > _maxLevel) { _maxLevel = TheError.ErrorLevel; }
        }

        public void Clear()
        {
            _theErrors.Clear();
            _maxLevel = fswErrorEnum.eNone;
        }

        public int Count
        {
            get { return (_theErrors.Count); }
        }

        public IEnumerator GetEnumerator()
        {
            return (_theErrors.GetEnumerator());
        }

        public fswErrorEnum MaxLevel
        {
            get { return (_maxLevel); }
        }

        public string GetFirstMessage
        {
            get
            {
                if (_theErrors.Count() > 0)
                {
                    // The cursor moves to 1 so the next GetNextMessage returns the second entry;
                    // with three errors the calls return entries 0, 1, 2 and then an empty string.
                    _nextError = 1;
                    return (_theErrors[0].FullErrorText);
                }
                return ("");
            }
        }

        public string GetNextMessage
        {
            get
            {
                // Without GetFirstMessage, reading resumes at the current cursor, which starts at
                // 0.
                if (_nextError<_theErrors.Count())
                {
                    int Err = _nextError++;
                    return (_theErrors[Err].FullErrorText);
                }
                return ("");
            }

        }

        public void XmlRead(XElement El)
        {
            XElement Eqp = El.Element("Errors");
            // Existing entries are dropped even when no Errors element is present.
            Clear();
            if (Eqp != null)
            {
                var Erlist = from XS in Eqp.Elements("Error") select XS;
                foreach (var Erel in Erlist)
                {
                    fswError Er = new fswError(Erel.Attribute("Level").Value, Erel.Value);
                    if (Er != null) Add(Er);
                }
            }
        }

        public void XmlSave(XElement El)
        {
            XElement Eel = new XElement("Errors");
            foreach (var Er in _theErrors)
            {
                // eNone entries are not written, so they do not survive a save and reload.
                if (Er.ErrorLevel != fswErrorEnum.eNone)
                {
                    Eel.Add(new XElement("Error", new XAttribute("Level", ErrorDesc(Er.ErrorLevel)), Er.ErrorMsg));
                }
            }
            El.Add(Eel);
        }

    }

}
