/*
 * Exposes a session-bound WCF service to COM callers through a single channel held in com.
 * Set_Appserver builds the channel and ProgramLogin opens the session on it. InicializaServer
 * repeats both from stored values when a call wrapper sees a dropped connection.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;

namespace KEdIndicBD
{
    [Guid("7E9E4C64-A30A-4B42-98C7-E6F23F28CF74")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ProgId("KEdIndicBD.KEdIndic")]
    public partial class KEdIndic : Midas.IAppServer, IKEdIndic, IDisposable
    {

        #region Global
        private string SessionExpiredMessage = "Su Sesión ha expirado, por favor ingrese nuevamente";
        KEdIndicBD.ServiceReference.IKEdIndicWCF com = null;
        /// <summary>
        /// These fields keep the connection values and the last login's input and output so
        /// InicializaServer can replay them; each reconnect overwrites g_data_out and g_Txterror.
        /// </summary>
        object g_data_in;
        object g_data_out;
        string g_Txterror;
        string g_valueA;
        string g_valueB;
        #endregion

        #region Constructor
        public KEdIndic() { }
        #endregion

        #region Reintentos Llamadas Métodos

        /// <summary>
        /// Replays the stored Set_Appserver and ProgramLogin arguments, so it can only restore a
        /// session after both have run once; a nonzero login result becomes a COMException carrying
        /// the service's error text.
        /// </summary>
        private void InicializaServer()
        {
            this.Set_Appserver(g_valueA, g_valueB);
            if (this.ProgramLogin(g_data_in, out g_data_out, out g_Txterror) != 0)
                throw new COMException(g_Txterror);
        }

        #endregion

        #region Varios
        public void Set_Appserver(string valueA, string valueB)
        {
            g_valueA = valueA;
            g_valueB = valueB;
            // Releases the old channel before replacing it; the session-bound service state
            // lives on the new channel only after ProgramLogin.
            this.Dispose();
            // The channel comes from the wrapper's Channel property; Dispose casts it to
            // IClientChannel, as WCF channel proxies implement that interface.
            this.com = new KactusDiscovery.ServiceWrapper<ServiceReference.IKEdIndicWCF>(valueA, valueB).Channel;
        }

        public void Dispose()
        {
            if (this.com != null)
            {
                // Closing a faulted channel throws, so a faulted channel is aborted instead.
                if (((IClientChannel)this.com).State == CommunicationState.Faulted)
                    ((IClientChannel)this.com).Abort();
                else ((IClientChannel)this.com).Close();
            }
        }
        #endregion
    }
}
