/*
 * Forwards each COM call to the WCF channel in com, turning COM variants into the object-array
 * shapes the service contract takes and every failure into a COMException. Service faults pass on
 * their message alone. A dropped connection runs InicializaServer to rebuild the channel and log
 * in again. After that, AS_GetRecords, AS_DataRequest, AS_GetProviderNames, AS_GetParams,
 * AS_RowRequest, BuscarFechaServidor, ActualizarSalidas, BuscarPathProgramaArreglo and
 * AsignaEmpresa send the call once more, while the others only report the failure. FaultException
 * derives from CommunicationException, so it must be caught first; otherwise a service-side fault
 * would trigger a reconnect.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;

namespace KEdIndicBD
{
    public partial class KEdIndic
    {
        #region Interfaces Métodos
        /// <summary>
        /// Applies a client delta through the service; ErrorCount and OwnerData come back as the
        /// service's out and ref values.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object vResult;
            try
            {
                vResult =  com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result is returned as DBNull.Value, which COM interop marshals as a null
                // variant rather than an empty one.
                if (vResult == null) return DBNull.Value;
                return vResult;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // The delta may have run before the connection dropped, so it is not sent
                // again: the session is restored and the caller is told the call failed.
                InicializaServer();
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
            catch (TimeoutException ex)
            {
                // Type name and SessionExpiredMessage are joined with no separator, so the text
                // reads as one run-on string.
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Fetches records after normalizing the COM arguments: a null CommandText becomes an empty
        /// string, and Params is always sent as an object array.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            object[] pParams;
            object pData;
            if (CommandText == null) CommandText = "";

            // Replacing DBNull with an empty string first makes the wrapping below send {""}
            // instead of a DBNull element.
            if (Params is DBNull)
                Params = "";

            // Example: an existing object array is sent as is, a single value 5 becomes {5},
            // DBNull becomes {""}, and null becomes {null}.
            if (Params is object[])
                pParams = (object[])Params;
            else
            {
                pParams = new object[1];
                pParams[0] = Params;
            }

            try
            {
                pData = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pParams, ref OwnerData);
                // Params is reset to an empty string after the call, so whatever the service wrote
                // back into pParams is not returned to the caller.
                Params = "";
                return pData;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The repeated call sits outside the try, so if it fails too, its exception
                // reaches the caller as thrown, not wrapped in a COMException; the same holds for
                // every retry below.
                InicializaServer();
                pData = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pParams, ref OwnerData);
                Params = "";
                return pData;
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Sends Data as an object array: any value other than DBNull is cast to object[], and
        /// DBNull becomes the one-element array {""}.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] pData;
            // The cast runs before the try, so a value that is not an object array escapes as an
            // unwrapped InvalidCastException; null passes the check and is sent as a null array.
            if (!(Data is DBNull))
                pData = (object[])Data;
            else
            {
                pData = new object[1];
                pData[0] = "";
            }

            try
            {
                return com.AS_DataRequest(ProviderName, pData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // After the reconnect, the same pData is sent once more on the new channel.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, pData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Lists the service's provider names; a dropped connection leads to one repeat of the
        /// request after logging in again.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// OwnerData is passed by ref straight through, so the caller gets whatever value the
        /// service returns in it, on the first call or the retry.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Row and RequestType go to the service unchanged; only OwnerData and the result come
        /// back.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Unlike in AS_GetRecords, Params is passed by ref directly, so the Params the service
        /// returns reaches the caller instead of being reset.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // The command may have run before the connection dropped, so it is not sent
                // again: the session is restored and the caller is told the call failed.
                InicializaServer();
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        #endregion

        #region Procedimientos Almacenados
        /// <summary>
        /// Logs in on the current channel, storing p_data_in first so InicializaServer can later
        /// replay the same login from inside any other call.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                // The cast is inside the try, so an input that is not an array ends as a
                // COMException with the InvalidCastException message, and g_data_in has already
                // been overwritten.
                object[] p_data_in_array = (object[])p_data_in;
                object[] p_data_out_array;
                // The service's result is returned unchanged; InicializaServer treats any nonzero
                // value as a failed login.
                int vResult = com.ProgramLogin(p_data_in_array, out p_data_out_array, out p_txtError);
                p_data_out = p_data_out_array;
                return vResult;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // No reconnect is tried here on any failure, as InicializaServer itself calls this
                // method; each exception becomes a COMException with its message only.
                throw new COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.Message);
            }

        }
        /// <summary>
        /// Sends a generic request; a DBNull input becomes {""}, and any other value is cast to
        /// object[] before the try, so a wrong type escapes as an unwrapped InvalidCastException.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] vDataIN;
            if (pDataIN is DBNull)
            {
                vDataIN = new object[1];
                vDataIN[0] = "";
            }
            else vDataIN = (object[])pDataIN;

            object[] vDataOUT;
            int pResult;
            try
            {
                pResult = com.Generic(vDataIN, out vDataOUT);
                pDataOUT = vDataOUT;
                return pResult;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // The request may have run before the connection dropped, so it is not sent
                // again: the session is restored and the caller is told the call failed.
                InicializaServer();
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Returns the service's date, repeating the request once on the new channel after a
        /// reconnect.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.BuscarFechaServidor();
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Unlike AS_Execute, this call is sent again on the new channel after a reconnect.
        /// </summary>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                com.ActualizarSalidas(pStCodProg);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// The input is cast inside the try, so a wrong type becomes a COMException through the
        /// last catch; after a reconnect the cast and the call are repeated and pDataOUT is filled
        /// from the second reply.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            object[] vArrPrograma;
            object[] vDataOUT;
            try
            {
                vArrPrograma = (object[])pArrPrograma;
                com.BuscarPathProgramaArreglo(vArrPrograma, pStParams, pStTipUsua, pStCodUsua, out vDataOUT);
                pDataOUT = vDataOUT;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                vArrPrograma = (object[])pArrPrograma;
                com.BuscarPathProgramaArreglo(vArrPrograma, pStParams, pStTipUsua, pStCodUsua, out vDataOUT);
                pDataOUT = vDataOUT;

            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// The input is cast inside the try, so an input that is not an array ends as a
        /// COMException; the service's integer is returned unchanged.
        /// </summary>
        public int GenerarRMT(object pDataIN)
        {
            object[] vDataIN;
            try
            {
                vDataIN = (object[])pDataIN;
                return com.GenerarRMT(vDataIN);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // The generation may have run before the connection dropped, so it is not sent
                // again: the session is restored and the caller is told the call failed.
                InicializaServer();
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// After a reconnect the assignment is sent again; InicializaServer replays only the login,
        /// not any earlier AsignaEmpresa call.
        /// </summary>
        public void AsignaEmpresa(object pDataIN)
        {
            object[] vDataIN;
            try
            {
                vDataIN = (object[])pDataIN;
                com.AsignaEmpresa(vDataIN);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                vDataIN = (object[])pDataIN;
                com.AsignaEmpresa(vDataIN);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Returns the service's integer result, with its output array in pDataOUT; the input cast
        /// is inside the try, so a wrong type ends as a COMException.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            object[] vDataIN;
            int pResult;
            object[] vDataOUT;
            try
            {
                vDataIN = (object[])pDataIN;
                // pStError is an out parameter, so each path must assign it before returning; the
                // call fills it from the service.
                pResult = com.EjecutarSQL(vDataIN, out vDataOUT, out pStError);
                pDataOUT = vDataOUT;
                return pResult;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // The statement may have run before the connection dropped, so it is not sent
                // again: the session is restored and the caller is told the call failed.
                InicializaServer();
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + SessionExpiredMessage);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        #endregion
    }
}
