/*
 * Reports whether the process runs in a PTS environment by reading the DELFI_PTS environment
 * variable. Only the exact uppercase value "TRUE" counts, and any failure reading it is printed to
 * the console and gives false.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Flaresim
{
    internal class DelfiAuthentication
    {
        public DelfiAuthentication()
        {
        }

        public bool IsPTSEnvironment()
        {
            bool isPTS = false;
            try
            {
                string isDelfiPTS = System.Environment.GetEnvironmentVariable("DELFI_PTS");
                isPTS = !String.IsNullOrEmpty(isDelfiPTS) && isDelfiPTS == "TRUE";
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return isPTS;
        }

    }

}
