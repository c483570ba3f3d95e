/*
    File:           fswShield.cs

    Summary:        methods for the fswShield object.
*/

using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

using Flaresim.ErrorHandling;
using Flaresim.Engineering;

namespace Flaresim {
    /// <summary>
    /// fswObject class for missile shields
    /// </summary>
    public class fswShield : fswObj, ICaseStudy
    {
        /// <summary>
        /// Shared by every shield instance and only ever incremented, in the constructor, so the
        /// number in each new key keeps rising for the life of the process, even after shields are
        /// deleted.
        /// </summary>
        private static int _createCount = 0;
        /// <summary>
        /// Created on first call to ViewData and dropped by Delete; while it is null, UpdateView
        /// returns at once, so no refresh work is done for a shield whose window has never been
        /// opened.
        /// </summary>
        private viewShield _shieldView;

        // inputs
        private dimnumber _noiseTransmissivity;
        /// <summary>
        /// Used directly as the constant transmissivity when the screen method is "User" or
        /// "Solid". Choosing "Solid" sets its default to 0 through NotifyScreenMethod.
        /// </summary>
        private dimnumber _radiationTransmissivity;
        /// <summary>
        /// Nozzle count, nozzle diameter, water flow and droplet velocity are read only in the
        /// "Long Water Screen" method, and only when the water layer method is "Long".
        /// </summary>
        private intnumber _nozzleCount;
        private dimnumber _nozzleDiameter;
        private dimnumber _layerThickness;
        /// <summary>
        /// Result field, not an input: ReadResults fills it after a calculation, and ClearResults
        /// puts it back to UNKNOWN.
        /// </summary>
        private dimnumber _layerThicknessCalc;
        private dimnumber _waterFlow;
        private dimnumber _dropletVelocity;
        private dimnumber _dropletDiameter;
        private dimnumber _concentration;
        /// <summary>
        /// Its text value picks which transmissivity calculator SetShield3DProperties builds; an
        /// unrecognised value makes that method throw.
        /// </summary>
        private stringvalue _screenMethod;
        /// <summary>
        /// Matters only under the "Long Water Screen" screen method, where "User" takes a given
        /// film thickness and "Long" computes it from the nozzle data.
        /// </summary>
        private stringvalue _waterTransmissivityMethod;
        /// <summary>
        /// The shield's geometry sections, kept in insertion order; IsReady needs at least one, and
        /// PreCalculate makes one Shield3D for each.
        /// </summary>
        private List<fsw3DPolygon> _polygons;
        /// <summary>
        /// Filled by PreCalculate in the same order as _polygons; ReadResults reads only element 0.
        /// </summary>
        private List<Shield3D> _S3Ds;
        /// <summary>
        /// Starts at the placeholder "&lt;Select&gt;", which IsReady rejects when the screen method
        /// is "Locker Mesh Heat Shield".
        /// </summary>
        private stringvalue _lockerType;
        /// <summary>
        /// Kept in step with _lockerType by NotifyLockerType, so it changes whenever the mesh type
        /// is set through the stringvalue.
        /// </summary>
        private string _lockerDesc;

        //case study vars - inputs and results
        private List<csVarWrapper> _csInputVars;
        private List<csVarWrapper> _csInputRangeVars;
        private List<csVarWrapper> _csResultVars;
        /// <summary>
        /// Stays null until Sort is first called, so that first call always sorts, whatever order
        /// is asked for.
        /// </summary>
        private string _sortOrder;


        /// <summary>
        /// TheCase must be an fswCase, because it is cast to one here and in SetName, Ignore and
        /// Activate; any other fswObj throws InvalidCastException.
        /// </summary>
        public fswShield(fswObj TheCase) : base(TheCase) {
            _createCount++;
            // Example: the third shield created in this process gets key "Shield 3", whatever its
            // display name is.
            _key = "Shield " + _createCount.ToString();
            _name = ((fswCase)TheCase).Shields.GetNewName();
            ((fswCase)TheCase).IsDirty = true;

            // inputs
            unitmanagermain U = fswFlaresim.UnitMgr;
            _noiseTransmissivity = new dimnumber(this, U.Fraction, 1, 0, 1);
            _radiationTransmissivity = new dimnumber(this, U.Fraction, 1, 0, 1);
            _nozzleCount = new intnumber(this, 1, 1, 1000);
            _nozzleDiameter = new dimnumber(this, U.SmallLength, 0.02, 0.000001, 1);
            _layerThickness = new dimnumber(this, U.SmallLength, 0.1, 0.000001, 1);
            // Starts at UNKNOWN, the same marker ClearResults writes back, so a thickness that has
            // not been calculated can be told apart from a real one.
            _layerThicknessCalc = new dimnumber(this, U.SmallLength,Constants.Defines.UNKNOWN, 0.000001, 1);
            _waterFlow = new dimnumber(this, U.VolumeFlow, 0, 0, 1000);
            _dropletVelocity = new dimnumber(this, U.Velocity, 2, 0.1, 20);
            // NotifyScreenMethod is passed as the change callback, so a switch to "Solid" resets
            // the radiation transmissivity default.
            _screenMethod = new stringvalue(this, "User", fswFlaresim.ScreenMethodText, NotifyScreenMethod);
            _waterTransmissivityMethod = new stringvalue(this, "User", fswFlaresim.WaterLayerThicknessText);
            _polygons = new List<fsw3DPolygon>();
            _dropletDiameter = new dimnumber(this, U.SmallLength, 0.0001, 0.000001, 0.005);
            _concentration = new dimnumber(this, U.MassConc, 0.75, 0.000001, 5);
            // Must run before the next line, which reads LockerMeshHeatShield.MeshText for the
            // list of mesh choices.
            LockerMeshHeatShield.Initialise();
            _lockerType = new stringvalue(this, "<Select>", LockerMeshHeatShield.MeshText, NotifyLockerType);
            _lockerDesc = "Select the type of Locker Mesh Heat Shield you wish to use";
            // Each new shield starts with one empty section. Its ClearResults call does no view
            // work yet, because _shieldView is still null.
            AddSection();

            // Created after AddSection; AddSection and ClearResults do not touch this list.
            _S3Ds = new List<Shield3D>();

            // Must come last, once every field it wraps exists, including _isactive from the base
            // class.
            InitialiseCaseStudy();
        }

