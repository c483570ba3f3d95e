using System;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace BundleHost
{
    /// <summary>
    /// Runs the installer's bootstrapper application without a user interface (display None), as Burn would for
    /// "bundle.exe /quiet /install" and the like:
    ///     mono BundleHost.exe install|uninstall|modify|repair [version of an installed related bundle]
    /// The exit code is the one the application quits with.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            LaunchAction[] actions = { LaunchAction.Install, LaunchAction.Uninstall, LaunchAction.Modify, LaunchAction.Repair };
            LaunchAction action = actions.FirstOrDefault(a => (args.Length > 0) && a.ToString().Equals(args[0], StringComparison.OrdinalIgnoreCase));
            Version related = null;
            if ((action == LaunchAction.Unknown) || (args.Length > 2) || ((args.Length == 2) && !Version.TryParse(args[1], out related)))
            {
                Console.Error.WriteLine("usage: BundleHost.exe install|uninstall|modify|repair [related bundle version]");
                return 87;
            }

            HostEngine engine = new HostEngine(Console.Out);
            engine.RelatedBundleVersion = (related == null) ? null : Engine.NormalizeVersion(related);
            int exitCode = engine.Run(action, Display.None);
            Console.WriteLine("exit code: {0}", exitCode);
            return exitCode;
        }
    }
}
