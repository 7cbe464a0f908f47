using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ServiceModel;

namespace ObsaTec.DBConnectNew
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public sealed class getAgeCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public getAgeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[global::App.Constants.ReadInt32(14026)];
            }
        }
    }

    [MessageContract(IsWrapped = false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public sealed class getAgeRequest
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string name1;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string name2;

        public getAgeRequest()
        {
        }

        public getAgeRequest(string name, string name1, string name2)
        {
            this.name = name;
            this.name1 = name1;
            this.name2 = name2;
        }
    }

    [MessageContract(IsWrapped = false)]
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public sealed class getAgeResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string getAgeReturn;

        public getAgeResponse()
        {
        }

        public getAgeResponse(string getAgeReturn)
        {
            this.getAgeReturn = getAgeReturn;
        }
    }
}
