// Stand-in for the Hugin FP300 fiscal-printer SDK (FP300Service connections), not served.
// The links are real .NET ones: TCPConnection opens a TcpClient to the address and port it is
// given, SerialConnection a SerialPort; neither speaks the register's protocol.
using System.IO.Ports;
using System.Net.Sockets;

namespace FP300Service
{
    public interface IConnection
    {
        void Open();
        void Close();
        bool IsOpen { get; }
        int BufferSize { get; set; }
        object ToObject();
    }

    public class TCPConnection : IConnection
    {
        readonly string ip;
        readonly int port;
        TcpClient client;

        public TCPConnection(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
        }

        public int BufferSize { get; set; }
        public bool IsOpen => client != null && client.Connected;

        public void Open()
        {
            var c = new TcpClient();
            try { c.Connect(ip, port); }
            catch { c.Close(); throw; }
            client = c;
        }

        public void Close()
        {
            client?.Close();
            client = null;
        }

        public object ToObject() => client;
    }

    public class SerialConnection : IConnection
    {
        readonly SerialPort port;

        public SerialConnection(string portName, int baudRate)
        {
            port = new SerialPort(portName, baudRate);
        }

        public int BufferSize { get; set; }
        public bool IsOpen => port.IsOpen;
        public void Open() => port.Open();
        public void Close() => port.Close();
        public object ToObject() => port;
    }
}
