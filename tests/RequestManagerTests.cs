/*
 * Tests the request manager against a Python stub server started for each test, because xUnit
 * builds a new instance per test. The stub's port is set as the default web proxy, so the
 * manager's posts reach the stub, which echoes each body under a received key.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using GrepolisBotRepair;
using Xunit;

namespace Tests
{
    public class RequestManagerTests : IDisposable
    {
        private readonly Process botserver;
        private readonly GalvidorRequestManager manager = new GalvidorRequestManager();

        public RequestManagerTests()
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/botserver.py");
            this.botserver = Process.Start(new ProcessStartInfo("python3", script + " 0") { UseShellExecute = false, RedirectStandardOutput = true });
            // Takes the fourth space-separated word of the stub's first output line as its port.
            string port = this.botserver.StandardOutput.ReadLine().Split(' ')[3];
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        public void Dispose()
        {
            // Skips stopping a server that a test already killed.
            if (!this.botserver.HasExited)
            {
                this.botserver.Kill();
            }
        }

        [Fact]
        public void PostsAndKeepsEachReply()
        {
            this.manager.httpPostRequest("{\"cmd\":\"ping\"}");
            Assert.Equal("{\"received\": {\"cmd\":\"ping\"}}", this.manager.getResponse());
            this.manager.httpPostRequest("[1,2]");
            Assert.Equal("{\"received\": [1,2]}", this.manager.getResponse());
        }

        [Fact]
        public void UnreachableServerSetsTheFlagAndKeepsTheReply()
        {
            this.manager.httpPostRequest("[1]");
            this.botserver.Kill();
            this.botserver.WaitForExit();
            // With the stub gone this post fails, which should set the flag but leave the last
            // good reply in place.
            this.manager.httpPostRequest("[2]");
            Assert.True(this.manager.checkIfUnableToConnect());
            Assert.Equal("{\"received\": [1]}", this.manager.getResponse());
            // Resetting restores the none placeholder and clears the flag.
            this.manager.resetResponse();
            Assert.Equal("none", this.manager.getResponse());
            Assert.False(this.manager.checkIfUnableToConnect());
        }
    }
}
