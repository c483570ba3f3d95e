using System;
using System.Reflection;
using System.Security.Policy;
using Flaresim.Engineering;
using Flaresim.ErrorHandling;

namespace Flaresim {
    /// <summary>
    /// This class is for maintaining and using information about available radiation models
    /// </summary>
    public class RadiationInfo {
        string _menuName;
        bool _multipleFlameElements, _variableElementPosition, _additionalInputDialog, _singlePointFlameOrigin;
        Assembly _assembly;
        Type _objType;
        /// <summary>
        /// These defaults apply until the loader sets the properties.
        /// </summary>
        int _defaultFlameElements = 1;
        double _defaultElementPosition = 0.5;
        bool _externalFFactor = true;
        string _defaultFFactorMethod = "User Specified";
        bool _externalFlameLength = true;
        string _defaultFlameLengthMethod = "Flaresim";
        bool _externalExitVelocity = true;
        string _defaultExitVelocityMethod = "Flaresim";

        public RadiationInfo(string Name, Assembly A, Type T) {
            _menuName = Name;
            _assembly = A;
            _objType = T;
        }

        /// <summary>
        /// The name of the radiation model to appear on the Menu
        /// </summary>
        public string MenuName { get { return _menuName; } }

        /// <summary>
        /// True if the model supports the use of multiple flame elements
        /// </summary>
        public bool MultipleFlameElements { get { return _multipleFlameElements; } set { _multipleFlameElements = value; } }

        /// <summary>
        /// The default number of flame elements for the model
        /// </summary>
        public int DefaultFlameElements { get { return _defaultFlameElements; } set { _defaultFlameElements = value; } }

        /// <summary>
        /// True if the model supports the variable positioning of flame elements
        /// </summary>
        public bool VariableElementPosition { get { return _variableElementPosition; } set { _variableElementPosition = value; } }

        /// <summary>
        /// The default fraction for positioning of flame elements for the model
        /// </summary>
        public double DefaultElementPosition { get { return _defaultElementPosition; } set { _defaultElementPosition = value; } }

        /// <summary>
        /// True if the model requires that the external f-factor input page should be used
        /// </summary>
        public bool ExternalFFactor { get { return _externalFFactor; } set { _externalFFactor = value; } }

        /// <summary>
        /// The default f-factor method
        /// </summary>
        public string DefaultFFactorMethod { get { return _defaultFFactorMethod; } set { _defaultFFactorMethod = value; } }

        /// <summary>
        /// True if the model requires that the external flame length input page should be used
        /// </summary>
        public bool ExternalFlameShape { get { return _externalFlameLength; } set { _externalFlameLength = value; } }

        /// <summary>
        /// The default method for flame length and flame tilt angle
        /// </summary>
        public string DefaultFlameLengthMethod { get { return _defaultFlameLengthMethod; } set { _defaultFlameLengthMethod = value; } }

        /// <summary>
        /// True if the model requires that the external exit velocity input page should be used
        /// </summary>
        public bool ExternalExitVelocity { get { return _externalExitVelocity; } set { _externalExitVelocity = value; } }

        /// <summary>
        /// The default method for exit velocity
        /// </summary>
        public string DefaultExitVelocityMethod { get { return _defaultExitVelocityMethod; } set { _defaultExitVelocityMethod = value; } }

        /// <summary>
        /// True if an additional input page options should be made available (defined by the model) 
        /// </summary>
        public bool AdditionalInputDialog { get { return _additionalInputDialog; } }

        /// <summary>
        /// True if the model requires that the flame origin is defined by a single point
        /// </summary>
        public bool SinglePointFlameOrigin { get { return _singlePointFlameOrigin; } set { _singlePointFlameOrigin = value; } }

        /// <summary>
        /// Create an instance of the given radiation object
        /// </summary>
        public IRadiation CreateRadiationObject() {
            try {
                // With no assembly, the type is created directly. With an assembly, it is created
                // by its full name from that assembly.
                if (_assembly == null) {
                    // The cast throws if the type does not implement IRadiation, and that error is
                    // wrapped in the catch below.
                    return (IRadiation)Activator.CreateInstance(_objType);
                } else {
                    // Assembly.CreateInstance returns null if the type is not found, so this path
                    // can return null without raising an error.
                    return (IRadiation)_assembly.CreateInstance(_objType.FullName);
                }
            } catch (Exception e) {
                // Every creation failure is rethrown as the application's exception type, with the
                // model's type name in the message.
                throw new fsexFlaresimException(string.Format("Error creating radiation object {0}", _objType.FullName), e);
            }
        }
    }
}
