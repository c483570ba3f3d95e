using System;

namespace Flaresim
{
  /// <summary>
  /// Pairs one pipe request with its response text.
  /// </summary>
  public class PipeMsgEventArgs : EventArgs
  {
    /// <summary>
    /// Creates a new PipeMsgEventArgs.
    /// </summary>
    public PipeMsgEventArgs()
      : base() { }
    /// <summary>
    /// Creates a new PipeMsgEventArgs with the specified text.
    /// </summary>
    public PipeMsgEventArgs(string request)
      : base()
    {
      this.Request = request;
    }
    
    /// <summary>
    /// The message that was received or written to the pipe.
    /// </summary>
    public string Request { get; set; }
    /// <summary>
    /// Reply text that goes with Request; both constructors leave it null.
    /// </summary>
    public string Response { get; set; }
  }
}
