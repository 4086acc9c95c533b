using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using AppServer;

/// <summary>Hosts the application server's stand-in in this process on a free loopback port.</summary>
public sealed class AppServerFixture : IDisposable
{
    readonly int port;
    ServiceHost host;

    public AppServerFixture()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        host = AppServerService.Open(port);
    }

    public string Address { get { return "127.0.0.1:" + port; } }

    /// <summary>Drops every session: the host is closed and opened again on the same port.</summary>
    public void Restart()
    {
        host.Close();
        host = AppServerService.Open(port);
    }

    public void Dispose() { host.Close(); }
}
