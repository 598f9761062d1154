// Stand-in for the phone app (with its image server) that the camera client drives; the real one
// cannot be had here. It talks to the real MQTT broker as the phone would: ONLINE (retained),
// DEV_STS every few seconds, answers to the zoom, exposure, focus and shoot commands, and OFFLINE
// (retained) when it stops on Ctrl+C or at the end of its input. It serves the image socket on the
// program's own settings: preview frames a few times a second and a photo frame on request.
// Usage: mono Phone.exe [--landscape]   (--landscape sends landscape preview frames)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using camera;
using Mqtt;
using Newtonsoft.Json;

namespace Phone
{
    class Phone
    {
        const int IMG_W = 1600, IMG_H = 1200, PRE_W = 640, PRE_H = 480;
        static string[] zooms = { "1x", "2x", "4x", "8x" };
        static string[] exposures = { "-2", "-1", "0", "1", "2" };
        static int zoom = 0, exposure = 2, battery = 100;
        static bool landscape;
        static MqttClient mqtt = new MqttClient();
        static List<Stream> viewers = new List<Stream>();

        static void Main(string[] args)
        {
            landscape = args.Contains("--landscape");
            string host = ConfigurationManager.AppSettings["imageHost"];
            TcpListener listener = new TcpListener(IPAddress.Parse(host), int.Parse(ConfigurationManager.AppSettings["imagePort"]));
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    Stream viewer = listener.AcceptTcpClient().GetStream();
                    lock (viewers) viewers.Add(viewer);
                }
            }) { IsBackground = true }.Start();

            mqtt.MessageReceived += command;
            mqtt.ConnectAsync(ConfigurationManager.AppSettings["mqttHost"], int.Parse(ConfigurationManager.AppSettings["mqttPort"]),
                "phone-" + Guid.NewGuid().ToString("N"), 60).Wait();
            mqtt.Subscribe(MqttComm.COMMAND_TOPIC);
            mqtt.Publish(MqttComm.STATUS_TOPIC, "type=ONLINE&imgW=" + IMG_W + "&imgH=" + IMG_H + "&preW=" + PRE_W + "&preH=" + PRE_H
                + "&" + lists() + "&lanMode=true&lanIp=" + host, true);
            Console.WriteLine("phone online; Ctrl+C or end of input stops it");

            Timer status = new Timer(_ =>
            {
                battery = Math.Max(battery - 1, 0);
                publishStatus();
            }, null, 3000, 3000);
            Timer preview = new Timer(_ => send(PIC_TYPE.PREVIEW_FULL), null, 0, 250);

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            new Thread(() =>
            {
                while (Console.ReadLine() != null) { }
                stop.Set();
            }) { IsBackground = true }.Start();
            stop.WaitOne();

            status.Dispose();
            preview.Dispose();
            mqtt.Publish(MqttComm.STATUS_TOPIC, "type=OFFLINE", true);
            mqtt.Disconnect();
        }

        static string lists()
        {
            return "zooms=" + string.Join(",", zooms) + "&current=" + zoom
                + "&exposures=" + string.Join(",", exposures) + "&exposureCurrent=" + exposure;
        }

        static void publishStatus()
        {
            mqtt.Publish(MqttComm.STATUS_TOPIC, "type=DEV_STS&battery=" + battery + "&cameraOpened=1&" + lists());
        }

        static void command(string topic, string payload)
        {
            NameValueCollection nvc = HttpUtility.ParseQueryString(payload);
            Console.WriteLine("command: " + payload);
            switch (nvc.Get("type"))
            {
                case "ZOOM":
                    zoom = int.Parse(nvc.Get("index"));
                    publishStatus();
                    break;
                case "EXPOSURE":
                    exposure = int.Parse(nvc.Get("index"));
                    publishStatus();
                    break;
                case "AUTO_FOCUS":
                    mqtt.Publish(MqttComm.STATUS_TOPIC, "type=AUTO_FOCUS_SUCCESS&id=" + nvc.Get("id"));
                    if (nvc.Get("take") == "1") send(PIC_TYPE.PHOTO);
                    break;
                case "TAKE_PHOTO":
                    send(PIC_TYPE.PHOTO);
                    break;
            }
        }

        /// <summary>
        /// Draws a frame with the time and the current zoom and exposure, and writes it to every
        /// viewer: a JSON FrameHeader line, then the JPEG bytes.
        /// </summary>
        static void send(PIC_TYPE type)
        {
            long captureTime = Common.getTimeStamp();
            bool photo = type == PIC_TYPE.PHOTO;
            int width = photo ? IMG_H : (landscape ? PRE_W : PRE_H);
            int height = photo ? IMG_W : (landscape ? PRE_H : PRE_W);
            MemoryStream jpeg = new MemoryStream();
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, width / 16f, GraphicsUnit.Pixel))
            {
                g.Clear(photo ? Color.SteelBlue : Color.DarkSlateGray);
                g.DrawString((photo ? "照片 " : "预览 ") + DateTime.Now.ToString("HH:mm:ss.fff") + "\n焦距 " + zooms[zoom]
                    + "\n曝光 " + exposures[exposure], font, Brushes.White, width / 20f, height / 20f);
                bitmap.Save(jpeg, ImageFormat.Jpeg);
            }
            lock (viewers)
            {
                foreach (Stream viewer in viewers.ToArray())
                {
                    try
                    {
                        FrameHeader header = new FrameHeader { type = type, captureTime = captureTime, sendTime = Common.getTimeStamp(), length = (int)jpeg.Length };
                        byte[] line = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(header) + "\n");
                        viewer.Write(line, 0, line.Length);
                        jpeg.WriteTo(viewer);
                    }
                    catch (IOException)
                    {
                        viewers.Remove(viewer);
                    }
                }
            }
        }
    }
}
