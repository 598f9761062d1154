using System;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace camera
{
    /// <summary>
    /// The header line in front of each frame on the image socket.
    /// </summary>
    public class FrameHeader
    {
        public PIC_TYPE type;
        /// <summary>When the phone took the frame, Unix milliseconds.</summary>
        public long captureTime;
        /// <summary>When the server sent it, Unix milliseconds.</summary>
        public long sendTime;
        /// <summary>How many JPEG bytes follow the line.</summary>
        public int length;
    }

    /// <summary>
    /// Reads the phone's images from a TCP socket, straight from the phone in LAN mode, else from
    /// the image server, and hands each frame to the DevControl.
    /// </summary>
    public class CameraSocket
    {
        DevControl devControl;
        volatile bool running;
        TcpClient client;
        static string imageHost;
        static int imagePort;

        static CameraSocket()
        {
            // Read before the first MQTT message: under Mono, the first HttpUtility call puts
            // System.Web's configuration in place, and AppSettings reads nothing after that.
            imageHost = ConfigurationManager.AppSettings["imageHost"];
            imagePort = int.Parse(ConfigurationManager.AppSettings["imagePort"]);
        }

        public CameraSocket(DevControl devControl)
        {
            this.devControl = devControl;
        }

        public void start()
        {
            running = true;
            new Thread(receiveLoop) { IsBackground = true }.Start();
        }

        public void stop()
        {
            running = false;
            if (client != null) client.Close();
        }

        void receiveLoop()
        {
            while (running)
            {
                try
                {
                    client = new TcpClient(DevControl.lanIp != null ? DevControl.lanIp : imageHost, imagePort);
                    using (BinaryReader reader = new BinaryReader(client.GetStream()))
                    {
                        while (running)
                        {
                            MemoryStream line = new MemoryStream();
                            for (byte b; (b = reader.ReadByte()) != '\n';)
                            {
                                line.WriteByte(b);
                            }
                            FrameHeader header = JsonConvert.DeserializeObject<FrameHeader>(Encoding.UTF8.GetString(line.ToArray()));
                            byte[] jpeg = reader.ReadBytes(header.length);
                            double upper = (header.sendTime - header.captureTime) / 1000.0;
                            double down = (Common.getTimeStamp() - header.sendTime) / 1000.0;
                            devControl.callFillImage(new MemoryStream(jpeg), upper + down, upper, down, header.type);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (running) Console.WriteLine("image socket: " + ex.Message);
                }
                finally
                {
                    if (client != null) client.Close();
                }
                if (running) Thread.Sleep(1000);
            }
        }
    }
}