        /// <summary>
        /// deep copy
        /// </summary>
        /// <param name="Source"></param>
        public void Copy(fswShield Source) {
            // The first seven inputs copy only their values; the later ones use
            // CopyValueAndStatus, which also carries over status. The name, the active flag and
            // the calculated thickness are not copied.
            _noiseTransmissivity.Value = Source.NoiseTransmissivity.Value;
            _radiationTransmissivity.Value = Source.RadiationTransmissivity.Value;
            _nozzleCount.Value = Source.NozzleCount.Value;
            _nozzleDiameter.Value = Source.NozzleDiameter.Value;
            _layerThickness.Value = Source.LayerThickness.Value;
            _waterFlow.Value = Source.WaterFlow.Value;
            _dropletVelocity.Value = Source.DropletVelocity.Value;

            _screenMethod.CopyValueAndStatus(Source.ScreenMethod);
            _waterTransmissivityMethod.CopyValueAndStatus(Source.WaterTransmissivityMethod);
            _dropletDiameter.CopyValueAndStatus(Source.DropletDiameter);
            _concentration.CopyValueAndStatus(Source.Concentration);
            _lockerType.CopyValueAndStatus(Source.LockerMeshType);
            _lockerDesc = Source._lockerDesc;

            // Existing sections are discarded, and each source section is copied into a fresh one
            // from AddSection, so the copy keeps the source's section order.
            _polygons.Clear();
            foreach(fsw3DPolygon S in Source.Sections) {
                fsw3DPolygon newsect = AddSection();
                newsect.Copy(S);
            }
        }
        /// <summary>
        /// Rename, check name is unique
        /// </summary>
        /// <param name="Value"></param>
        public override void SetName(string Value) {
            // If validation fails the method just returns, leaving the name unchanged.
            if (!generics.ValidateUserInput(Value, "@()", 150)) return;
            string newname = generics.CheckName(Value);
            // The check covers every shield in the case, this one included, and ignores case.
            // Renaming "Shield A" to "shield a" therefore does nothing, because it matches its own
            // current name.
            foreach(fswShield F in ((fswCase)Owner).Shields) {
                string s = F.Name;
                if (s.ToLower() == newname.ToLower()) {
                    return;
                }
            }
            // Only after the uniqueness check passes are the shield's own view, the case's shield
            // list view and the case's item naming all told about the new name.
            _name = newname;
            UpdateView(this, globals.fswUpdateViewEnum.uvData);
            this.GetCase().Shields.UpdateView(this, globals.fswUpdateViewEnum.uvData);
            this.GetCase().RenameItem(this);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure sets Status and returns false. With
        /// WriteStatus the same message is also added to the case's error list, prefixed with the
        /// shield name.
        /// </summary>
        public override bool IsReady(bool WriteStatus) {
            bool res = true;
            // An empty shield (zero sections) is never ready.
            if (_polygons.Count <=0) {
                Status = "Require at least One Section";
                if (WriteStatus) {
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                        string.Format("{0}:Require at least One Section", Name)));
                }
                return false;
            }
            foreach (fsw3DPolygon P in _polygons) {
                // For a section that is not ready, being incomplete is reported before not being
                // coplanar. A section that is not ready but passes both of those checks does not
                // stop this loop.
                if (!P.IsReady) {
                    if (!P.IsComplete) {
                        Status = string.Format("Section {0} is Incomplete", P.Name);
                        if (WriteStatus) {
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                                string.Format("{0}: Section {1} is Incomplete", Name, P.Name)));
                        }
                        return false;
                    } else if (!P.IsCoPlanar) {
                        Status = string.Format("Section {0} is not CoPlanar", P.Name);
                        if (WriteStatus) {
                            GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                                string.Format("{0}: Section {1} is not CoPlanar", Name, P.Name)));
                        }
                        return false;
                    }
                }
            }
            // Only the "Locker Mesh Heat Shield" method needs a mesh type; other methods accept
            // the placeholder.
            if (_screenMethod.Value == "Locker Mesh Heat Shield" && _lockerType.Value == "<Select>") {
                Status = "Mesh type must be selected";
                if (WriteStatus) {
                    GetCase().AddErrorMessage(new fswError(fswErrorEnum.eError,
                            string.Format("{0}:Mesh type must be selected", Name)));
                }
                return false;
            }
            // res is never changed, so reaching here always returns true.
            return res;
        }
        /// <summary>
        /// Marks the shield inactive, clears its results and those of its owner, and refreshes the
        /// case's status display; Activate below mirrors this with the flag set true.
        /// </summary>
        public override void Ignore() {
            _isactive.Value = false;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        public override void Activate() {
            _isactive.Value = true;
            ClearResults(true);
            ((fswCase)Owner).UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
        }

        /// <summary>
        /// The window is hidden before the object is removed, so no open view is left pointing at a
        /// deleted shield.
        /// </summary>
        public override void Delete() {
            if (_shieldView != null) {
                _shieldView.Hide();
                _shieldView = null;
            }
            // Results are cleared, which also clears the owner's, only for an active shield;
            // deleting an inactive one leaves the case results as they were.
            if (_isactive.Value == true) ClearResults(true);
            // Removal from the case collection is by Key, not by name.
            GetCase().Shields.Remove(Key);
            base.Delete();
        }

        /// <summary>
        /// Creates the window on first use. An existing window that is hidden or minimised is
        /// refreshed in full before showing, because UpdateView skips such windows and it may hold
        /// stale data.
        /// </summary>
        public override Control ViewData() {
            if (_shieldView == null) {
                _shieldView = new viewShield(this);
                _fswView = _shieldView;
            } else if (!_shieldView.Visible || _shieldView.WindowState == FormWindowState.Minimized) {
                _shieldView.UpdateData();
                _shieldView.UpdateResults();
                _shieldView.UpdateStatus();
            }
            _shieldView.Show();
            return _fswView;
        }

        /// <summary>
        /// Scope 0 refreshes data, results and status together; any single enum value refreshes
        /// only that part.
        /// </summary>
        public override void UpdateView(fswObj Source, globals.fswUpdateViewEnum Scope) {
            if (_shieldView == null) return;
            // No refresh happens while the case is calculating, or when the window is hidden or
            // minimised; ViewData makes up for this when the window is shown again.
            if (GetCase().IsCalculating) return;
            if ((!_shieldView.Visible) || (_shieldView.WindowState == FormWindowState.Minimized)) return;
            if ((Scope == 0) || (Scope == globals.fswUpdateViewEnum.uvData)) {
                _shieldView.UpdateData();
            }
            if ((Scope == 0) || (Scope == globals.fswUpdateViewEnum.uvResults)) {
                _shieldView.UpdateResults();
            }
            if ((Scope == 0) || (Scope == globals.fswUpdateViewEnum.uvStatus)) {
                _shieldView.UpdateStatus();
            }
        }

        /// <summary>
        /// Clears results if _resultsok is true
        /// </summary>
        public override void ClearResults(bool Local) {
            // Nothing is cleared while the case is in recall, so results loaded from a file
            // survive the AddSection calls that XmlRead makes.
            if (GetCase().InRecall) return;
            // The result reset and its view update happen only once per valid result set; later
            // calls skip straight to the Local step.
            if (_resultsok) {
                _layerThicknessCalc.Value = Constants.Defines.UNKNOWN;
                UpdateView(this, globals.fswUpdateViewEnum.uvResults);
                _resultsok = false;
            }
            // With Local true, the status views are refreshed and the owner is told to clear too.
            // It gets false, so it does not call back down to this shield's Local branch.
            if (Local) {
                UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.UpdateView(this, globals.fswUpdateViewEnum.uvStatus);
                Owner.ClearResults(false);
            }
        }

        public dimnumber NoiseTransmissivity {
            get { return _noiseTransmissivity; }
        }

        public dimnumber RadiationTransmissivity {
            get { return _radiationTransmissivity; }
        }
        public intnumber NozzleCount {
            get { return _nozzleCount; }
        }
        public dimnumber NozzleDiameter {
            get { return _nozzleDiameter; }
        }
        public dimnumber LayerThickness {
            get { return _layerThickness; }
        }
        public dimnumber LayerThicknessCalc {
            get { return _layerThicknessCalc; }
        }
        public dimnumber WaterFlow {
            get { return _waterFlow; }
        }
        public dimnumber DropletVelocity {
            get { return _dropletVelocity; }
        }
        public dimnumber DropletDiameter {
            get { return _dropletDiameter; }
        }
        public dimnumber Concentration {
            get { return _concentration; }
        }
        public stringvalue ScreenMethod {
            get { return _screenMethod; }
        }
        public stringvalue WaterTransmissivityMethod {
            get { return _waterTransmissivityMethod; }
        }
        public stringvalue LockerMeshType {
            get { return _lockerType; }
        }
        public string LockerDescription {
            get { return _lockerDesc; }
        }

        /// <summary>
        /// Mirrors Sections.Count.
        /// </summary>
        public int SectionCount {
            get { return _polygons.Count; }
        }
        /// <summary>
        /// Returns the live list, so a caller that changes it directly bypasses the ClearResults
        /// call made by AddSection and RemoveSection.
        /// </summary>
        public List<fsw3DPolygon> Sections {
            get { return _polygons; }
        }
        /// <summary>
        /// Returns "SectionN" for the smallest N from 1 that no current section uses, with a
        /// case-sensitive match. Example: with "Section1" and "Section3" present, it returns
        /// "Section2".
        /// </summary>
        public string GetNewSectionName() {
            string thename;
            int n = 1;
            while (true) {
                thename = "Section" + n.ToString();
                List<fsw3DPolygon> sects = _polygons.FindAll(s => s.Name == thename);
                if (sects.Count == 0) break;
                n++;
            }
            return thename;
        }

        /// <summary>
        /// Only "Solid" has an effect. It sets the defaulted radiation transmissivity to 0; a
        /// switch to any other method leaves that value as it is.
        /// </summary>
        private void NotifyScreenMethod(stringvalue S) {
            if (_screenMethod.Value == "Solid") {
                _radiationTransmissivity.DefaultedValue = 0;
            }
        }
        private void NotifyLockerType(stringvalue S) {
            _lockerDesc = LockerMeshHeatShield.GetDescription(_lockerType.Value);
        }

        /// <summary>
        /// Appends a blank section and invalidates results. The constructor, Copy and XmlRead all
        /// build sections through here.
        /// </summary>
        public fsw3DPolygon AddSection() {
            fsw3DPolygon newSect = new fsw3DPolygon(this);
            _polygons.Add(newSect);
            ClearResults(true);
            return newSect;
        }

        public void RemoveSection(fsw3DPolygon TheSection) {
            _polygons.Remove(TheSection);
            ClearResults(true);
        }
        public void RemoveAllSections() {
            _polygons.Clear();
            ClearResults(true);
        }

        /// <summary>
        /// Returns an unattached rectangle spec bound to this shield; nothing changes until it is
        /// passed to AddNewRect. MakeNewPoly, MakeNewPit and MakeTransform follow the same pattern.
        /// </summary>
        public fswNewRectangle MakeNewRect() {
            return new fswNewRectangle(this);
        }
        /// <summary>
        /// add new section to the polygon which is a horizontal rectangle with verticies at 
        /// [height/2, width/2], [height/2, -width/2] ,[-height/2, -width/2] and [-height/2, width/2]
        /// then rotate it (horizontal axis first) and shift it (move) to its place
        /// </summary>
        /// <param name="TheRect"></param>
        public fsw3DPolygon AddNewRect(fsw3DPolygon TheSect, fswNewRectangle TheRect) {
            // With no target section, a new one is appended; otherwise the given section's
            // vertices are replaced in place and it keeps its position in the list.
            if (TheSect == null) {
                TheSect = new fsw3DPolygon(this);
                _polygons.Add(TheSect);
            } else {
                TheSect.Vertices.Clear();
            }
            TheSect.Name = TheRect.Name;

            // Example: Height 4 and Width 2 give vertices (2,-1,0), (2,1,0), (-2,1,0) and
            // (-2,-1,0) in local coordinates, all at Z = 0.
            double halfH = TheRect.Height.Value / 2;
            double halfW = TheRect.Width.Value / 2;
            TheSect.AddVertex(halfH, -halfW, 0);
            TheSect.AddVertex(halfH, halfW, 0);
            TheSect.AddVertex(-halfH, halfW, 0);
            TheSect.AddVertex(-halfH, -halfW, 0);

            Matrix3D transform = new Matrix3D();            
            transform.SetIdentity();
            // The WPF Quaternion constructor takes its angle in degrees, which is why the angles
            // are read with units "deg".
            Quaternion rotation = new Quaternion(generics.HAxis, TheRect.Theta2.GetValueWithUnits("deg"));
            // Matrix3D.Rotate appends each rotation, so points turn about the HAxis first and then
            // about the VAxis, both about the origin.
            transform.Rotate(rotation);
            rotation = new Quaternion(generics.VAxis, TheRect.Theta1.GetValueWithUnits("deg"));
            transform.Rotate(rotation);
            // Assigning the offsets sets the translation outright. After rotations about the
            // origin it is zero, so this moves the rotated shape so that local X lands at Easting,
            // Y at Elevation and Z at Northing.
            transform.OffsetX = TheRect.Easting.Value;
            transform.OffsetY = TheRect.Elevation.Value;
            transform.OffsetZ = TheRect.Northing.Value;
            TheSect.Transform(transform);

            return TheSect;
        }

        public fswNewPolygon MakeNewPoly() {
            return new fswNewPolygon(this);
        }
        /// <summary>
        /// add new section to the polygon 
        /// </summary>
        /// <param name="ThePoly"></param>
        public fsw3DPolygon AddNewPoly(fsw3DPolygon TheSect, fswNewPolygon ThePoly) {
            if (TheSect == null) {
                TheSect = new fsw3DPolygon(this);
                _polygons.Add(TheSect);
            } else {
                TheSect.Vertices.Clear();
            }
            TheSect.Name = ThePoly.Name;
            double offsetangle = 0;
            // Places NumVertices points evenly on a circle of radius Radius, starting at angle 0.
            // Example: 4 vertices and radius 1 give steps of 90° and points near (1,0), (0,1),
            // (-1,0), (0,-1).
            double incre = System.Math.PI * 2 / ThePoly.NumVertices.Value;
            for (int i = 0; i < ThePoly.NumVertices.Value; i++) {
                double halfH = ThePoly.Radius.Value * System.Math.Cos(offsetangle);
                double halfW = ThePoly.Radius.Value * System.Math.Sin(offsetangle);
                TheSect.AddVertex(halfH, halfW, 0);
                offsetangle += incre;
            }
            // Uses the same rotate-then-offset sequence as AddNewRect.
            Matrix3D transform = new Matrix3D();
            transform.SetIdentity();
            Quaternion rotation = new Quaternion(generics.HAxis, ThePoly.Theta2.GetValueWithUnits("deg"));
            transform.Rotate(rotation);
            rotation = new Quaternion(generics.VAxis, ThePoly.Theta1.GetValueWithUnits("deg"));
            transform.Rotate(rotation);
            transform.OffsetX = ThePoly.Easting.Value;
            transform.OffsetY = ThePoly.Elevation.Value;
            transform.OffsetZ = ThePoly.Northing.Value;
            TheSect.Transform(transform);
            return TheSect;
        }

        public fswNewPit MakeNewPit() {
            return new fswNewPit(this);
        }
        /// <summary>
        /// Replaces every existing section with five new ones: a base or a roof, plus four walls.
        /// In local coordinates, length runs along X, width along Y and depth along Z.
        /// </summary>
        public void AddNewPit(fswNewPit ThePit) {
             double halfLength = ThePit.Length.Value / 2;
            double halfWidth = ThePit.Width.Value / 2;
            double depth = ThePit.Depth.Value;

            // Results are cleared here once; the sections added below go straight into _polygons
            // and do not call ClearResults again.
            RemoveAllSections();

            fsw3DPolygon sect;
            // MakePit puts the closing face at Z = 0 and names it "Base"; otherwise it goes at Z =
            // depth and is named "Roof".
            if (ThePit.MakePit) {
                sect = new fsw3DPolygon(this);
                sect.Name = "Base";
                sect.AddVertex(halfLength, -halfWidth, 0);
                sect.AddVertex(halfLength, halfWidth, 0);
                sect.AddVertex(-halfLength, halfWidth, 0);
                sect.AddVertex(-halfLength, -halfWidth, 0);
                _polygons.Add(sect);
            } else {
                sect = new fsw3DPolygon(this);
                sect.Name = "Roof";
                sect.AddVertex(halfLength, -halfWidth, depth);
                sect.AddVertex(halfLength, halfWidth, depth);
                sect.AddVertex(-halfLength, halfWidth, depth);
                sect.AddVertex(-halfLength, -halfWidth, depth);
                _polygons.Add(sect);
            }
            sect = new fsw3DPolygon(this);
            sect.Name = "Front";
            sect.AddVertex(halfLength, -halfWidth, 0);
            sect.AddVertex(halfLength, -halfWidth, depth);
            sect.AddVertex(halfLength, halfWidth, depth);
            sect.AddVertex(halfLength, halfWidth, 0);
            _polygons.Add(sect);

            sect = new fsw3DPolygon(this);
            sect.Name = "Rear";
            sect.AddVertex(-halfLength, -halfWidth, 0);
            sect.AddVertex(-halfLength, -halfWidth, depth);
            sect.AddVertex(-halfLength, halfWidth, depth);
            sect.AddVertex(-halfLength, halfWidth, 0);
            _polygons.Add(sect);

            sect = new fsw3DPolygon(this);
            sect.Name = "Left";
            sect.AddVertex(-halfLength, -halfWidth, 0);
            sect.AddVertex(-halfLength, -halfWidth, depth);
            sect.AddVertex(halfLength, -halfWidth, depth);
            sect.AddVertex(halfLength, -halfWidth, 0);
            _polygons.Add(sect);
            
            sect = new fsw3DPolygon(this);
            sect.Name = "Right";
            sect.AddVertex(-halfLength, halfWidth, 0);
            sect.AddVertex(-halfLength, halfWidth, depth);
            sect.AddVertex(halfLength, halfWidth, depth);
            sect.AddVertex(halfLength, halfWidth, 0);
            _polygons.Add(sect);

            // Only a translation is applied, with no rotation, and it goes to every section, which
            // by now are only the five just built.
            Matrix3D transform = new Matrix3D();
            transform.SetIdentity();
            transform.OffsetX = ThePit.Easting.Value;
            transform.OffsetY = ThePit.Elevation.Value;
            transform.OffsetZ = ThePit.Northing.Value;
            
            foreach (fsw3DPolygon P in _polygons) {
                P.Transform(transform);
            }
        }

        public fswTransform MakeTransform() {
            return new fswTransform(this);
        }
        /// <summary>
        /// move and rotate shields in transform.
        ///  uses h-axis first, then v-axis
        /// </summary>
        public void Transform(fswTransform TheTrans, fsw3DPolygon TheSection) {
            // The rotations pivot about the point (Easting, Elevation, Northing), HAxis first and
            // then VAxis, so the sections turn in place about that centre and not about the
            // origin.
            Matrix3D transform = new Matrix3D();
            transform.SetIdentity();
            Point3D c = new Point3D();
            c.X = TheTrans.Easting.Value;
            c.Y = TheTrans.Elevation.Value;
            c.Z = TheTrans.Northing.Value;
            Quaternion rotation = new Quaternion(generics.HAxis, TheTrans.Theta2.GetValueWithUnits("deg"));
            transform.RotateAt(rotation, c);
            rotation = new Quaternion(generics.VAxis, TheTrans.Theta1.GetValueWithUnits("deg"));
            transform.RotateAt(rotation, c);

            // These use += because RotateAt already stores a translation that keeps the pivot
            // fixed; plain assignment would lose it. With both angles zero, the transform is just
            // a shift by the three Move values.
            transform.OffsetX += TheTrans.MoveEast.Value;
            transform.OffsetY += TheTrans.MoveElevation.Value;
            transform.OffsetZ += TheTrans.MoveNorth.Value;

            // With ApplyToAll off and no section given, no geometry changes, but results are still
            // cleared below.
            if (TheTrans.ApplyToAll.Value) {
                foreach (fsw3DPolygon P in _polygons) {
                    P.Transform(transform);
                }
            } else if (TheSection != null) {
                TheSection.Transform(transform);
            }

            ClearResults(true);
        }

        /// <summary>
        /// find the intercepts for a plane Z = TheValue.
        /// puts the X and Y values of the intercepts in Coll1 and Coll2
        /// returns the number of intercepts (always even)
        /// </summary>
        /// <param name="Coll1"></param>
        /// <param name="Coll2"></param>
        public int FindIntercepts(FlaresimImage.IIsopleth TheIso, List<fswXYZ> Coll1, List<fswXYZ> Coll2) {
            // Each section appends its intercepts to the two lists, which are not cleared first.
            // The returned count therefore includes any entries already in Coll1 before the call.
            foreach (fsw3DPolygon P in _polygons) {
                P.InterceptLine2(TheIso, this, Coll1, Coll2);
            }
            return Coll1.Count;
        }

        /// <summary>
        /// read an XML spec of the shield
        /// </summary>
        /// <param name="El"></param>
        public void XmlRead(XElement El) {
            // Fields missing from older files keep their constructor defaults. Droplet diameter
            // and concentration are read only when FileVersionRead is 5 or more, and the mesh type
            // only when FileVersionCode is 50100 or more.
            try {
                _name = (string)El.Attribute("Name");
                _isactive.XmlRead(El, "Active", true, true);
                XElement e_details = El.Element("Details");
                if (e_details != null) {
                    // The screen method is read with notification before the radiation
                    // transmissivity, so a switch to "Solid" sets its default first and the file's
                    // own value is applied afterwards.
                    _screenMethod.XmlReadAndNotify(e_details, "ScreenMethodRadiation", true);
                    _radiationTransmissivity.XmlRead(e_details, "TransmissivityRadiation", true);
                    _layerThickness.XmlRead(e_details, "WaterLayerThickness", true);
                    _waterTransmissivityMethod.XmlRead(e_details, "WaterLayerMethod", true);
                    _nozzleCount.XmlRead(e_details, "WaterNozzleCount", true);
                    _nozzleDiameter.XmlRead(e_details, "WaterNozzleDiameter", true);
                    _layerThicknessCalc.XmlRead(e_details, "WaterLayerThicknessCalc", false);
                    _waterFlow.XmlRead(e_details, "WaterFlow", true);
                    _dropletVelocity.XmlRead(e_details, "DropletVelocity", true);
                    _noiseTransmissivity.XmlRead(e_details, "TransmissivityNoise", true);
                    if (GetCase().FileVersionRead >= 5) {
                        _dropletDiameter.XmlRead(e_details, "DropletDiameter", true);
                        _concentration.XmlRead(e_details, "Concentration",true);
                    }
                    if (GetCase().CaseSummary.FileVersionCode >= 50100) {
                        _lockerType.XmlReadAndNotify(e_details, "LockerMeshType", true);
                    }
                }
                // The constructor's default section is discarded before the stored sections are
                // loaded, in file order.
                _polygons.Clear();
                foreach (XElement e_sect in from sct in El.Elements("Section") select sct) {
                    fsw3DPolygon newSect = AddSection();
                    newSect.XmlRead(e_sect);
                }
                // Set after loading, so the results read from the file, such as the calculated
                // thickness, count as valid until something clears them.
                _resultsok = true;
            } catch (fsexFlaresimException ex) {
                throw ex;
            } catch (Exception ex) {
                throw new fsexFileException("Unknown error reading shield", ex);
            }
        }

        public void RecallFixUp() {
        }

        /// <summary>
        /// Write xml spec to an XElement
        /// </summary>
        /// <param name="caseEl"></param>
        public void XmlSave(XElement caseEl) {
            try {
                // Every detail field is written whatever the screen method is, so switching
                // methods after a reload finds the other methods' inputs intact.
                XElement e_shield = new XElement("Shield");
                e_shield.Add(new XAttribute("Name", _name));
                _isactive.XmlSave(e_shield, "Active");
                _name = (string)e_shield.Attribute("Name");
                XElement e_details = new XElement("Details");
                if (e_details != null) {
                    _screenMethod.XmlSave(e_details, "ScreenMethodRadiation");
                    _radiationTransmissivity.XmlSave(e_details, "TransmissivityRadiation");
                    _layerThickness.XmlSave(e_details, "WaterLayerThickness");
                    _waterTransmissivityMethod.XmlSave(e_details, "WaterLayerMethod");
                    _nozzleCount.XmlSave(e_details, "WaterNozzleCount");
                    _nozzleDiameter.XmlSave(e_details, "WaterNozzleDiameter");
                    _layerThicknessCalc.XmlSave(e_details, "WaterLayerThicknessCalc");
                    _waterFlow.XmlSave(e_details, "WaterFlow");
                    _dropletVelocity.XmlSave(e_details, "DropletVelocity");
                    _noiseTransmissivity.XmlSave(e_details, "TransmissivityNoise");
                    _dropletDiameter.XmlSave(e_details, "DropletDiameter");
                    _concentration.XmlSave(e_details, "Concentration");
                    _lockerType.XmlSave(e_details, "LockerMeshType");
                }
                e_shield.Add(e_details);
                foreach(fsw3DPolygon sect in _polygons) {
                    sect.XmlSave(e_shield);
                }
                // The shield element is attached only after it is fully built, so a failure
                // partway through adds nothing to caseEl.
                caseEl.Add(e_shield);
            } catch (fsexFlaresimException ex) {
                throw ex;
            } catch (Exception ex) {
                throw new fsexFileException("Unknown error saving shield", ex);
            }
            
        }

        /// <summary>
        /// Rebuilds this shield's Shield3D list from scratch, one per section named after it, with
        /// geometry loaded before properties. Each goes both into _S3Ds and into the shared
        /// collection.
        /// </summary>
        public bool PreCalculate(Shield3DCollection S3DCollection) {
            try {
                _S3Ds.Clear();
                foreach(fsw3DPolygon P in _polygons) {
                    Shield3D newS = new Shield3D(P.Name);
                    P.LoadShield3D(newS);
                    SetShield3DProperties(newS);
                    _S3Ds.Add(newS);
                    S3DCollection.Add(newS);
                }
                return true;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// A new calculator is built for each Shield3D, so sections share settings but not
        /// calculator instances. Noise transmissivity is set the same way under every method.
        /// </summary>
        private void SetShield3DProperties(Shield3D S3) {
            LongWaterScreen W = null;
            BaseTransmissivity T = null;
            // "User" and "Solid" both use a constant transmissivity taken from the radiation
            // transmissivity field, which is 0 by default after choosing "Solid".
            if (_screenMethod.Value == "User" || _screenMethod.Value == "Solid") {
                ConstantTransmissivity TConst = new ConstantTransmissivity();
                TConst.Value = _radiationTransmissivity.Value;
                T = TConst;
            } else if (_screenMethod.Value == "Long Water Screen") {
                W = new LongWaterScreen();
                // "User" gives the film thickness directly; "Long" has LongWaterScreen work it out
                // from nozzle count, nozzle diameter, droplet velocity and water flow.
                if (_waterTransmissivityMethod.Value == "User") {
                    W.Mode = LongWaterScreen.CalculationMode.cmUserFilm;
                    W.UserFilmThickness = _layerThickness.Value;
                    T = W;
                } else if (_waterTransmissivityMethod.Value == "Long") {
                    W.Mode = LongWaterScreen.CalculationMode.cmCalculateFilm;
                    W.NozzleCount = _nozzleCount.Value;
                    W.NozzleDiameter = _nozzleDiameter.Value;
                    W.DropletVelocity = _dropletVelocity.Value;
                    W.WaterFlow = _waterFlow.Value;
                    T = W;
                } else {
                    throw new fsexFlaresimException(string.Format("Shield {0} : Invalid water screen method", Name));
                }
            } else if (_screenMethod.Value == "DOM Water Screen") {
                // The DOM method reuses the layer thickness input as its screen thickness,
                // alongside droplet diameter and concentration.
                DOMWaterScreen D = new DOMWaterScreen();
                D.DropletDiameter = _dropletDiameter.Value;
                D.Concentration = _concentration.Value;
                D.Thickness = _layerThickness.Value;
                T = D;
            } else if (_screenMethod.Value == "Locker Mesh Heat Shield") {
                LockerMeshHeatShield L = new LockerMeshHeatShield(_lockerType.Value);
                T = L;
            } else {
                throw new fsexFlaresimException(string.Format("Shield {0} : Invalid screen method", Name));
            }
            S3.TransmissivityCalculator = T;
            S3.NoiseTransmissivity = _noiseTransmissivity.Value;            
        }

        /// <summary>
        /// Needs PreCalculate to have run with at least one section under these same two settings.
        /// Otherwise _S3Ds[0] throws, or the cast yields null.
        /// </summary>
        public void ReadResults() {
            // only get the layer thickness from long water screen method
            if (_waterTransmissivityMethod.Value == "Long" && _screenMethod.Value == "Long Water Screen") {
                // The film thickness is taken from the first section's calculator only. All
                // sections get the same inputs from SetShield3DProperties.
                _layerThicknessCalc .CalculationValue = (_S3Ds[0].TransmissivityCalculator as LongWaterScreen).FilmThickness;
            }
        }



        /// <summary>
        /// get all the inputs for the case study.
        /// </summary>
        public List<csVarWrapper> GetInputVars { get { return _csInputVars; } }
        /// <summary>
        /// get all the inputs for the case study.
        /// </summary>
        public List<csVarWrapper> GetInputRangeVars { get { return _csInputRangeVars; } }
        /// <summary>
        /// get all the results for the case study.
        /// </summary>
        public List<csVarWrapper> GetResultVars { get { return _csResultVars; } }
        /// <summary>
        /// get all the options for the case study.
        /// </summary>
        public List<csActionOption> GetActionOptions { get { return null; } }
        /// <summary>
        /// get the sort order of csVar lists
        /// </summary>
        public string SortOrder { get { return _sortOrder; } }

        /// <summary>
        /// sort the variables. Options are "ByAlpha" and "ByIndex"
        /// </summary>
        /// <param name="SortType"></param>
        public void Sort (string SortType) {
            // A repeat request for the current order does no work. Any value other than "ByAlpha"
            // or "ByIndex" falls back to "ByIndex".
            if (SortType == _sortOrder) return;
            switch (SortType) {
                case "ByIndex":
                    _csInputVars.Sort(new csWrapperCompareIdx());
                    _csInputRangeVars.Sort(new csWrapperCompareIdx());
                    _csResultVars.Sort(new csWrapperCompareIdx());
                    _sortOrder = "ByIndex";  
                    break;
                case "ByAlpha":
                    _csInputVars.Sort(new csWrapperCompare());
                    _csInputRangeVars.Sort(new csWrapperCompare());
                    _csResultVars.Sort(new csWrapperCompare());
                    _sortOrder = "ByAlpha";
                    break;
                default:
                    _csInputVars.Sort(new csWrapperCompareIdx());
                    _csInputRangeVars.Sort(new csWrapperCompareIdx());
                    _csResultVars.Sort(new csWrapperCompareIdx());
                    _sortOrder = "ByIndex";
                    break;
            }
        }

        /// <summary>
        /// creates the initial input vars, input range vars (empty), and the results vars.
        /// </summary>
        public 
    void InitialiseCaseStudy() {
            // Builds new lists each time, so calling it again drops any earlier wrappers.
            _csInputVars = new List<csVarWrapper>();
            _csInputRangeVars = new List<csVarWrapper>();
            _csResultVars = new List<csVarWrapper>();
          
            // The numbers passed with each wrapper differ from the order in which they are added,
            // so "ByIndex" sorting gives a different order from insertion.
            _csInputVars.Add(new csVarWrapper("Active", _isactive, 5));

            _csInputVars.Add(new csVarWrapper("Transmissivity Noise", _noiseTransmissivity, 2));
            _csInputVars.Add(new csVarWrapper("Transmissivity Radiation", _radiationTransmissivity, 1));
            _csInputVars.Add(new csVarWrapper("Screen Method", _screenMethod, 3));
            _csInputVars.Add(new csVarWrapper("Droplet Diameter", _dropletDiameter, 10));
            _csInputVars.Add(new csVarWrapper("Concentration", _concentration, 11));
            _csInputVars.Add(new csVarWrapper("Layer Thickness", _layerThickness, 12));
            _csInputVars.Add(new csVarWrapper("Locker Mesh Type", _lockerType, 13));
            _csInputVars.Add(new csVarWrapper("Nozzle Count", _nozzleCount, 20));
            _csInputVars.Add(new csVarWrapper("Nozzle Diameter", _nozzleDiameter, 21));
            _csInputVars.Add(new csVarWrapper("Water Flow", _waterFlow, 22));

            _csResultVars.Add(new csVarWrapper("Calc. Layer Thicknes", _layerThicknessCalc, 1));

            // Both lists start sorted with the same comparer that Sort uses for "ByAlpha", even
            // though _sortOrder is still unset.
            _csInputVars.Sort(new csWrapperCompare());
            _csResultVars.Sort(new csWrapperCompare());

            // put all inputs in range list
            foreach (csVarWrapper cs in _csInputVars) {
                // Only dimensioned-number inputs join this list. It may stay empty.
                if (cs.VarType == csVarTypeEnum.csvtDNum) {
                    // The same wrapper instances are shared with _csInputVars, not copies.
                    _csInputRangeVars.Add(cs);
                }
            }
        }

        public void RunAction(string SaveRoot, csAction TheAction) {
        }


    }
}
