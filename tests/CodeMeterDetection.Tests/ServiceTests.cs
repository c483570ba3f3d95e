using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using CodeMeterDetection;
using Xunit;

public class ServiceTests
{
    // Runs Service1's own OnStart, as the service host does, with the event log kept in files.
    private static string StartAndReadLog()
    {
        string dir = Path.Combine(Path.GetTempPath(), "cmlog" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
        var service = new Service1();
        typeof(ServiceBase).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(service, new object[] { new string[0] });
        return string.Join("\n", Directory.GetFiles(dir, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
    }

    [Fact]
    public void StartRecordsThatNoRuntimeIsPresent()
    {
        Assert.Contains("CodeMeter runtime not found", StartAndReadLog());
    }

    [Fact]
    public void StartRecordsARunningDaemon()
    {
        // A process whose name is the Linux daemon's stands for the running runtime.
        string exe = Path.Combine(Path.GetTempPath(), "cm" + Guid.NewGuid().ToString("N"), "CodeMeterLin");
        Directory.CreateDirectory(Path.GetDirectoryName(exe));
        File.Copy("/bin/sleep", exe);
        Process.Start("chmod", "+x " + exe).WaitForExit();
        using (Process daemon = Process.Start(exe, "30"))
        {
            try { Assert.Contains("its daemon CodeMeterLin is running", StartAndReadLog()); }
            finally { daemon.Kill(); }
        }
    }
}
