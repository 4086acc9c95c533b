// Stand-in for the application server: the WCF service of the contract in
// src/ServiceReference/IKEdIndicWCF.cs, over net.tcp on this machine, so that KEdIndic and its
// callers can run. Each answer is worked out from the call's inputs and the session's state; it
// runs no database and no program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using KEdIndicBD.ServiceReference;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServerService : IKEdIndicWCF
    {
        /// <summary>Opens the service at net.tcp://127.0.0.1:{port}/KEdIndicWCF.</summary>
        public static ServiceHost Open(int port)
        {
            var host = new ServiceHost(typeof(AppServerService));
            host.AddServiceEndpoint(typeof(IKEdIndicWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://127.0.0.1:" + port + "/KEdIndicWCF");
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            Open(int.Parse(args[0]));
            Console.WriteLine("AppServer listening on net.tcp://127.0.0.1:" + args[0] + "/KEdIndicWCF");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        class Provider { public object Data; public string Command; }

        string user, company;
        readonly Dictionary<string, Provider> providers = new Dictionary<string, Provider>();

        static void Log(string operation, params object[] arguments)
        {
            Console.WriteLine(operation + "(" + string.Join(", ", arguments.Select(a => a is object[] ? "[" + string.Join(", ", (object[])a) + "]" : a)) + ")");
        }

        /// <summary>Logs the call and refuses it when no login succeeded in this session.</summary>
        void Call(string operation, params object[] arguments)
        {
            Log(operation, arguments);
            if (user == null) throw new FaultException("No hay sesión: ingrese primero con ProgramLogin");
        }

        Provider Get(string name)
        {
            Provider provider;
            if (!providers.TryGetValue(name, out provider)) providers[name] = provider = new Provider();
            return provider;
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string name = pDataIN != null && pDataIN.Length > 0 ? pDataIN[0] as string : null;
            Log("ProgramLogin", name);
            if (string.IsNullOrEmpty(name))
            {
                pDataOUT = new object[0];
                pStError = "Falta el usuario";
                return 1;
            }
            user = name;
            pDataOUT = new object[] { user, OperationContext.Current.SessionId };
            pStError = "";
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Call("AsignaEmpresa", pDataIN);
            company = (string)pDataIN[0];
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Call("Generic", pDataIN);
            pDataOUT = new object[] { user, company }.Concat(pDataIN).ToArray();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Call("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Call("ActualizarSalidas", pStCodProg);
            Console.WriteLine("  exit of " + pStCodProg + " recorded for " + user);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Call("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Programas");
            pDataOUT = pArrPrograma.Select(code => (object)(Path.Combine(folder, code + ".exe") + " " + pStParams)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Call("GenerarRMT", pDataIN);
            return pDataIN.Length;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Call("EjecutarSQL", pDataIN);
            string statement = pDataIN[0] as string;
            if (string.IsNullOrEmpty(statement))
            {
                pDataOUT = new object[0];
                pStError = "La sentencia SQL está vacía";
                return 1;
            }
            pDataOUT = new object[] { statement, pDataIN.Length - 1 };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Call("AS_ApplyUpdates", ProviderName, Delta, MaxErrors);
            Get(ProviderName).Data = Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Call("AS_GetRecords", ProviderName, Count, Options, CommandText, Params);
            Provider provider;
            providers.TryGetValue(ProviderName, out provider);
            object data = provider == null ? null : provider.Data;
            RecsOut = data == null ? 0 : 1;
            return data;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Call("AS_DataRequest", ProviderName, Data);
            return Data.Length;
        }

        public object AS_GetProviderNames()
        {
            Call("AS_GetProviderNames");
            return string.Join(",", providers.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Call("AS_GetParams", ProviderName);
            Provider provider;
            return providers.TryGetValue(ProviderName, out provider) ? provider.Command : null;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Call("AS_RowRequest", ProviderName, Row, RequestType);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Call("AS_Execute", ProviderName, CommandText, Params);
            Get(ProviderName).Command = CommandText;
        }
    }
}
