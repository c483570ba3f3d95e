using System;
using System.Collections.Generic;
using System.Linq;

namespace Flaresim
{
    //The Flaresim named pipes server
    //keeps server instances waiting on the pipe and adds one each time a client connects.
    class FlaresimNPServer : IDisposable
    {
        private readonly string pipeName;
        private readonly int maxNumberOfServerInstances;
        private readonly List<FlaresimNPServerInstance> servers = new List<FlaresimNPServerInstance>();
        /// <summary>
        /// This is set and checked under the servers lock, so no instance is added once Dispose has
        /// run.
        /// </summary>
        private bool disposeFlag = false;


        //Start initialNumberOfServerInstances instances listening at Pipe-String pipeName
        public FlaresimNPServer(string pipeName, int maxNumberOfServerInstances, int initialNumberOfServerInstances)
        {
            this.pipeName = pipeName;
            this.maxNumberOfServerInstances = maxNumberOfServerInstances;

            // Later instances are added through each instance's event, up to
            // maxNumberOfServerInstances.
            for (int i = 0; i < initialNumberOfServerInstances; i++)
            {
                NewServerInstance();
            }
        }

        public void Dispose()
        {
            // This is the same lock NewServerInstance takes, so disposal and adding cannot
            // interleave.
            lock (servers)
            {
                disposeFlag = true;
                foreach (FlaresimNPServerInstance server in servers)
                {
                    server.Dispose();
                }
                servers.Clear();
            }
        }


        private void NewServerInstance()
        {
            lock (servers)
            {
                if (disposeFlag)
                    return;

                //Release instances whose client has gone, so their places can be reused
                foreach (FlaresimNPServerInstance done in servers.Where(s => s.TaskCommunication != null && s.TaskCommunication.IsCompleted).ToList())
                {
                    done.Dispose();
                    servers.Remove(done);
                }

                // Completed instances were removed above, so only live ones count against the cap.
                // At the cap, no new listener is added.
                if (servers.Count < maxNumberOfServerInstances)
                {
                    FlaresimNPServerInstance server = new FlaresimNPServerInstance(this, pipeName, maxNumberOfServerInstances);
                    // The handler calls back into this method. C# lock is reentrant, so a call on
                    // the same thread does not deadlock.
                    server.newServerInstanceEvent += (s, e) => NewServerInstance();
                    servers.Add(server);
                }
            }
        }
    }
}
