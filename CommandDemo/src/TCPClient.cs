/*
 * Carries the byte link over a TCP socket to an IPv4 address given as text. Connect waits at most
 * five seconds and keeps the socket in the field that DisConnect, Send, Receive and IsAlive share.
 * Connect and Send return false on failure instead of throwing. Send also logs the exception
 * through MyLogger.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace CommandDemo
{
    internal class TCPClient : IClient
    {
        private string ip;

        private int port;

        private Socket socket = null;

        public TCPClient(string _ip, int _port)
        {
            ip = _ip;
            port = _port;
        }

        public bool Connect()
        {
            Socket client = null;
            IAsyncResult connectResult = null;
            try
            {
                // Text that isn't an IP address makes Parse throw before client exists. The catch
                // below then calls EndConnect on null, which throws as well and is swallowed, so
                // Connect returns false.
                IPAddress address = IPAddress.Parse(ip);
                client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                // Send blocks at most 1000 ms, the receive buffer is 102400 bytes, and KeepAlive
                // lets the stack notice a dead peer on an idle link.
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 1000);
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, 102400);
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
                client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                connectResult = client.BeginConnect(address, port, null, null);
                // Blocks the calling thread up to 5000 ms. The handle is signalled both when the
                // connection succeeds and when it fails, so the Connected check below is still
                // needed.
                bool connected = connectResult.AsyncWaitHandle.WaitOne(5000, true);
                // Stored before the checks so that the DisConnect calls on failure close this
                // socket.
                socket = client;
                if (!connected)
                {
                    try
                    {
                        // Closing aborts the pending attempt; EndConnect then throws, and that is
                        // ignored.
                        client.Close();
                        client.EndConnect(connectResult);
                    }
                    catch (Exception)
                    {
                    }
                    DisConnect();
                    return false;
                }
                if (!client.Connected)
                {
                    try
                    {
                        client.Close();
                        client.EndConnect(connectResult);
                    }
                    catch (Exception)
                    {
                    }
                    DisConnect();
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                try
                {
                    client.EndConnect(connectResult);
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        public bool DisConnect()
        {
            if (socket != null && socket.Connected)
            {
                // Shutdown ends both directions before Close, on a connected socket only.
                socket.Shutdown(SocketShutdown.Both);
            }
            if (socket != null)
            {
                socket.Close();
            }
            return true;
        }

        public bool Send(byte[] sendData)
        {
            try
            {
                if (IsAlive())
                {
                    socket.Send(sendData, sendData.Length, SocketFlags.None);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.MyLogger.WriteLog(LogHelper.LogLevel.ERROR, GetType(), ex.ToString());
                return false;
            }
        }

        public byte[] Receive()
        {
            byte[] buffer = null;
            if (IsAlive())
            {
                if (socket.Available > 0)
                {
                    int count = socket.Available;
                    buffer = new byte[count];
                    // Exceptions here are not caught, unlike in Send, so they reach the caller.
                    socket.Receive(buffer);
                }
            }
            return buffer;
        }

        public bool IsAlive()
        {
            // Connected reports the state after the last operation and does not probe the peer, so
            // a dropped link can still read as alive until a Send or Receive fails.
            if (socket != null && socket.Connected)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
