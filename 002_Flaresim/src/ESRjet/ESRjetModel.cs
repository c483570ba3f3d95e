using System.Runtime.InteropServices;

namespace ESRjet
{
  /// <summary>
  /// ESRjet.ESRjetModel interface: the jet dispersion model of the ESRjet COM server, created by
  /// fswTip from the server's class id. Set the atmosphere, wind and source, run the model, then
  /// read concentrations at points.
  /// </summary>
  [ComImport, Guid("C48DB82F-D92B-4FF2-82DF-A0CA8BDF2C1C"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
  [TypeIdentifier("62a6b683-9a98-4062-b4d9-f6bb48475808", "ESRjet.ESRjetModel")]
  public interface ESRjetModel
  {
    /// <summary>
    /// Molecular weights are in kg/mol, pressure in kPa, specific heats in kJ/kg.K, lengths in m,
    /// speeds in m/s, temperatures in K and angles in degrees.
    /// </summary>
    [DispId(1)] double atmosphereMolecularWeight { get; set; }
    /// <summary>
    /// The members' order is the vtable order of the dual interface, and each DispId must match the
    /// server. Reordering, inserting or renumbering members breaks early or late binding calls.
    /// </summary>
    [DispId(2)] double atmospherePressure { get; set; }
    [DispId(3)] double atmosphereSpecificHeat { get; set; }
    [DispId(4)] double atmosphereSurfaceRoughness { get; set; }
    [DispId(5)] double atmosphereTemperature { get; set; }
    [DispId(6)] PASQUILL pasquillStability { get; set; }
    [DispId(7)] double referenceWindBearing { get; set; }
    [DispId(8)] double referenceWindHeight { get; set; }
    [DispId(9)] double referenceWindSpeed { get; set; }
    [DispId(10)] double sourceMolecularWeight { get; set; }
    [DispId(11)] double sourceSpecificHeat { get; set; }
    [DispId(12)] double sourceSpecificHeatRatio { get; set; }
    [DispId(13)] double sourceTemperature { get; set; }
    [DispId(14)] double releaseAngle { get; set; }
    [DispId(15)] double stackBearing { get; set; }
    [DispId(16)] double stackHeight { get; set; }
    [DispId(17)] double stackLocationX { get; set; }
    [DispId(18)] double stackLocationY { get; set; }
    [DispId(19)] double orificeDiameter { get; set; }
    [DispId(20)] double dischargeCoefficient { get; set; }
    [DispId(21)] double massFlowrate { get; set; }
    /// <summary>
    /// The concentration (ppm) at which the jet is no longer followed.
    /// </summary>
    [DispId(22)] double stoppingConcentration { get; set; }
    [DispId(23)] TIME_AVERAGING timeAveraging { get; set; }
    [DispId(24)] bool validateUser(string UserKey);
    /// <summary>
    /// Messages from this run are then read through messageCount and getErrorMessages.
    /// </summary>
    [DispId(25)] bool runModel();
    [DispId(26)] int messageCount { get; }
    /// <summary>
    /// The messages of the last run as an array of strings (a SAFEARRAY of VARIANT).
    /// </summary>
    [DispId(27)] object getErrorMessages();
    /// <summary>
    /// X, Y and Z are lengths, in m.
    /// </summary>
    [DispId(28)] double getConcentration(double X, double Y, double Z);
  }
}
