/*
 * Wraps one ageServicePortTypeClient, created in the constructor, and hands out that same instance
 * on every GetClient call.
 */
namespace ObsaTec.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using ObsaTec.DBConnectNew;

    
    
    /// <summary>
    /// Implementation of DBConnection
    /// </summary>
    public sealed class DBConnection
    {
        /// <summary>
        /// Initializes a new instance of the DBConnection class.
        /// </summary>
        public DBConnection()
        {
            this.client = new ObsaTec.DBConnectNew.ageServicePortTypeClient();
        }

        
        /// <summary>
        /// Implementation of GetClient
        /// </summary>
        /// <returns>Return value of GetClient</returns>
        public ageServicePortTypeClient GetClient()
        {
            // No new client is made here, so closing the returned client affects every caller that
            // obtained it from this DBConnection.
            return this.client;
        }

        private ageServicePortTypeClient client;
    }
}
