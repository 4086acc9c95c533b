using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using AppServer;
using KEdIndicBD;
using Xunit;

/// <summary>
/// Each call of the library made as a COM caller makes it, through IKEdIndic and Midas.IAppServer,
/// against the application server's stand-in; then the rules and error paths the calls rest on.
/// Each test hosts its own stand-in on a free loopback port: Mono's net.tcp listener can drop a
/// new connection that arrives while it is still closing an earlier session.
/// </summary>
public class KEdIndicTests : IDisposable
{
    readonly int port;
    ServiceHost host;
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test gets a fresh KEdIndic
    /// and fresh out and ref fields.
    /// </summary>
    readonly KEdIndic kedindic = new KEdIndic();
    object owner, data;
    string error;
    int count;

    public KEdIndicTests()
    {
        // Port 0 lets the system pick a free loopback port. The listener is stopped before the
        // host opens, so the port is free again for the host to bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        host = AppServerService.Open(port);
    }

    string Address { get { return "127.0.0.1:" + port; } }

    IKEdIndic Com { get { return kedindic; } }
    Midas.IAppServer Provider { get { return kedindic; } }

    object[] Login(string user = "ana")
    {
        Com.Set_Appserver(Address, "KEdIndicWCF");
        Assert.Equal(0, Com.ProgramLogin(new object[] { user, "clave" }, out data, out error));
        return (object[])data;
    }

    public void Dispose()
    {
        kedindic.Dispose();
        host.Close();
    }

    [Fact]
    public void SetAppserverConnectsANewSession()
    {
        // Calling Login twice on the same object must yield two different session ids, so each
        // Set_Appserver starts a new session rather than reusing the old one.
        Assert.NotEqual(Login()[1], Login()[1]);
    }

    [Fact]
    public void ProgramLoginReturnsTheUserAndSession()
    {
        object[] session = Login("beto");
        Assert.Equal("beto", session[0]);
        Assert.NotEmpty((string)session[1]);
        Assert.Equal("", error);
    }

    [Fact]
    public void ProviderReads()
    {
        Login();
        object parameters = 5;
        Assert.Equal("", Provider.AS_GetProviderNames());
        Assert.Null(Provider.AS_GetRecords("dspVacio", -1, out count, 0, "SELECT 1", ref parameters, ref owner));
        Assert.Equal(0, count);
        Assert.Null(Provider.AS_GetParams("dspVacio", ref owner));
        Assert.Equal("fila", Provider.AS_RowRequest("dspVacio", "fila", 1, ref owner));
        Assert.Equal(2, Provider.AS_DataRequest("dspVacio", new object[] { "a", 2 }));
    }

    [Fact]
    public void ProviderWritesAreReadBack()
    {
        Login();
        object parameters = "p";
        Assert.Equal(DBNull.Value, Provider.AS_ApplyUpdates("dspA", new byte[] { 1, 2, 3 }, 0, out count, ref owner));
        Assert.Equal(0, count);
        Provider.AS_Execute("dspB", "DELETE FROM T", ref parameters, ref owner);
        Assert.Equal("dspA,dspB", Provider.AS_GetProviderNames());
        Assert.Equal(new byte[] { 1, 2, 3 }, Provider.AS_GetRecords("dspA", -1, out count, 0, null, ref parameters, ref owner));
        Assert.Equal(1, count);
        // "p" went in as Params, but the variable reads "" after the call.
        Assert.Equal("", parameters);
        Assert.Equal("DELETE FROM T", Provider.AS_GetParams("dspB", ref owner));
    }

    [Fact]
    public void GenericSendsItsItems()
    {
        Login();
        Assert.Equal(2, Com.Generic(new object[] { "x", 7 }, out data));
        Assert.Equal(new object[] { "ana", null, "x", 7 }, (object[])data);
    }

