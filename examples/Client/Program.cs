// Uses KEdIndic as a COM caller would, through IKEdIndic and Midas.IAppServer, making every call
// once against the application server at the given address.
// Arguments: address (host:port), user, password, company.
using System;
using System.Text;
using KEdIndicBD;

class Program
{
    static void Main(string[] args)
    {
        // KEdIndic implements both IKEdIndic and Midas.IAppServer, so the two variables below are
        // the same object, and one Dispose at the end closes it for both.
        var kedindic = new KEdIndic();
        IKEdIndic server = kedindic;
        Midas.IAppServer midas = kedindic;
        // The Midas calls below all pass the same owner by reference, and data is reused as the
        // out value of each IKEdIndic call.
        object data, owner = null;
        string error;

        // The address comes in as host:port and the service name is fixed. Every later call goes
        // to that server, so this must come first.
        server.Set_Appserver(args[0], "KEdIndicWCF");
        int result = server.ProgramLogin(new object[] { args[1], args[2] }, out data, out error);
        Console.WriteLine("ProgramLogin: " + result + " " + Show(data) + " " + error);
        // A nonzero result means the login was refused and error holds the server's text. The
        // object is disposed before returning, because the calls below need a session.
        if (result != 0) { kedindic.Dispose(); return; }

        server.AsignaEmpresa(new object[] { args[3] });
        Console.WriteLine("AsignaEmpresa: " + args[3]);
        result = server.Generic(new object[] { "Generic", args[1] }, out data);
        Console.WriteLine("Generic: " + result + " " + Show(data));
        Console.WriteLine("BuscarFechaServidor: " + server.BuscarFechaServidor());
        server.ActualizarSalidas("P_" + args[1]);
        Console.WriteLine("ActualizarSalidas: P_" + args[1]);
        server.BuscarPathProgramaArreglo(new object[] { "P_" + args[1], "P_" + args[3] }, args[3], "U", args[1], out data);
        Console.WriteLine("BuscarPathProgramaArreglo: " + Show(data));
        Console.WriteLine("GenerarRMT: " + server.GenerarRMT(new object[] { args[1], args[3] }));
        result = server.EjecutarSQL(new object[] { "SELECT * FROM EMPRESAS WHERE COD_EMPR = :1", args[3] }, out data, out error);
        Console.WriteLine("EjecutarSQL: " + result + " " + Show(data) + " " + error);

        int count;
        object parameters = "SELECT * FROM " + args[3];
        midas.AS_ApplyUpdates("dsp" + args[3], Encoding.UTF8.GetBytes(args[1] + "@" + args[3]), 0, out count, ref owner);
        Console.WriteLine("AS_ApplyUpdates: " + count + " errors");
        midas.AS_Execute("dsp" + args[3], (string)parameters, ref parameters, ref owner);
        Console.WriteLine("AS_Execute: " + parameters);
        Console.WriteLine("AS_GetProviderNames: " + midas.AS_GetProviderNames());
        // -1 is passed as the record count, and count receives the number of records returned.
        var packet = (byte[])midas.AS_GetRecords("dsp" + args[3], -1, out count, 0, null, ref parameters, ref owner);
        Console.WriteLine("AS_GetRecords: " + count + " " + Encoding.UTF8.GetString(packet));
        Console.WriteLine("AS_GetParams: " + midas.AS_GetParams("dsp" + args[3], ref owner));
        Console.WriteLine("AS_RowRequest: " + midas.AS_RowRequest("dsp" + args[3], args[1], 1, ref owner));
        Console.WriteLine("AS_DataRequest: " + midas.AS_DataRequest("dsp" + args[3], new object[] { args[1], args[3] }));
        kedindic.Dispose();
    }

    static string Show(object value)
    {
        // An object array prints in brackets, so { "ana", "S1" } becomes "[ana, S1]". Anything
        // else goes through Convert.ToString, which turns null into "".
        return value is object[] ? "[" + string.Join(", ", (object[])value) + "]" : Convert.ToString(value);
    }
}
