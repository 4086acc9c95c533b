/*
 * A COM-visible contract with a fixed GUID that lists the login, request and SQL calls KEdIndic
 * exposes to COM clients.
 */
using System.Runtime.InteropServices;

namespace KEdIndicBD
{

    /// <summary>
    /// COM clients bind to this GUID, so changing it breaks clients already built against the
    /// interface.
    /// </summary>
    [Guid("542BA2A0-151D-47DF-A6B2-7FDBB004F22C")]
    [ComVisible(true)]
    public interface IKEdIndic
    {
        void Set_Appserver(string valueA, string valueB);
        /// <summary>
        /// Inputs are typed object so COM variants can pass in; the implementation casts them to
        /// object arrays for the service.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        System.DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }

}
