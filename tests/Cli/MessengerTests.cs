using System;
using System.Runtime.InteropServices;
using Rentevia.UI.WPF.Messaging;
using Xunit;

namespace Rentevia.Tests.Cli
{
    public class MessengerTests
    {
        private sealed class EchoServer : AbstractPipeServer
        {
            public EchoServer(string pipeName) : base(pipeName, 2)
            {
            }

            protected override IntPtr GetAnswerToRequest(IntPtr requestCStringPtr)
            {
                return MessengerDll.pipe_allocCopy("echo: " + Marshal.PtrToStringUni(requestCStringPtr));
            }
        }

        [Fact]
        public void ClientGetsTheServersAnswerAndFailsWithoutServer()
        {
            var pipeName = "test-" + Guid.NewGuid().ToString("N");
            var client = new PipeClient(pipeName);
            Assert.False(client.IsServerAvailable());
            Assert.Equal(2u, Assert.Throws<PipeException>(() => client.Send("x")).Code);

            var server = new EchoServer(pipeName);
            server.StartListeningAsync();

            Assert.True(client.IsServerAvailable());
            Assert.Equal("echo: grüße € 𝄞", client.Send("grüße € 𝄞"));
            GC.KeepAlive(server);
        }
    }
}
