// Stand-in for the native thermo package engine seapkg.dll behind CalbeBex.ZENTERIOMain (part 001):
// plain managed bookkeeping of packages, compounds and registered objects; flashes and properties are
// ideal-gas / ideal-solution answers from the compound table in SeaThermo.cs. Every licence option
// and the licence-server status refuse. Units are the engine's SI set: P kPa, T K, H kJ/kmol,
// S kJ/kmol-K, mass H kJ/kg, mass Cp kJ/kg-K, density kg/m3, viscosity Pa.s. -12321 means unknown.
// A package file (RecallThermo) is read in this stand-in's own plain text form: the first line names
// the property method, each further line a compound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SeaPkg
{
    public class SeaPkgException : Exception
    {
        public int Code;
        public SeaPkgException(string message, int code) : base(message) { Code = code; }
    }

    public static class SeaEngine
    {
        public const double Unknown = -12321;
        public const int Refused = -1;
        public const int ServerUnreachable = -2;
        const int PTFlash = 0, PHFlash = 4, PSFlash = 9, SI = 1;

        class Package
        {
            public string Name;
            public List<Compound> Comps = new List<Compound>();
            public List<string> Names = new List<string>();
            public List<SeaObject> Objects = new List<SeaObject>();
        }

        static readonly List<Package> _pkgs = new List<Package>();
        static bool _initialized;

        static SeaPkgException Error(string message) { return new SeaPkgException(message, -1); }

        public static int InitializePkg()
        {
            _initialized = true;
            return 0;
        }

        public static void TerminatePkg()
        {
            _pkgs.Clear();
            _initialized = false;
        }

        public static double GetPackageVersion() { return 1.0; }

        // No licence can be had from this stand-in: every option is refused.
        public static long EvaluateOption(int option) { return Refused; }

        public static long GetLicenseServerStatus() { return ServerUnreachable; }

        public static string ScriptCommand(string command, string arg)
        {
            if (command == "GetValue" && arg == "/ContainerCount")
                return _pkgs.Count.ToString();
            if (command == "RecallThermo" && arg != null && arg.StartsWith("/?"))
            {
                string file = arg.Substring(2).Split(',')[0].Trim();
                if (!File.Exists(file))
                    throw Error("Package file not found: " + file);
                string[] lines = File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "").ToArray();
                if (lines.Length == 0)
                    throw Error("Empty package file: " + file);
                int h = AddPkgFromName(lines[0]);
                foreach (string c in lines.Skip(1))
                    AddCompound(h, c);
                return h.ToString();
            }
            throw Error(string.Format("Unknown script command {0} {1}", command, arg));
        }

        public static int AddPkgFromName(string method)
        {
            if (!_initialized)
                throw Error("Package engine not initialized");
            if (string.IsNullOrEmpty(method))
                throw Error("No property method given");
            _pkgs.Add(new Package { Name = method });
            return _pkgs.Count - 1;
        }

        static Package Pkg(int h)
        {
            if (h < 0 || h >= _pkgs.Count || _pkgs[h] == null)
                throw Error("No package with handle " + h);
            return _pkgs[h];
        }

        public static string GetPkgName(int h) { return Pkg(h).Name; }

        public static void DeletePkg(int h)
        {
            Pkg(h);
            _pkgs[h] = null;
        }

        public static bool WithReaction(int h)
        {
            Pkg(h);
            return false;
        }

        // Without reactions there are no reaction compounds to add.
        public static void AddMissingRxnCompounds(int h, string kind) { Pkg(h); }

        public static string[] CompoundNames(int h) { return Pkg(h).Names.ToArray(); }

        // A change of the compound list leaves every object of the package without a composition.
        static void ClearCompositions(Package p)
        {
            foreach (SeaObject o in p.Objects.Where(o => o != null))
                o.X = null;
        }

        public static void AddCompound(int h, string name)
        {
            Package p = Pkg(h);
            Compound c = Compound.Find(name);
            if (c == null)
                throw Error("Compound not found in the database: " + name);
            if (p.Comps.Contains(c))
                throw Error("Compound already in the package: " + name);
            p.Comps.Add(c);
            p.Names.Add(name);
            ClearCompositions(p);
        }

        public static void DeleteCompound(int h, int idx)
        {
            Package p = Pkg(h);
            if (idx < 0 || idx >= p.Comps.Count)
                throw Error("No compound with index " + idx);
            p.Comps.RemoveAt(idx);
            p.Names.RemoveAt(idx);
            ClearCompositions(p);
        }

        public static int CompoundIndex(int h, string name)
        {
            int i = Pkg(h).Comps.IndexOf(Compound.Find(name));
            if (i < 0)
                throw Error("Compound not in the package: " + name);
            return i;
        }

        static Compound Known(string name)
        {
            Compound c = Compound.Find(name);
            if (c == null)
                throw Error("Compound not found in the database: " + name);
            return c;
        }

        public static string CompoundStringProperty(int h, string name, string prop)
        {
            Pkg(h);
            Compound c = Known(name);
            if (prop == "Formula")
                return c.Formula;
            if (prop == "ChemicalFamily")
                return c.Family;
            throw Error("Unknown compound property " + prop);
        }

        static string[] PropNames(string names, int count)
        {
            string[] s = (names ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (s.Length != count)
                throw Error(string.Format("{0} property names given for a count of {1}", s.Length, count));
            return s;
        }

        public static double[] CompoundDoubleProperty(int h, string name, string names, int count)
        {
            Pkg(h);
            Compound c = Known(name);
            return PropNames(names, count).Select(n => c.Property(n)).ToArray();
        }

        public static double[] SelectedCompoundDoubleProperty(int h, int idx, string names, int count)
        {
            Package p = Pkg(h);
            if (idx < 0 || idx >= p.Comps.Count)
                throw Error("No compound with index " + idx);
            return PropNames(names, count).Select(n => p.Comps[idx].Property(n)).ToArray();
        }

        public static int RegisterObject(int h, string name)
        {
            Package p = Pkg(h);
            p.Objects.Add(new SeaObject { Name = name });
            return p.Objects.Count - 1;
        }

        static SeaObject Obj(Package p, int o)
        {
            if (o < 0 || o >= p.Objects.Count || p.Objects[o] == null)
                throw Error("No object with handle " + o);
            return p.Objects[o];
        }

        public static void UnregisterObject(int h, int o)
        {
            Package p = Pkg(h);
            Obj(p, o);
            p.Objects[o] = null;
        }

        static void CheckUnits(int units)
        {
            if (units != SI)
                throw Error("Unit set not supported: " + units);
        }

        public static void DefineObject(int h, int o, bool vapour, double p, double t, double[] fracs, int units)
        {
            Package pkg = Pkg(h);
            SeaObject obj = Obj(pkg, o);
            CheckUnits(units);
            if (fracs == null || fracs.Length != pkg.Comps.Count)
                throw Error(string.Format("Composition of {0} values for {1} compounds", fracs == null ? 0 : fracs.Length, pkg.Comps.Count));
            double sum = fracs.Sum();
            if (sum <= 0 || fracs.Any(f => f < 0))
                throw Error("Composition is not valid");
            obj.Vapour = vapour;
            obj.X = fracs.Select(f => f / sum).ToArray();
            obj.P = p;
            obj.T = t;
            obj.H = obj.S = double.NaN;
        }

        public static void LetObjectValues(int h, int o, int[] props, double[] values, int units)
        {
            SeaObject obj = Obj(Pkg(h), o);
            CheckUnits(units);
            for (int i = 0; i < props.Length; i++)
            {
                switch (props[i])
                {
                    case -1: obj.P = values[i]; break;
                    case -2: obj.T = values[i]; break;
                    case 8: obj.H = values[i]; break;
                    case 9: obj.S = values[i]; break;
                    default: throw Error("Property cannot be specified: " + props[i]);
                }
            }
        }

        public static void Flash(int h, int type, int feed, int[] phases, double[] fracs)
        {
            Package pkg = Pkg(h);
            SeaObject f = Obj(pkg, feed);
            if (f.X == null)
                throw Error("Feed composition not defined");
            if (!(f.P > 0))
                throw Error("Feed pressure not specified");
            Compound[] comps = pkg.Comps.ToArray();
            FlashResult r;
            if (type == PTFlash)
            {
                if (!(f.T > 0))
                    throw Error("Feed temperature not specified");
                r = SeaThermo.FlashPT(comps, f.X, f.P, f.T);
            }
            else if (type == PHFlash || type == PSFlash)
            {
                double spec = type == PHFlash ? f.H : f.S;
                if (double.IsNaN(spec))
                    throw Error("Feed enthalpy or entropy not specified");
                r = SeaThermo.FlashPX(comps, f.X, f.P, spec, type == PHFlash);
                if (r == null)
                    throw Error("Flash did not converge");
            }
            else
            {
                throw Error("Flash type not supported: " + type);
            }
            f.T = r.T;
            f.H = SeaThermo.Enthalpy(comps, r);
            f.S = SeaThermo.Entropy(comps, r);
            // Phases: vapour, then the liquid (one liquid holds all the condensate), then water.
            for (int k = 0; k < phases.Length; k++)
            {
                SeaObject ph = Obj(pkg, phases[k]);
                ph.P = r.P;
                ph.T = r.T;
                ph.Vapour = k == 0;
                ph.X = k == 0 ? r.Y : k == 1 ? r.X : null;
                ph.H = ph.S = double.NaN;
                if (k < fracs.Length)
                    fracs[k] = k == 0 ? r.Beta : k == 1 ? 1 - r.Beta : 0;
            }
        }

        public static double[] BulkValues(int h, int feed, int[] phases, double[] fracs, int[] props, int units)
        {
            Package pkg = Pkg(h);
            SeaObject f = Obj(pkg, feed);
            CheckUnits(units);
            List<SeaObject> objs = new List<SeaObject>();
            List<double> w = new List<double>();
            for (int k = 0; k < phases.Length && k < fracs.Length; k++)
            {
                if (fracs[k] <= 0)
                    continue;
                SeaObject ph = Obj(pkg, phases[k]);
                if (ph.X == null)
                    throw Error("Phase " + ph.Name + " has no composition");
                objs.Add(ph);
                w.Add(fracs[k]);
            }
            if (objs.Count == 0)
                throw Error("No phase present");
            return props.Select(p => p == -1 ? f.P : p == -2 ? f.T : SeaThermo.Property(pkg.Comps.ToArray(), objs, w, p)).ToArray();
        }

        public static double[] ObjectValues(int h, int o, int[] props)
        {
            Package pkg = Pkg(h);
            SeaObject obj = Obj(pkg, o);
            if (obj.X == null)
                throw Error("Object " + obj.Name + " has no composition");
            List<SeaObject> one = new List<SeaObject> { obj };
            List<double> w = new List<double> { 1.0 };
            return props.Select(p => SeaThermo.Property(pkg.Comps.ToArray(), one, w, p)).ToArray();
        }
    }

    class SeaObject
    {
        public string Name;
        public bool Vapour = true;
        public double[] X;
        public double P = SeaEngine.Unknown, T = SeaEngine.Unknown, H = double.NaN, S = double.NaN;
    }
}
