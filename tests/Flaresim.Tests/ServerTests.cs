using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using Flaresim.ErrorHandling;
using Xunit;

namespace Flaresim.Tests
{
    // The client's view of the server's contract (IFlaresimServer is internal to the program).
    [ServiceContract(Name = "IFlaresimServer")]
    public interface IServerClient
    {
        [OperationContract]
        string CaseAction(string Action, string CaseKey, string CaseName, string parameter);

        [OperationContract]
        string Action(string Action, string CaseKey, string ObjectType, string Parameters);

        [OperationContract]
        void SetLogging(bool Active);

        [OperationContract]
        string GetLastError();

        [OperationContract]
        void StopServer();
    }

    // Runs where the endpoint can be served; under Mono the test is skipped with what Mono 6.8 does.
    sealed class EndpointFactAttribute : FactAttribute
    {
        public EndpointFactAttribute(string monoError)
        {
            // Type.GetType("Mono.Runtime") is non-null only under Mono.
            if (Type.GetType("Mono.Runtime") != null)
                Skip = "Mono 6.8 cannot serve this endpoint: StartServer does not compile (MissingMethodException: "
                    + "MetadataExporter.set_PolicyVersion); past that, " + monoError;
        }
    }

    public class ServerTests : IDisposable
    {
        /// <summary>
        /// The fields set below are private statics.
        /// </summary>
        const BindingFlags Any = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        static Exception _serverFailure;

        // Server mode turns the program's dialogs off; the tests after these run the desktop program again.
        public void Dispose()
        {
            typeof(fswFlaresim).GetField("_serverMode", Any).SetValue(null, false);
            // StartServer turns logging on; it is switched off again here.
            fsexFlaresimException.LogFlag = false;
        }

        [Fact]
        public void ServerObjectAnswersTheClientSequence()
        {
            FlaresimStart.BehindLicence();
            typeof(fswFlaresim).GetField("_serverMode", Any).SetValue(null, true);
            // KillServer is cleared so the assertion afterwards shows that StopServer set it.
            fswFlaresim.KillServer = false;

            FlaresimServer server = new FlaresimServer();
            ClientSequence(new InProcessClient(server));
            Assert.True(fswFlaresim.KillServer);
        }

        [Fact]
        public void CaseActionsRefuseOtherConnectionsAndBadFiles()
        {
            FlaresimStart.BehindLicence();
            FlaresimServer owner = new FlaresimServer();
            // A reply of "OK:" followed by the key; Substring(3) drops the "OK:".
            string key = owner.CaseAction("NEWCASE", "", "", "").Substring(3);

            // A second FlaresimServer is another connection, and the case belongs to owner, so RUN
            // is refused.
            Assert.StartsWith("Error:Case", new FlaresimServer().CaseAction("RUN", key, "", ""));
            Assert.StartsWith("Error:Invalid data, File must be saved as .fsw or .xml",
                owner.CaseAction("SAVE", key, Path.Combine(Path.GetTempPath(), "case.txt"), ""));
            Assert.StartsWith("Error:Invalid data, File ", owner.CaseAction("OPEN", "", Path.Combine(Path.GetTempPath(), "missing.fsw"), ""));
        }

        [EndpointFact("Mono's client refuses WSHttpBinding (InvalidOperationException: channel type IRequestSessionChannel is not supported)")]
        public void HttpEndpoint()
        {
            // Port 0 was handed out by the OS; the server gets it as "-P:" + port.
            int port = FreePort();
            RunWcf("-S:HTTP", port, new WSHttpBinding(), "http://localhost:" + port + "/FlaresimServer/");
        }

        [EndpointFact("its net.tcp mex endpoint cannot share the port (SocketException: Address already in use)")]
        public void TcpEndpoint()
        {
            int port = FreePort();
            RunWcf("-S:TCP", port, new NetTcpBinding(), "net.tcp://localhost:" + port + "/FlaresimServer/");
        }

        [EndpointFact("Mono's client refuses NetNamedPipeBinding (InvalidOperationException: Channel type IDuplexSessionChannel is not supported)")]
        public void WcfPipeEndpoint()
        {
            // The pipe address carries no port, but StartServer still reads one.
            RunWcf("-S:WCFPIPE", FreePort(), new NetNamedPipeBinding(NetNamedPipeSecurityMode.None), "net.pipe://localhost/FlaresimServer/");
        }

        [EndpointFact("NamedPipeServerStream refuses message mode (PlatformNotSupportedException: Message transmission mode is not supported on this platform)")]
        public void NamedPipeEndpoint()
        {
            Thread server = StartServer("-S", FreePort());
            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", "FlaresimServer", PipeDirection.InOut))
            {
                // Connect(200) throws a TimeoutException while the pipe is absent, which Reach
                // retries.
                Reach(server, () => pipe.Connect(200));
                ClientSequence(new PipeClient(pipe));
            }
            // StopServer ends the server thread; 20 s is the limit for that.
            Assert.True(server.Join(20000));
        }