    [Fact]
    public void BuscarFechaServidorGivesTheServersDate()
    {
        Login();
        // A one-minute window on each side allows for call time and clock differences.
        Assert.InRange(Com.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    [Fact]
    public void ActualizarSalidasRecordsTheExit()
    {
        Login();
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { Com.ActualizarSalidas("P07"); }
        finally { Console.SetOut(console); }
        Assert.Contains("exit of P07 recorded for ana", printed.ToString());
    }

    [Fact]
    public void BuscarPathProgramaArregloGivesEachPath()
    {
        Login();
        Com.BuscarPathProgramaArreglo(new object[] { "P01", "P02" }, "-x", "U", "ana", out data);
        object[] paths = (object[])data;
        Assert.Equal(2, paths.Length);
        Assert.EndsWith(Path.Combine("Programas", "P02.exe") + " -x", (string)paths[1]);
    }

    [Fact]
    public void GenerarRMTCountsWhatItGenerated()
    {
        Login();
        Assert.Equal(3, Com.GenerarRMT(new object[] { "a", "b", "c" }));
    }

    [Fact]
    public void AsignaEmpresaSetsTheSessionsCompany()
    {
        Login();
        Com.AsignaEmpresa(new object[] { "E01" });
        Com.Generic(new object[0], out data);
        Assert.Equal("E01", ((object[])data)[1]);
    }

    [Fact]
    public void EjecutarSQLRunsTheStatement()
    {
        Login();
        Assert.Equal(0, Com.EjecutarSQL(new object[] { "SELECT * FROM T WHERE A = :1", 4 }, out data, out error));
        // The second item is the number of values sent after the statement: here one.
        Assert.Equal(new object[] { "SELECT * FROM T WHERE A = :1", 1 }, (object[])data);
        Assert.Equal("", error);
    }

    [Fact]
    public void DisposeClosesTheChannel()
    {
        Login();
        kedindic.Dispose();
        var e = Assert.Throws<COMException>(() => Com.BuscarFechaServidor());
        // After Dispose, a call fails with a message that starts with the exception's type name.
        Assert.StartsWith("System.ObjectDisposedException", e.Message);
    }

    [Fact]
    public void RefusedLoginReturnsTheServersText()
    {
        Com.Set_Appserver(Address, "KEdIndicWCF");
        Assert.Equal(1, Com.ProgramLogin(new object[] { "", "clave" }, out data, out error));
        Assert.Empty((object[])data);
        Assert.Equal("Falta el usuario", error);
    }

    [Fact]
    public void CallBeforeLoginCarriesTheFaultText()
    {
        Com.Set_Appserver(Address, "KEdIndicWCF");
        var e = Assert.Throws<COMException>(() => Com.GenerarRMT(new object[] { "a" }));
        Assert.Equal("No hay sesión: ingrese primero con ProgramLogin", e.Message);
    }

    [Fact]
    public void DBNullInputsAreSentAsOneEmptyString()
    {
        Login();
        object parameters = DBNull.Value;
        // A DBNull input is sent as one empty string. Params comes back as "", AS_DataRequest
        // counts 1 item, and Generic echoes { user, null company, "" }.
        Assert.Null(Provider.AS_GetRecords("dspVacio", -1, out count, 0, "", ref parameters, ref owner));
        Assert.Equal("", parameters);
        Assert.Equal(1, Provider.AS_DataRequest("dspVacio", DBNull.Value));
        Assert.Equal(1, Com.Generic(DBNull.Value, out data));
        Assert.Equal(new object[] { "ana", null, "" }, (object[])data);
    }

    [Fact]
    public void WrongInputTypesAreReportedAsCastErrors()
    {
        Login();
        // A string where an array is expected fails as a cast. Here the message starts with the
        // type name, but the ProgramLogin case below gives the plain InvalidCastException message.
        var e = Assert.Throws<COMException>(() => Com.BuscarPathProgramaArreglo("P01", "", "U", "ana", out data));
        Assert.StartsWith("System.InvalidCastException", e.Message);
        e = Assert.Throws<COMException>(() => Com.ProgramLogin("ana", out data, out error));
        Assert.Equal(new InvalidCastException().Message, e.Message);
    }

    [Fact]
    public void DroppedSessionExpiresAndALoginBringsItBack()
    {
        Login();
        // Restarting the host drops the session. The next call reports the TimeoutException type
        // name joined to the expiry text, and a fresh Login makes calls work again.
        host.Close();
        host = AppServerService.Open(port);
        var e = Assert.Throws<COMException>(() => Com.BuscarFechaServidor());
        Assert.Equal("System.TimeoutExceptionSu Sesión ha expirado, por favor ingrese nuevamente", e.Message);
        Login();
        Assert.Equal(1, Com.GenerarRMT(new object[] { "a" }));
    }
}
