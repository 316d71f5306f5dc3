/*
 * Byte transport contract, implemented over a serial port by SerialClient and over TCP by
 * TCPClient.
 */
namespace CommandDemo
{
    public interface IClient
    {
        bool Connect();

        bool DisConnect();

        bool Send(byte[] sendData);

        byte[] Receive();

        bool IsAlive();
    }
}
