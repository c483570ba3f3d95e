namespace CrtImplementationDetails
{
	using System;
	using System.Runtime.CompilerServices;
	using vc.cppcli.modopts;

	// ModuleLoadException

	[Serializable]
	internal class ModuleLoadException : Exception
	{
		// Fields
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		// Constructors
		protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			return;
		}
		public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
		{
			return;
		}
		public ModuleLoadException(string message) : base(message)
		{
			return;
		}
	} // ModuleLoadException

	// ModuleLoadExceptionHandlerException
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		// Fields
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
		/// <summary>
		/// Holds the second failure, while InnerException holds the primary one; both are written
		/// out in ToString and serialized.
		/// </summary>
		private Exception nestedException;

		// Constructors
		protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			// Reads back the entry that GetObjectData writes under the key "NestedException"; the
			// two keys must stay identical.
			Type type  = typeof(Exception);
			String text = "NestedException";
			this.NestedException = (Exception)info.GetValue(text, type);
			GC.KeepAlive(this);
			return;
		}
		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
		{
			this.NestedException = nestedException;
			return;
		}

		// Properties
		public Exception NestedException
		{
			get { return nestedException; }
			set { nestedException = value; }
		}

		// Methods
		public override string ToString()
		{
			String text3;
			Object[] arguments;
			String text;
			String text2;

			// Each missing part becomes an empty string, so the format call always gets four
			// non-null arguments in the order type, message, primary, nested.
			if(InnerException != null)
			{
				text2 = InnerException.ToString();
			}
			else
			{
				text2 = String.Empty;
			}
			if(NestedException != null)
			{
				text = NestedException.ToString();
			}
			else
			{
				text = String.Empty;
			}
			arguments = new Object[4];

			Type type = this.GetType();
			arguments[0] = type;
			if(Message != null)
			{
				text3 = Message;
			}
			else
			{
				text3 = String.Empty;
			}
			arguments[1] = text3;
			if(text2 != null)
			{
				text3 = text2;
			}
			else
			{
				text3 = String.Empty;
			}
			arguments[2] = text3;
			if(text != null)
			{
				text3 = text;
			}
			else
			{
				text3 = String.Empty;
			}
			arguments[3] = text3;
			String text4 = String.Format(ModuleLoadExceptionHandlerException.formatString, arguments);
			GC.KeepAlive(this);
			return text4;
		}

		[System.Security.SecurityCritical]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The base call stores the standard exception fields, and the nested exception is
			// added after it.
			base.GetObjectData(info, context);
			System.Type type = typeof(Exception);
			Exception exception = this.NestedException;
			info.AddValue("NestedException", exception, (type));
			GC.KeepAlive(this);
			return;
		}
	} // class ModuleLoadExceptionHandlerException
} // namespace CrtImplementationDetails
