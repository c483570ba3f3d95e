/*
 * Serves one client connection on a named pipe, passing text commands, one per line, to its own
 * FlaresimServer and writing one reply line for each. The constructor creates the server object
 * and the pipe, then starts an asynchronous wait. OnConnected ends that wait, raises
 * newServerInstanceEvent and starts Communication on a task. Communication reads requests until
 * the client closes the pipe, and ProcessInstruction splits each request on '+' and dispatches it
 * by its first word. Dispose sets disposeFlag, which OnConnected checks before touching the
 * stream.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    //The Flaresim named pipes server instance
    //it hosts automation server instances and processes requests.
    class FlaresimNPServerInstance : IDisposable
    {

        private NamedPipeServerStream serverStream;


        public System.Threading.Tasks.Task TaskCommunication { get; private set; }


        private bool disposeFlag = false;
        private FlaresimServer _server;

        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check even when
        /// nobody has subscribed.
        /// </summary>
        public event EventHandler newServerInstanceEvent = new EventHandler((a, b) => { });

        public event EventHandler<PipeMsgEventArgs> newRequestEvent = new EventHandler<PipeMsgEventArgs>((a, b) => { });


        //Start listening for incoming requests at Pipe-String pipeName
        public FlaresimNPServerInstance(FlaresimNPServer FSMServer, string pipeName, int maxNumberOfServerInstances)
        {
            //Create a new FlaresimServer instance
            _server = new FlaresimServer();

            // The Asynchronous option lets BeginWaitForConnection return at once.
            // maxNumberOfServerInstances caps how many server streams can share pipeName.
            serverStream = new NamedPipeServerStream(pipeName, PipeDirection.InOut, maxNumberOfServerInstances, PipeTransmissionMode.Message, PipeOptions.Asynchronous);
            serverStream.BeginWaitForConnection(OnConnected, null);
        }

        /// <summary>
        /// Marks the instance as disposed before closing the stream, because closing it can
        /// complete the pending wait and run OnConnected.
        /// </summary>
        public void Dispose()
        {
            disposeFlag = true;
            if (_server != null)
            {
                _server.Dispose();
                _server = null;
            }

            serverStream.Dispose();
        }



        private void OnConnected(IAsyncResult result)
        {
            // Skips EndWaitForConnection when the callback runs after Dispose, since the stream is
            // then already disposed.
            if (!disposeFlag)
            {

                //Connection established, end waiting
                serverStream.EndWaitForConnection(result);

                newServerInstanceEvent(this, EventArgs.Empty);            

                new fsexFlaresimException(string.Format("Connection {0} opened at {1}", _server.LockCode , DateTime.Now.ToString()));

                //Create and start a new task for communication with the client
                TaskCommunication = Task.Factory.StartNew(Communication);
            }
        }


        /// <summary>
        /// Disposing the reader and writer when the loop ends also disposes serverStream, because
        /// neither is created with leaveOpen.
        /// </summary>
        private void Communication()
        {
            using (StreamReader tr = new StreamReader(serverStream))
            using (StreamWriter tw = new StreamWriter(serverStream))
            {   //Loop to read instructions and write results until connnection is broken

                // EndOfStream blocks until the client sends more data or closes its end, so the
                // loop ends only when the connection goes away.
                while (!tr.EndOfStream)
                {

                    string readStream = tr.ReadLine();

                    if (readStream != null)
                    {
                        string response = ProcessInstruction(readStream);

                        tw.WriteLine(response);
                        // Flush sends each reply at once; without it the reply could sit in the
                        // writer's buffer while the client waits.
                        tw.Flush();
                    }
                }
            }

            new fsexFlaresimException(string.Format("Connection {0} closed at {1}", _server.LockCode, DateTime.Now.ToString()));
        }


        /// <summary>
        /// Any input that starts with "stop" in any letter case, such as "STOP" or "stopnow", shuts
        /// the server down and clears _server.
        /// </summary>
        public string ProcessInstruction(string Input)
        {
            if (Input.ToLower().StartsWith("stop"))
            {
                _server.StopServer();
                _server = null;

                return string.Format("Flaresim server shut down requested at {0}", DateTime.Now.ToString());
                              
            }
            else
            {

                //Inputs are in form ACTION + CaseNo + CASEBASE + ACTIONPARAM 
                //e.g. Run+1+1+1,Getvalue+2+2+CasePath.Tip.Revtext
                char[] delimiterChars = { '+' };
                // Empty parts are kept, so "action+a++b" has four parts. A value that contains '+'
                // is split into extra parts, which changes the count the cases below test.
                string[] Strings = Input.Split(delimiterChars);
                
                switch (Strings[0].ToLower())
                {
                    case "getlasterror":
                        return _server.GetLastError();


                    case "setlogging":
                        // Any second part other than "false", in any case, turns logging on; for
                        // example, "setlogging+no" enables it.
                        if (Strings.Count() == 2)
                        {
                            if (Strings[1].ToLower() == "false")
                            {
                                _server.SetLogging(false);
                            }
                            else
                            {
                                _server.SetLogging(true);
                            }                          
                            
                            return "Logging set";
                        }
                        return "Wrong number of parameters";

                    case "caseaction":           
                        // The part count decides which CaseAction slots are filled, with empty
                        // strings padding the rest. With three parts, run, close, getfirstmessage
                        // and getnextmessage put the third part in the second slot; any other
                        // action puts it in the third, so "caseaction+x+7" calls CaseAction("x",
                        // "", "7", "").
                        if (Strings.Count() == 2)
                        {
                            return _server.CaseAction(Strings[1], "", "", "");
                        }                     
                        else if (Strings.Count() == 3)
                        {
                            if (Strings[1].ToLower() == "run" || Strings[1].ToLower() == "close")
                            {
                                return _server.CaseAction(Strings[1], Strings[2], "", "");
                            }
                            else if (Strings[1].ToLower() == "getfirstmessage" || Strings[1].ToLower() == "getnextmessage")
                            {
                                return _server.CaseAction(Strings[1], Strings[2], "", "");
                            }

                            return _server.CaseAction(Strings[1], "", Strings[2], "");
                        }                     
                        else if (Strings.Count() == 4)
                        {
                            return _server.CaseAction(Strings[1], Strings[2], Strings[3], "");
                        }
                        else if (Strings.Count() == 5)
                        {
                            return _server.CaseAction(Strings[1], Strings[2], Strings[3], Strings[4]);
                        }
                        return "Error:Wrong number of parameters";

                    case "action":

                        // Only requests with four or five parts reach Action, and a missing fourth
                        // parameter is passed as an empty string.
                        switch (Strings.Count())
                        {
        
                            case 4:
                                return _server.Action(Strings[1], Strings[2], Strings[3], "");
                            case 5:
                                return _server.Action(Strings[1], Strings[2], Strings[3], Strings[4]);
                       
                        }
                        return "Wrong number of parameters";

                    default:
                        return "Unprocessed";
                }
            }
         }


    }
}
