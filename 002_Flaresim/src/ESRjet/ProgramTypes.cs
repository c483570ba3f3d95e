/*
 * Declares two enums carrying TypeIdentifier attributes with a shared scope, so the runtime can
 * treat them as equivalent to identically identified COM interop types.
 */
using System.Runtime.InteropServices;

namespace ESRjet
{
  /// <summary>
  /// ESRjet.PASQUILL  enumeration
  /// </summary>
  [TypeIdentifier("62a6b683-9a98-4062-b4d9-f6bb48475808", "ESRjet.PASQUILL")]
  public enum PASQUILL  {
    /// <summary>
    /// No explicit values are given, so PASQUILL_A is 0 and each later member counts up to
    /// PASQUILL_F at 5.
    /// </summary>
    PASQUILL_A, PASQUILL_B, PASQUILL_C, PASQUILL_D, PASQUILL_E, PASQUILL_F
  }

  /// <summary>
  /// ESRjet.TIME_AVERAGING  enumeration
  /// </summary>
  [TypeIdentifier("62a6b683-9a98-4062-b4d9-f6bb48475808", "ESRjet.TIME_AVERAGING")]
  public enum TIME_AVERAGING  {
    /// <summary>
    /// SHORT_TIME_AVERAGING is 0 and LONG_TIME_AVERAGING is 1.
    /// </summary>
    SHORT_TIME_AVERAGING, LONG_TIME_AVERAGING
  }

}
