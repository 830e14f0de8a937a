/*
 * Posts each command-line argument through one shared manager and prints its reply or a connection
 * failure.
 */
using System;
using GrepolisBotRepair;

namespace Post
{
    static class Program
    {
        static void Main(string[] args)
        {
            var manager = new GalvidorRequestManager();
            foreach (string json in args)
            {
                // Clears the previous reply and failure flag first, so a failed post never prints
                // an older answer.
                manager.resetResponse();
                manager.httpPostRequest(json);
                Console.WriteLine(manager.checkIfUnableToConnect() ? "unable to connect" : manager.getResponse());
            }
        }
    }
}
