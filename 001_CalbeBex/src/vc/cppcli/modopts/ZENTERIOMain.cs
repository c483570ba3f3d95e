using System;
namespace vc.cppcli.modopts
{
	internal class ThisPointer
	{
		// Constructors
		public ThisPointer()
		{
			return;
		}
	} // class ThisPointer
} // namespace vc.cppcli.modopts

namespace CrtImplementationDetails
{
	/// <summary>
	/// Holds EventHandlers in push order and runs them all, under one static lock, when the
	/// AppDomain unloads or the process exits. Enumerating a Stack yields the most recently added
	/// handler first, so teardown runs in reverse of registration.
	/// </summary>
	internal class ModuleUninitializer : System.Collections.Stack
	{
		private static object @lock;

		// Data  
		internal static ModuleUninitializer _ModuleUninitializer;

		// Methods  
		[System.Security.SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
		    // Set only by Monitor.Enter, so the outer finally releases the lock only if it was
		    // actually taken.
		    Boolean lockHeld = false;
		    try
		    {
		        // The empty try with the Enter in its finally keeps an asynchronous abort from
		        // landing between acquiring the lock and recording it in lockHeld.
		        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		        try { }
		        finally
		        {
		            System.Threading.Monitor.Enter(CrtImplementationDetails.ModuleUninitializer.@lock, ref lockHeld);
		        }

		        // Prepare the delegate
		        System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);

		        Push(handler);

		    }
		    finally
		    {
		        if(lockHeld)
		        {
		            System.Threading.Monitor.Exit(CrtImplementationDetails.ModuleUninitializer.@lock);
		        }
		    }

			return;
		}
		[System.Security.SecurityCritical]
		static ModuleUninitializer()
		{
			// Must be created before the singleton below, whose constructor subscribes handlers
			// that take this lock.
			@lock = new Object();
			_ModuleUninitializer = new ModuleUninitializer();
		}
		[System.Security.SecuritySafeCritical]
		private ModuleUninitializer() : base()
		{
			EventHandler handler = new EventHandler(SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += handler;
			// The same handler serves both events, so every registered handler runs on either path
			// and could run twice if both events fire.
			AppDomain.CurrentDomain.ProcessExit += handler;
		}
		[System.Runtime.ConstrainedExecution.PrePrepareMethod]
		[System.Security.SecurityCritical]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
		    Boolean lockHeld = false;
		    try
		    {
		        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		        try { }
		        finally
		        {
		            System.Threading.Monitor.Enter(CrtImplementationDetails.ModuleUninitializer.@lock, ref lockHeld);
		        }
		        // Holding the lock for the whole walk keeps AddHandler from changing the stack
		        // while it is enumerated. A handler that throws stops the remaining ones from
		        // running.
		        System.Collections.IEnumerator enumerator = GetEnumerator();
		        try
		        {
			        while(enumerator.MoveNext())
			        {
						EventHandler current = (EventHandler)enumerator.Current;
			            current.Invoke(source, arguments);
			        }
				}
				finally
				{
					System.Collections.IEnumerator enumerator2 = enumerator;
					System.IDisposable disposable = enumerator2 as System.IDisposable;
					if(disposable != null)
					{
						disposable.Dispose();
					}
				}
		    }
		    finally
		    {
		        if(lockHeld)
		        {
		            System.Threading.Monitor.Exit(CrtImplementationDetails.ModuleUninitializer.@lock);
		        }
		    }

			return;
		}
	} // class ModuleUninitializer
} // namespace CrtImplementationDetails
