/*
 * Carries the byte link over a serial port set to 115200 baud, eight data bits, no parity and one
 * stop bit. Connect must succeed before Send or Receive do anything, since both check IsAlive,
 * which needs a port that exists and is open. Receive never waits; it returns what the driver
 * already holds.
 */
using System;
using System.IO.Ports;

namespace CommandDemo
{
    internal class SerialClient : IClient
    {
        private string serialPort;

        private SerialPort com;

        public SerialClient(string _serialPort)
        {
            serialPort = _serialPort;
        }

        public bool Connect()
        {
            // A null or empty port name fails at once and leaves com unset, so IsAlive stays
            // false.
            if (string.IsNullOrEmpty(serialPort))
            {
                Console.WriteLine("没有发现串口！");
                return false;
            }
            else
            {
                com = new SerialPort(serialPort, 115200);
                com.DataBits = 8;
                com.StopBits = StopBits.One;
                com.Parity = Parity.None;
                com.ReadBufferSize = 102400;
                com.WriteTimeout = 1000;
                com.DtrEnable = false;
                com.RtsEnable = false;
                try
                {
                    com.Open();
                    // Clears bytes left in the driver buffers, so the first Receive returns only
                    // data that arrived after opening.
                    com.DiscardInBuffer();
                    com.DiscardOutBuffer();
                }
                catch (Exception)
                {
                    // Opening fails when the port name doesn't exist or the port is busy; com then
                    // holds a closed port and IsAlive reports false.
                    return false;
                }
                return true;
            }
        }

        public bool DisConnect()
        {
            if (com != null && com.IsOpen)
            {
                com.Close();
            }
            return true;
        }

        public bool Send(byte[] sendData)
        {
            try
            {
                if (IsAlive())
                {
                    com.Write(sendData, 0, sendData.Length);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public byte[] Receive()
        {
            byte[] buffer = null;
            if (IsAlive())
            {
                // Returns null, not an empty array, when nothing is waiting or the port is closed.
                if (com.BytesToRead > 0)
                {
                    int count = com.BytesToRead;
                    buffer = new byte[count];
                    com.Read(buffer, 0, count);
                }
            }
            return buffer;
        }

        public bool IsAlive()
        {
            if (com == null)
            {
                return false;
            }
            else if (!com.IsOpen)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
