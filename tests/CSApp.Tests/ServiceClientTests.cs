/*
 * Checks that a failed connection reaches getAgeCompleted with a non-null Error, and that the call
 * neither throws nor hangs. It points the static ageServicePortTypeClient.ServiceAddress at a
 * local port that nobody listens on. It calls getAgeAsync on the client from
 * DBConnection.GetClient, then puts the old address back.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ObsaTec.DBConnectNew;
using ObsaTec.Views;
using Xunit;

namespace CSApp.Tests
{
    public class ServiceClientTests
    {
        [Fact]
        public async Task AClosedPortOnThisMachineRaisesCompletedWithTheError()
        {
            // Port 0 lets the system pick a free port. Stopping the listener at once leaves that
            // port closed, so the connection is refused.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string address = ageServicePortTypeClient.ServiceAddress;
            ageServicePortTypeClient.ServiceAddress = "http://127.0.0.1:" + port + "/ageService";
            try
            {
                TaskCompletionSource<getAgeCompletedEventArgs> completed = new TaskCompletionSource<getAgeCompletedEventArgs>();
                DBConnection connection = new DBConnection();
                connection.GetClient().getAgeCompleted += (sender, e) => completed.TrySetResult(e);

                connection.GetClient().getAgeAsync("anna", "0", "ID");

                // The 60-second delay bounds the wait: if the delay finishes first, Assert.Same
                // fails instead of the test hanging.
                Task finished = await Task.WhenAny(completed.Task, Task.Delay(TimeSpan.FromSeconds(60)));
                Assert.Same(completed.Task, finished);
                Assert.NotNull((await completed.Task).Error);
            }
            finally
            {
                // The address is static, so it is restored in finally to keep the change from
                // reaching other tests even when an assertion fails.
                ageServicePortTypeClient.ServiceAddress = address;
            }
        }
    }
}
