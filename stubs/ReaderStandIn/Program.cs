// Stand-in for the UHF RFID reader, for running and testing the program without the device:
// ReaderModule answers the module's binary frames on a TCP port of 127.0.0.1, and AtReader answers
// the text commands of discovery on the multicast group 224.0.0.2 (run it inside a private network
// namespace, see stubs/run.sh).
using System;
using System.IO;
using System.Threading;

namespace ReaderStandIn
{
    public static class Program
    {
        public const int DefaultPort = 8899;

        /// <summary>
        /// Options: --port N (default 8899), --tags FILE (default tags.txt beside the program),
        /// --password TEXT (the reader's password for the text commands), --serial-port N (a
        /// second module on that port, for the serial line that socat bridges to it).
        /// </summary>
        public static void Main(string[] args)
        {
            int port = DefaultPort;
            string tags = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tags.txt");
            string password = AtReader.DefaultPassword;
            int serialPort = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--tags": tags = args[i + 1]; break;
                    case "--password": password = args[i + 1]; break;
                    case "--serial-port": serialPort = int.Parse(args[i + 1]); break;
                    default: Console.WriteLine("unknown option " + args[i]); return;
                }
            }
            ReaderModule module = new ReaderModule(port, tags);
            module.Start();
            Console.WriteLine("reader module on 127.0.0.1:" + port);
            if (serialPort != 0)
            {
                new ReaderModule(serialPort, tags).Start();
                Console.WriteLine("serial-line module on 127.0.0.1:" + serialPort);
            }
            AtReader at = new AtReader(port, password);
            at.Start();
            Console.WriteLine("text protocol on 224.0.0.2:6790");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
