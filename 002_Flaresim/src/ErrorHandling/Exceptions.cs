/*
 * Exceptions that report themselves as they are built: each constructor can show a message box,
 * append an entry to a log file and, for input errors, pass the text to the owning case via
 * ErrorMessage. Static flags shared by every subclass decide which of these happen, and
 * LastMessage keeps the most recent text. Subclasses that override Message store their fields
 * first and only then show or log this.Message. Their implicit base() call runs before that and,
 * with logging on, writes a "General Error" entry first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;

using Flaresim;

namespace Flaresim.ErrorHandling
{
	/// <summary>
	/// Summary description for fsexFlaresimException .
	/// </summary>
	public class fsexFlaresimException : ApplicationException
	{
		/// <summary>
		/// Shows no dialog and leaves mLastMsg unchanged; with logging on it writes only the fixed
		/// text.
		/// </summary>
		public fsexFlaresimException() 
		{			
			if ( mLogFlag ) WriteToLog("General Error",null);
		}

		/// <summary>
		/// The message box is modal, so the log entry is written only after the user dismisses the
		/// dialog.
		/// </summary>
		public fsexFlaresimException ( string Message ) : base(Message)
		{
			mLastMsg = Message;

			if ( mDialogFlag ) ShowDialog(Message,null);
			if ( mLogFlag ) WriteToLog(Message,null);
		}
		public fsexFlaresimException( string Message, Exception Inner ) : base(Message,Inner)
		{
			mLastMsg = Message;

			if ( mDialogFlag ) ShowDialog(Message, Inner);
			if ( mLogFlag ) WriteToLog(Message, Inner);
		}



		/// <summary>
		/// These statics are shared by every exception type and thread, so a change affects all
		/// later exceptions.
		/// </summary>
		protected static bool	mDialogFlag = true;	
		protected static string	mLogFile = "c:\\flaresim.log";
		protected static bool	mLogFlag = false;
		protected static bool	mDetailed = false;
		/// <summary>
		/// Set by the message constructors and also by the overridden Message getters, so merely
		/// reading Message updates it.
		/// </summary>
		protected static string mLastMsg = "";

		/// <summary>
		/// Deletes the file at the current LogFile path; FileInfo.Delete does nothing when the file
		/// does not exist.
		/// </summary>
		public static void	ClearLog() 
		{
			FileInfo f = new FileInfo(mLogFile);
			f.Delete();
		}
		protected void ShowDialog(string Message, Exception Inner)
		{
			if (Inner==null)
			{
				MessageBox.Show(Message,"Flaresim Exception",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				// An inner ThreadAbortException gets no dialog, but it can still be logged.
				if (Inner.GetType() != typeof(System.Threading.ThreadAbortException))
				{
					MessageBox.Show(Message+":"+Inner.Message,"Flaresim Exception",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}
		protected void WriteToLog( string Message, Exception Inner)
		{
			Exception e=null;
			FileStream fs = null;
			DateTime	dt;
			StreamWriter sw = null;
			string outtext = "";
			
			
			// If opening for append fails, it is tried once more; a second failure drops the entry
			// without throwing.
			try
			{
				fs = new FileStream(mLogFile,FileMode.Append);
			}
			catch
			{
				try
				{
					fs = new FileStream(mLogFile,FileMode.Append);
				}
				catch
				{
					return;
				}
			}
			
			// Closing the writer at the end also closes the underlying file stream.
			sw = new StreamWriter(fs);
			
			// With DetailedLog on, a header block with the time and environment details comes
			// before the message.
			if (mDetailed)
			{
				outtext = "--------------------------------------------------------------------------------";
				sw.WriteLine(outtext);
				
				dt = System.DateTime.Now;
				outtext = string.Format("Flaresim Generated Exception At {0:F}",dt);
				sw.WriteLine(outtext);
				

				outtext = string.Format("Machine Name     = {0}",System.Environment.MachineName );
				sw.WriteLine(outtext);
			
			
				outtext = string.Format("Domain Name      = {0}",System.Environment.UserDomainName);
				sw.WriteLine(outtext);


				outtext = string.Format("User Name        = {0}",System.Environment.UserName);
				sw.WriteLine(outtext);

			
				outtext = string.Format("Operating System = {0} Build {1}",System.Environment.OSVersion,System.Environment.Version);
				sw.WriteLine(outtext);
			
				
				outtext = string.Format("Processors       = {0}",System.Environment.ProcessorCount.ToString());
				sw.WriteLine(outtext);
			
				
				outtext = string.Format("System Directory = {0}",System.Environment.SystemDirectory);
				sw.WriteLine(outtext);


				outtext = string.Format("Path             = {0}",System.Environment.GetEnvironmentVariable("PATH"));
				sw.WriteLine(outtext);
			

				outtext = string.Format("Start Directory  = {0}",System.Environment.CurrentDirectory);
				sw.WriteLine(outtext);
		

				outtext = string.Format("Command Line     = {0}",System.Environment.CommandLine);
				sw.WriteLine(outtext);
			

				outtext = string.Format("Memory Used      = {0} MB",(System.Environment.WorkingSet/1024).ToString());
				sw.WriteLine(outtext);
			
				outtext = "----------------------------------------";
				sw.WriteLine(outtext);
			}


			sw.WriteLine(Message);

			e = Inner;

			// Walks the inner chain outward-in. An Inner that has its own InnerException yields
			// two Source/Stack pairs. Inner messages are not written here.
			while ( e != null )
			{
				outtext = string.Format("Source      = {0} : {1}",e.Source,e.TargetSite);
				sw.WriteLine(outtext);
				
				outtext = string.Format("Stack Frame = {0}",e.StackTrace);
				sw.WriteLine(outtext);
				
				e = e.InnerException;
			}
			
			sw.Close();
		}

		public static bool DialogFlag
		{
			get { return mDialogFlag; }
			set { mDialogFlag = value; }
		}
		public static string LogFile
		{
			get { return mLogFile; }
			set { mLogFile = value; }
		}
		public static bool LogFlag
		{
			get { return mLogFlag; }
			set { mLogFlag = value; }
		}
		public static bool DetailedLog
		{
			get { return mDetailed; }
			set { mDetailed = value; }
		}
		public static string LastMessage
		{
			get { return mLastMsg; }
		}
	}

	



	/// <summary>
	/// Raises the normal dialog and log, then also sends the message to the case found from the
	/// object.
	/// </summary>
	public class fsexUserInputException : fsexFlaresimException 
	{
		fswObj _obj;
		public fsexUserInputException(fswObj TheObj, string Message) : base(Message)
		{
			_obj = TheObj;
			if (_obj != null)
			{
				fswCase Case = _obj.GetCase();
				if (Case != null)
				{
					Case.ErrorMessage(this.Message);
				}
			}
			
		}
		/// <summary>
		/// The case is reached through the variable's Owner. A null variable, owner or case just
		/// skips the notification.
		/// </summary>
		public fsexUserInputException(fswVar TheVar, string Message) : base(Message)
		{
			if (TheVar != null)
			{
				_obj = TheVar.Owner;
			}
			if (_obj != null)
			{
				fswCase Case = _obj.GetCase();
				if (Case != null)
				{
					Case.ErrorMessage(this.Message);
				}
			}
		}
	}

	public class fsexUnitsException: fsexFlaresimException
	{
		private quantity _qty;
		private string _utext;
		/// <summary>
		/// Built fresh on every read from _qty.MenuName, so _qty must not be null.
		/// </summary>
		override public string Message
		{
			get { return mLastMsg = string.Format("Unit {0} not recognised for quantity {1}",_utext,_qty.MenuName); }
		}
		/// <summary>
		/// Uses the implicit parameterless base, so the dialog and log use the overridden Message
		/// rather than a passed string.
		/// </summary>
		public fsexUnitsException(quantity Qty, string UnitText)
		{
			_qty = Qty;
			_utext = UnitText;
			if ( mDialogFlag ) ShowDialog(this.Message, null);
			if ( mLogFlag ) WriteToLog(this.Message, null);
		}

	}

	public class fsexFileException : fsexFlaresimException 
	{
		public fsexFileException() : base() 
		{		
		}
		public fsexFileException( string message ) : base( message ) 
		{
		}
		public fsexFileException( string message, Exception inner ) : base( message, inner ) 
		{
		}
	} 
	

	
	

	public class fsexInputRangeException : fsexFlaresimException
	{
		private double _lowlimit;
		private double _upperlimit;
		private dimnumber _dnum;
		private double _value;
		private string _utext;
		/// <summary>
		/// A unit text of "-" means interface units. Any other text names the unit to convert the
		/// value and both limits into before formatting with the dimnumber's Format.
		/// </summary>
		override public string Message
		{
			get 
			{
				double converted;
				double convertedlower, convertedupper;
			
				if (_utext != "-")
				{
					converted = _dnum.ConvertToDefinedUnits(_utext,_value);
					convertedlower = _dnum.ConvertToDefinedUnits(_utext, _lowlimit);
					convertedupper = _dnum.ConvertToDefinedUnits(_utext, _upperlimit);
				}
				else
				{
					converted = _dnum.ConvertToInterfaceUnits(_value);
					convertedlower = _dnum.ConvertToInterfaceUnits(_lowlimit);
					convertedupper = _dnum.ConvertToInterfaceUnits(_upperlimit);
					// The first read replaces "-" with the interface symbol. Later reads take the
					// other branch and convert into that named unit.
					_utext = _dnum.InterfaceUnitSymbol;
				}
				return mLastMsg = string.Format("Value {0} is not in required range {1} to {2} [{3}]",converted.ToString(_dnum.Format),convertedlower.ToString(_dnum.Format),convertedupper.ToString(_dnum.Format), _utext);
			}
		}
		/// <summary>
		/// Message is evaluated separately for the dialog, the log and the case, and each read
		/// reruns the conversion.
		/// </summary>
		public fsexInputRangeException(dimnumber Dnum, double NewValue, double Lower, double Upper)
		{
			_lowlimit = Lower;
			_upperlimit = Upper;
			_dnum = Dnum;
			_value = NewValue;
            _utext = "-";
			if ( mDialogFlag ) ShowDialog(this.Message, null);
			if ( mLogFlag ) WriteToLog(this.Message, null);
			if (_dnum != null)
			{
				fswCase Case = _dnum.GetCase();
				if (Case != null)
				{
					Case.ErrorMessage(Message);
				}
			}
		}
		/// <summary>
		/// Same as the constructor above, but the value and limits are converted into the given
		/// UnitText.
		/// </summary>
		public fsexInputRangeException(dimnumber Dnum, string UnitText, double NewValue, double Lower, double Upper)
		{
			_lowlimit = Lower;
			_upperlimit = Upper;			
			_dnum = Dnum;
			_value = NewValue;
			_utext = UnitText;
			if ( mDialogFlag ) ShowDialog(this.Message, null);
			if ( mLogFlag ) WriteToLog(this.Message, null);
			if (_dnum != null)
			{
				fswCase Case = _dnum.GetCase();
				if (Case != null)
				{
					Case.ErrorMessage(Message);
				}
			}
		}
	}


	

	public class fsexIntRangeException : fsexFlaresimException 
	{
		private int _lowlimit;
		private int _upperlimit;
		private int _value;
		private intnumber _inum;
		private bool _fromText;
		override public string Message
		{
			get 
			{			
				// Text constructors return their own message. The value constructor formats the
				// range, e.g. value 12 with limits 1 and 10 gives "Value 12 is not in required
				// range 1 to 10".
				if (_fromText) return base.Message;
				return mLastMsg = string.Format("Value {0} is not in required range {1} to {2}",_value,_lowlimit,_upperlimit);
			}
		}

		/// <summary>
		/// _fromText stays false here, so Message reports "Value 0 is not in required range 0 to
		/// 0".
		/// </summary>
		public fsexIntRangeException() : base() 
		{		
		}
		public fsexIntRangeException( string message ) : base( message ) 
		{
			_fromText = true;
		}
		public fsexIntRangeException( string message, Exception inner ) : base( message, inner ) 
		{
			_fromText = true;
		}

		public fsexIntRangeException(intnumber INum, int NewValue, int Lower, int Upper)
		{
			_lowlimit = Lower;
			_upperlimit = Upper;
			_value = NewValue;
			_inum = INum;
			if ( mDialogFlag ) ShowDialog(this.Message, null);
			if ( mLogFlag ) WriteToLog(this.Message, null);
			if (_inum != null)
			{
				fswCase Case = _inum.GetCase();
				if (Case != null)
				{
					Case.ErrorMessage(Message);
				}
			}
		}
	}

	public class fsexChoiceException : fsexFlaresimException 
	{
		private string _duffValue;
		private stringvalue _strValue;
		private bool _fromText;
		override public string Message
		{
			get 
			{			
				// Text constructors return the given message. Otherwise it names the rejected
				// value, e.g. DuffValue "abc" gives "Value abc is not a valid selection".
				if (_fromText) return base.Message;
				return mLastMsg = string.Format("Value {0} is not a valid selection",_duffValue);
			}
		}
		public fsexChoiceException() : base() 
		{		
		}
		public fsexChoiceException( string message ) : base( message ) 
		{
			_fromText = true;
		}
		public fsexChoiceException( string message, Exception inner ) : base( message, inner ) 
		{
			_fromText = true;
		}
		/// <summary>
		/// Shows and logs the generated text first, then notifies the case owning the stringvalue
		/// if both exist.
		/// </summary>
		public fsexChoiceException(stringvalue SVal, string DuffValue)
		{
			_strValue = SVal;
			_duffValue = DuffValue;
			if ( mDialogFlag ) ShowDialog(this.Message, null);
			if ( mLogFlag ) WriteToLog(this.Message, null);
			if (_strValue != null)
			{
				fswCase Case = _strValue.GetCase();
				if (Case != null)
				{
					Case.ErrorMessage(Message);
				}
			}
		}
	}
}
