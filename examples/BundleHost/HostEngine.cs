using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace BundleHost
{
    /// <summary>
    /// The part of the Burn engine that a bootstrapper application uses, for a bundle whose packages are listed in
    /// BootstrapperApplicationData.xml: variables, log, format; Detect, Plan and Apply run the application's callbacks
    /// on the engine's thread (the one in Run) in the order Burn does; Quit ends Run with the exit code. The bundle and
    /// all its packages count as installed for every action but install. Packages are planned and executed in name
    /// only: nothing is installed.
    /// </summary>
    public sealed class HostEngine : IBootstrapperEngine
    {
        /// <summary>
        /// Reported as the related bundle's id during detect whenever RelatedBundleVersion is set.
        /// </summary>
        public const string RelatedBundleId = "{6A1B2C3D-4E5F-4061-8273-9A8B7C6D5E4F}";

        /// <summary>
        /// Failure HRESULTs returned by the variable calls and by Status; success is always 0.
        /// </summary>
        private const int E_NOTFOUND = unchecked((int)0x80070490);
        private const int E_MOREDATA = unchecked((int)0x800700EA);
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int E_USEREXIT = unchecked((int)0x80070642);

        public readonly List<string> LogLines = new List<string>();

        /// <summary>
        /// Names match without regard to case. Numbers are kept as long and versions as Version,
        /// the types the getters look for first.
        /// </summary>
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Package> packages;
        /// <summary>
        /// Detect, Plan, Apply and Quit only queue work here. Run's loop takes and runs each item
        /// in queue order, so every callback reaches the application on Run's thread.
        /// </summary>
        private readonly BlockingCollection<Action> messages = new BlockingCollection<Action>();
        private readonly TextWriter echo;
        private LaunchAction commandAction;
        private int detectStatus;
        private int planStatus;
        private int exitCode;
        private bool quit;
        private string failingPackage;
        private int failingCode;
        /// <summary>
        /// Counts down once for each failure in Execute. At zero the package runs again without
        /// error.
        /// </summary>
        private int failuresLeft;

        /// <summary>
        /// An engine for the example bundle: its packages and the variables its authoring and Burn define. The log goes
        /// to LogLines and, when given, to echo.
        /// </summary>
        public HostEngine(TextWriter echo)
        {
            this.echo = echo;
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            XNamespace ns = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";
            // Only the Package attribute of each WixPackageProperties element is read. The file's
            // order is the chain order for detect, plan and apply, and a missing file throws from
            // the constructor.
            this.packages = XDocument.Load(Path.Combine(folder, "BootstrapperApplicationData.xml")).Root.Elements(ns + "WixPackageProperties")
                .Select(p => new Package((string)p.Attribute("Package"))).ToList();

            this.variables["WixBundleName"] = "Example Bundle";
            this.variables["WixBundleVersion"] = new Version(2, 0, 0, 0);
            this.variables["WixBundleOriginalSource"] = Path.Combine(folder, "BundleHost.exe");
            this.variables["Privileged"] = (Environment.UserName == "root") ? 1L : 0L;
            this.variables["TempFolder"] = Path.GetTempPath();
            this.variables["WindowTitle"] = "Example Bundle Setup";
            this.variables["InstallerPlatform"] = "x64";
            // Kept unformatted. FormatString turns it into the temp path followed by
            // ExampleBundle.
            this.variables["InstallFolder"] = "[TempFolder]ExampleBundle";
            this.variables["AppDataFolderRoaming"] = string.Empty;
            this.variables["InstallDocs"] = 1L;
            this.variables["InstallDocsVisible"] = "True";
            this.variables["ProductUpgradeCode"] = "{0B5D3A61-7C2E-4F18-9D4A-3E6B1C8F2A90}";
        }

        /// <summary>The bootstrapper application, once Run has created it.</summary>
        public IBootstrapperApplication Application { get; private set; }

        /// <summary>The version of an installed bundle of the same upgrade code; null when there is none.</summary>
        public Version RelatedBundleVersion { get; set; }

        public void SetVariable(string name, object value)
        {
            this.variables[name] = value;
        }

        /// <summary>Makes the package fail with the Windows Installer error code, the given number of times.</summary>
        public void FailPackage(string packageId, int errorCode, int times)
        {
            this.failingPackage = packageId;
            this.failingCode = errorCode;
            this.failuresLeft = times;
        }

        /// <summary>Creates the bootstrapper application as Burn's managed host does and runs until it quits.</summary>
        public int Run(LaunchAction action, Display display)
        {
            this.commandAction = action;
            // Command's fields are private. Reflection writes them into the one boxed value held
            // here; setting them on a Command variable would change only a copy.
            object command = new Command();
            SetField(command, "action", action);
            SetField(command, "display", display);
            SetField(command, "restart", Restart.Never);
            SetField(command, "resume", ResumeType.None);
            SetField(command, "relation", RelationType.None);
            Command startCommand = (Command)command;

            // The factory receives the command by reference and may change it.
            this.Application = new BootstrapperApplicationFactory().Create(this, ref startCommand);
            this.Application.OnStartup();
            // Take blocks while the queue is empty, so Run returns only after the application has
            // called Quit.
            while (!this.quit)
            {
                this.messages.Take()();
            }

            // The answer is only logged; the exit code is always the one passed to Quit.
            Result shutdown = this.Application.OnShutdown();
            this.EngineLog("shutdown: the application answered {0}", shutdown);
            return this.exitCode;
        }

        #region variables, log and format

        public int GetVariableNumeric(string wzVariable, out long pllValue)
        {
            pllValue = 0;
            object value;
            if (!this.TryGetVariable(wzVariable, out value))
            {
                return E_NOTFOUND;
            }

            if (value is long)
            {
                pllValue = (long)value;
                return 0;
            }

            // A string holding a whole number also counts: "42" gives 42. A Version or other text
            // gives E_INVALIDARG, with pllValue left 0.
            return long.TryParse(value as string, out pllValue) ? 0 : E_INVALIDARG;
        }

        public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue)
        {
            object value;
            if (!this.TryGetVariable(wzVariable, out value))
            {
                return E_NOTFOUND;
            }

            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            // The buffer must hold the text plus its terminator. For "x64", a pcchValue of 3 gives
            // E_MOREDATA and asks for 4.
            if ((wzValue == IntPtr.Zero) || (pcchValue <= text.Length))
            {
                pcchValue = text.Length + 1;
                return E_MOREDATA;
            }

            // The terminator is copied too, but pcchValue returns without it: 4 in, 3 out for
            // "x64".
            Marshal.Copy((text + "\0").ToCharArray(), 0, wzValue, text.Length + 1);
            pcchValue = text.Length;
            return 0;
        }

        public int GetVariableVersion(string wzVariable, out long pqwValue)
        {
            pqwValue = 0;
            object value;
            if (!this.TryGetVariable(wzVariable, out value))
            {
                return E_NOTFOUND;
            }

            Version version = value as Version;
            if ((version == null) && !Version.TryParse(value as string, out version))
            {
                return E_INVALIDARG;
            }

            pqwValue = Engine.VersionToLong(version);
            return 0;
        }

        public void SetVariableNumeric(string wzVariable, long llValue)
        {
            lock (this.variables)
            {
                this.variables[wzVariable] = llValue;
            }
        }

        public void SetVariableString(string wzVariable, IntPtr wzValue)
        {
            lock (this.variables)
            {
                // A null pointer stores null, which the getters treat as not set.
                this.variables[wzVariable] = Marshal.PtrToStringUni(wzValue);
            }
        }

        public void SetVariableVersion(string wzVariable, long qwValue)
        {
            lock (this.variables)
            {
                this.variables[wzVariable] = Engine.LongToVersion(qwValue);
            }
        }

        /// <summary>Replaces each [Name] by the variable's value (empty when it is not set), as Burn formats.</summary>
        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            // Only names made of word characters are replaced. "[TempFolder]ExampleBundle" becomes
            // the temp path followed by ExampleBundle; other brackets stay as they are.
            string text = Regex.Replace(wzIn ?? string.Empty, @"\[(\w+)\]", m =>
            {
                object value;
                return this.TryGetVariable(m.Groups[1].Value, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty;
            });
            wzOut.Length = 0;
            wzOut.Append(text);
            pcchOut = text.Length;
            return 0;
        }

        public void Log(LogLevel level, string wzMessage)
        {
            this.WriteLog(string.Format(CultureInfo.InvariantCulture, "[{0}] {1}", level, wzMessage));
        }

        private bool TryGetVariable(string name, out object value)
        {
            lock (this.variables)
            {
                // A variable holding null counts as missing, so the getters return E_NOTFOUND for
                // it.
                return this.variables.TryGetValue(name, out value) && (value != null);
            }
        }

        private void EngineLog(string format, params object[] args)
        {
            this.WriteLog("engine: " + string.Format(CultureInfo.InvariantCulture, format, args));
        }

        private void WriteLog(string line)
        {
            // One lock covers the list and echo, so lines from the engine's and the application's
            // threads keep the same order in both.
            lock (this.LogLines)
            {
                this.LogLines.Add(line);
                if (this.echo != null)
                {
                    this.echo.WriteLine(line);
                }
            }
        }

        #endregion

        #region detect, plan, apply, quit

        public void Detect(IntPtr hwndParent)
        {
            // Returns at once; the callbacks run later on Run's thread.
            this.messages.Add(this.DoDetect);
        }

        public void Plan(LaunchAction action)
        {
            this.messages.Add(() => this.DoPlan(action));
        }

        public void Apply(IntPtr hwndParent)
        {
            this.messages.Add(this.DoApply);
        }

        public void Quit(int dwExitCode)
        {
            // quit is set inside the queued action. Work queued before Quit still runs, and
            // anything queued after it never runs.
            this.messages.Add(() =>
            {
                this.EngineLog("quit with exit code {0}", dwExitCode);
                this.exitCode = dwExitCode;
                this.quit = true;
            });
        }

        /// <summary>The bundle counts as installed for every action but install; so do its packages.</summary>
        private void DoDetect()
        {
            // Every action but install finds the bundle and its packages present.
            bool installed = this.commandAction != LaunchAction.Install;
            this.EngineLog("detect begins: bundle installed {0}, {1} packages", installed, this.packages.Count);
            int hr = Status(this.Application.OnDetectBegin(installed, this.packages.Count));
            if ((hr == 0) && (this.RelatedBundleVersion != null))
            {
                // Burn: a related bundle of this upgrade code is a major upgrade when older, a downgrade when newer,
                // and has no operation when of the same version or when this bundle is being removed.
                Version own = (Version)this.variables["WixBundleVersion"];
                RelatedOperation operation = RelatedOperation.None;
                // Relies on LaunchAction's declared order. Actions declared after Uninstall get an
                // operation; Uninstall and those before it get none.
                if (this.commandAction > LaunchAction.Uninstall)
                {
                    operation = (own > this.RelatedBundleVersion) ? RelatedOperation.MajorUpgrade : (own < this.RelatedBundleVersion) ? RelatedOperation.Downgrade : RelatedOperation.None;
                }

                this.EngineLog("detected related bundle {0}, version {1}, operation {2}", RelatedBundleId, this.RelatedBundleVersion, operation);
                hr = Status(this.Application.OnDetectRelatedBundle(RelatedBundleId, RelationType.Upgrade, string.Empty, true, Engine.VersionToLong(this.RelatedBundleVersion), operation));
            }

            // TakeWhile reads hr before each package. A package whose begin callback cancels still
            // gets its complete callback, but later packages get no callbacks at all.
            foreach (Package package in this.packages.TakeWhile(p => hr == 0))
            {
                hr = Status(this.Application.OnDetectPackageBegin(package.Id));
                package.State = installed ? PackageState.Present : PackageState.Absent;
                this.Application.OnDetectPackageComplete(package.Id, hr, package.State);
            }

            this.detectStatus = hr;
            this.EngineLog("detect complete, status 0x{0:X8}", hr);
            this.Application.OnDetectComplete(hr);
        }

        private void DoPlan(LaunchAction action)
        {
            this.EngineLog("plan begins: {0}", action);
            int hr = Status(this.Application.OnPlanBegin(this.packages.Count));
            if (hr == 0)
            {
                // A failed or canceled detect fails the plan with the same status, and no packages
                // are planned.
                hr = this.detectStatus;
            }

            foreach (Package package in this.packages.TakeWhile(p => hr == 0))
            {
                RequestState defaultState = DefaultRequest(action, package.State);
                RequestState requested = defaultState;
                // The application may change requested through the ref; the execute action follows
                // the changed value.
                hr = Status(this.Application.OnPlanPackageBegin(package.Id, ref requested));
                package.Execute = ExecuteAction(package.State, requested);
                this.EngineLog("planned package {0}: state {1}, default request {2}, requested {3}, execute {4}", package.Id, package.State, defaultState, requested, package.Execute);
                this.Application.OnPlanPackageComplete(package.Id, hr, package.State, requested, package.Execute, RollbackAction(package.Execute));
            }

            this.planStatus = hr;
            this.EngineLog("plan complete, status 0x{0:X8}", hr);
            this.Application.OnPlanComplete(hr);
        }

        private void DoApply()
        {
            this.EngineLog("apply begins");
            int hr = Status(this.Application.OnApplyBegin());
            if (hr == 0)
            {
                hr = this.planStatus;
            }

            // Only packages with something to do form the chain. With an empty chain
            // OnExecuteBegin gets 0 and the loop never runs, so the percentage is never divided by
            // zero.
            List<Package> chain = this.packages.Where(p => p.Execute != ActionState.None).ToList();
            if (hr == 0)
            {
                this.Application.OnCacheBegin();
                // Uninstalls are not cached.
                foreach (Package package in chain.Where(p => p.Execute != ActionState.Uninstall))
                {
                    this.Application.OnCachePackageBegin(package.Id, 1, 0);
                    this.Application.OnCacheAcquireProgress(package.Id, package.Id, 1, 1, 100);
                    this.Application.OnCachePackageComplete(package.Id, 0, 0);
                }

                this.Application.OnCacheComplete(0);
                this.Application.OnExecuteBegin(chain.Count);
                // The loop stops at the first failure. The failing package still gets
                // OnExecutePackageComplete with its status.
                for (int i = 0; (i < chain.Count) && (hr == 0); i++)
                {
                    hr = Status(this.Application.OnExecutePackageBegin(chain[i].Id, true));
                    if (hr == 0)
                    {
                        hr = this.Execute(chain[i]);
                        // Overall progress uses integer division: with 3 packages it reads 33, 66,
                        // then 100.
                        this.Application.OnExecuteProgress(chain[i].Id, 100, 100 * (i + 1) / chain.Count);
                    }

                    this.EngineLog("executed package {0}: {1}, status 0x{2:X8}", chain[i].Id, chain[i].Execute, hr);
                    this.Application.OnExecutePackageComplete(chain[i].Id, hr, ApplyRestart.None, 0);
                }

                this.Application.OnExecuteComplete(hr);
            }

            this.EngineLog("apply complete, status 0x{0:X8}", hr);
            // Always called, even when apply stopped before caching or execution.
            this.Application.OnApplyComplete(hr, ApplyRestart.None);
        }

        /// <summary>Runs a package's action: nothing to do here, unless the package was made to fail.</summary>
        private int Execute(Package package)
        {
            // Each Retry costs one failure. Once failuresLeft reaches 0 the package succeeds, as
            // it does on Ignore.
            while ((package.Id == this.failingPackage) && (this.failuresLeft > 0))
            {
                this.failuresLeft--;
                string message = string.Format(CultureInfo.InvariantCulture, "Package {0} failed with error {1}.", package.Id, this.failingCode);
                Result answer = this.Application.OnError(ErrorType.WindowsInstaller, package.Id, this.failingCode, message, 0, 0, new string[0], (int)Result.None);
                this.EngineLog("error {0} in package {1}: the application answered {2}", this.failingCode, package.Id, answer);
                if (answer == Result.Ignore)
                {
                    return 0;
                }

                if (answer != Result.Retry)
                {
                    // The code goes into the low bits of a Win32-facility HRESULT: 1603 becomes
                    // 0x80070643.
                    return unchecked((int)0x80070000) | this.failingCode;
                }
            }

            return 0;
        }

        private static int Status(Result result)
        {
            // Every other answer, including None, Ok, Retry and Ignore, counts as success.
            return ((result == Result.Cancel) || (result == Result.Abort)) ? E_USEREXIT : 0;
        }

        private static RequestState DefaultRequest(LaunchAction action, PackageState state)
        {
            switch (action)
            {
                case LaunchAction.Uninstall:
                    return RequestState.Absent;
                case LaunchAction.Repair:
                    return RequestState.Repair;
                case LaunchAction.Modify:
                    // Modify keeps each package as it was detected. Install and every action
                    // without a case here request Present.
                    return (state == PackageState.Present) ? RequestState.Present : RequestState.Absent;
                default:
                    return RequestState.Present;
            }
        }

        private static ActionState ExecuteAction(PackageState state, RequestState requested)
        {
            // For example, Present plus Repair gives Repair, Absent plus Repair gives Install, and
            // Absent plus Absent gives None.
            bool present = state == PackageState.Present;
            switch (requested)
            {
                case RequestState.Present:
                    return present ? ActionState.None : ActionState.Install;
                case RequestState.Repair:
                    return present ? ActionState.Repair : ActionState.Install;
                case RequestState.Absent:
                case RequestState.ForceAbsent:
                    return present ? ActionState.Uninstall : ActionState.None;
                default:
                    return ActionState.None;
            }
        }

        private static ActionState RollbackAction(ActionState execute)
        {
            // Install and uninstall undo each other; a repair and no action have no rollback.
            return (execute == ActionState.Install) ? ActionState.Uninstall : (execute == ActionState.Uninstall) ? ActionState.Install : ActionState.None;
        }

        private static void SetField(object command, string name, object value)
        {
            // GetField returns null for a name Command lacks, and SetValue then throws.
            typeof(Command).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(command, value);
        }

        #endregion

        #region not used by the bootstrapper application

        public void GetPackageCount(out int pcPackages)
        {
            pcPackages = this.packages.Count;
        }

        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut)
        {
            // These throw, so an application that calls them fails under this host.
            throw new NotSupportedException();
        }

        public void EvaluateCondition(string wzCondition, out bool pf)
        {
            throw new NotSupportedException();
        }

        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult)
        {
            throw new NotSupportedException();
        }

        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult)
        {
            throw new NotSupportedException();
        }

        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash)
        {
            throw new NotSupportedException();
        }

        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath)
        {
            throw new NotSupportedException();
        }

        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword)
        {
            throw new NotSupportedException();
        }

        public void CloseSplashScreen()
        {
        }

        public int Elevate(IntPtr hwndParent)
        {
            throw new NotSupportedException();
        }

        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Detect sets State, plan sets Execute, and apply reads both.
        /// </summary>
        private sealed class Package
        {
            public Package(string id)
            {
                this.Id = id;
            }

            public string Id { get; private set; }

            public PackageState State { get; set; }

            public ActionState Execute { get; set; }
        }
    }
}