        // New case, open a case file, read and set a value, save, add and run (both refused by the licence), last error, stop.
        static void ClientSequence(IServerClient client)
        {
            string folder = Path.Combine(Path.GetTempPath(), "FlaresimServerTest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string caseFile = Path.Combine(folder, "ServerCase.fsw");
            // The application folder path may hold backslashes, so it is converted to this
            // platform's separator.
            File.Copy((fswFlaresim.AppFolderPath + globals.FSWAppFolder).Replace('\\', Path.DirectorySeparatorChar) + "Serverdefault.fsw", caseFile);

            Assert.StartsWith("OK:", client.CaseAction("NEWCASE", "", "", ""));
            string opened = client.CaseAction("OPEN", "", caseFile, "");
            Assert.StartsWith("OK:", opened);
            string key = opened.Substring(3);

            Assert.Equal("OK:400", client.Action("GETVALUE", key, "CalcOpt", "Stack Max. Length"));
            Assert.Equal("OK:", client.Action("SETVALUE", key, "CalcOpt", "Stack Max. Length|300"));
            Assert.Equal("OK:300", client.Action("GETVALUE", key, "CalcOpt", "Stack Max. Length"));

            string saved = Path.Combine(folder, "Saved.fsw");
            // SAVE answers with the part of the key before '|'.
            Assert.Equal("OK:" + key.Split('|')[0], client.CaseAction("SAVE", key, saved, ""));
            Assert.Contains(">300</MaximumStackLength>", File.ReadAllText(saved));

            Assert.Equal("A valid Flaresim license is required to add objects.", client.Action("ADD", key, "Stack", ""));
            // RUN still answers "OK:", but the licence refusal is kept for GetLastError.
            Assert.StartsWith("OK:", client.CaseAction("RUN", key, "", ""));
            Assert.Equal("A valid Flaresim license is required to run.", client.GetLastError());
            client.StopServer();
            Directory.Delete(folder, true);
        }

        // Sets what Main sets from -S and -P, then runs StartServer on its own thread as Main does.
        static Thread StartServer(string option, int port)
        {
            FlaresimStart.BehindLicence();
            Type main = typeof(fswFlaresim);
            main.GetField("_serverMode", Any).SetValue(null, true);
            main.GetField("_serverOption", Any).SetValue(null, option);
            main.GetField("_serverPort", Any).SetValue(null, "-P:" + port);
            fswFlaresim.KillServer = false;
            fsexFlaresimException.LogFlag = true;
            // Errors go to the log rather than to a modal dialog, which would block the server
            // thread.
            fsexFlaresimException.DialogFlag = false;

            _serverFailure = null;
            Thread server = new Thread(() =>
            {
                try
                {
                    main.GetMethod("StartServer", Any).Invoke(null, null);
                }
                catch (TargetInvocationException e)
                {
                    // Invoke wraps the server's exception; its inner exception is kept so Reach
                    // can report it.
                    _serverFailure = e.InnerException;
                }
            });
            server.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the test process alive if the server never stops.
            server.IsBackground = true;
            server.Start();
            return server;
        }

        static void RunWcf(string option, int port, Binding binding, string address)
        {
            Thread server = StartServer(option, port);
            ChannelFactory<IServerClient> factory = new ChannelFactory<IServerClient>(binding, new EndpointAddress(address));
            IServerClient client = null;
            Reach(server, () =>
            {
                client = factory.CreateChannel();
                // SetLogging is the first call on the channel, so it is the one that waits for the
                // listener.
                client.SetLogging(true);
            });
            ClientSequence(client);
            Assert.True(server.Join(20000));
            // Abort drops the channels without a closing exchange with the server that has already
            // stopped.
            factory.Abort();
        }

        // Tries to reach the server until it listens; fails with the server's own error once its thread has ended.
        static void Reach(Thread server, Action connect)
        {
            // Retries up to 100 times at 200 ms (about 20 s); after that, or for any other
            // exception, the error propagates.
            for (int i = 0; ; i++)
            {
                if (!server.IsAlive)
                    throw new InvalidOperationException("The server did not start", _serverFailure);
                try
                {
                    connect();
                    return;
                }
                catch (Exception e) when (i < 100 && (e is EndpointNotFoundException || e is TimeoutException))
                {
                    Thread.Sleep(200);
                }
            }
        }

        static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // The server object every WCF session gets, called directly.
        sealed class InProcessClient : IServerClient
        {
            readonly FlaresimServer _server;
            public InProcessClient(FlaresimServer server) { _server = server; }
            public string CaseAction(string Action, string CaseKey, string CaseName, string parameter) { return _server.CaseAction(Action, CaseKey, CaseName, parameter); }
            public string Action(string Action, string CaseKey, string ObjectType, string Parameters) { return _server.Action(Action, CaseKey, ObjectType, Parameters); }
            public void SetLogging(bool Active) { _server.SetLogging(Active); }
            public string GetLastError() { return _server.GetLastError(); }
            public void StopServer() { _server.StopServer(); }
        }

        // The named pipe's text commands: one line each, fields joined by '+', empty fields left out.
        sealed class PipeClient : IServerClient
        {
            readonly StreamReader _reader;
            readonly StreamWriter _writer;
            public PipeClient(Stream pipe) { _reader = new StreamReader(pipe); _writer = new StreamWriter(pipe); }

            string Send(params string[] fields)
            {
                // Empty fields are left out, so NEWCASE with no arguments is sent as
                // "caseaction+NEWCASE".
                _writer.WriteLine(string.Join("+", fields.Where(f => f != "")));
                _writer.Flush();
                return _reader.ReadLine();
            }

            public string CaseAction(string Action, string CaseKey, string CaseName, string parameter) { return Send("caseaction", Action, CaseKey, CaseName, parameter); }
            public string Action(string Action, string CaseKey, string ObjectType, string Parameters) { return Send("action", Action, CaseKey, ObjectType, Parameters); }
            /// <summary>
            /// bool.ToString sends "True" or "False".
            /// </summary>
            public void SetLogging(bool Active) { Send("setlogging", Active.ToString()); }
            public string GetLastError() { return Send("getlasterror"); }
            public void StopServer() { Send("stop"); }
        }
    }
}
