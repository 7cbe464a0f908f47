namespace ObsaTec.DBConnectNew
{
    using System;
    using System.ServiceModel;

    /// <summary>
    /// Client for ageServicePortType. Silverlight read the endpoint from ServiceReferences.ClientConfig,
    /// which is not in the build: it comes from ServiceAddress instead.
    /// </summary>
    public sealed class ageServicePortTypeClient : ClientBase<ageServicePortType>
    {
        /// <summary>
        /// The age service's address, on this machine.
        /// </summary>
        public static string ServiceAddress = "http://localhost:8080/ageService";

        public ageServicePortTypeClient()
            : base(new BasicHttpBinding(), new EndpointAddress(ServiceAddress))
        {
        }

        public event EventHandler<getAgeCompletedEventArgs> getAgeCompleted;

        /// <summary>
        /// Sends the request and raises getAgeCompleted with the reply or the error.
        /// </summary>
        public void getAgeAsync(string name, string name1, string name2)
        {
            this.InvokeAsync(this.OnBegingetAge, new object[] { name, name1, name2 }, this.OnEndgetAge, this.OngetAgeCompleted, null);
        }

        private IAsyncResult OnBegingetAge(object[] inValues, AsyncCallback callback, object asyncState)
        {
            getAgeRequest request = new getAgeRequest((string)inValues[0], (string)inValues[1], (string)inValues[2]);
            return this.Channel.BegingetAge(request, callback, asyncState);
        }

        private object[] OnEndgetAge(IAsyncResult result)
        {
            return new object[] { this.Channel.EndgetAge(result).getAgeReturn };
        }

        private void OngetAgeCompleted(object state)
        {
            InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
            if (this.getAgeCompleted != null)
            {
                this.getAgeCompleted(this, new getAgeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
