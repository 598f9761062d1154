// Stand-in for an MQTT client library: NuGet here serves only MQTTnet 5, which has no net48 build.
// A small MQTT 3.1.1 client over TCP with only what the camera client and the phone stand-in call:
// connect, subscribe and publish at QoS 0 (publish with the retain flag), the receive loop,
// keep-alive pings and disconnect.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Mqtt
{
    public class MqttClient
    {
        /// <summary>
        /// Raised on the receive thread with the topic and the UTF-8 payload of each PUBLISH.
        /// </summary>
        public event Action<string, string> MessageReceived;

        TcpClient tcp;
        Stream stream;
        BinaryReader reader;
        Timer pingTimer;
        ushort packetId;

        public async Task ConnectAsync(string host, int port, string clientId, ushort keepAliveSeconds)
        {
            tcp = new TcpClient();
            await tcp.ConnectAsync(host, port);
            stream = tcp.GetStream();
            reader = new BinaryReader(stream);

            MemoryStream body = new MemoryStream();
            writeString(body, "MQTT");
            body.WriteByte(4);      // protocol level 3.1.1
            body.WriteByte(0x02);   // clean session
            body.WriteByte((byte)(keepAliveSeconds >> 8));
            body.WriteByte((byte)keepAliveSeconds);
            writeString(body, clientId);
            send(0x10, body);

            byte[] connack = await Task.Run(() => readPacket(out byte header));
            if (connack.Length < 2 || connack[1] != 0)
            {
                throw new IOException("MQTT broker refused the connection");
            }
            pingTimer = new Timer(_ => ping(), null, keepAliveSeconds * 500, keepAliveSeconds * 500);
            new Thread(receiveLoop) { IsBackground = true }.Start();
        }

        public void Subscribe(string topic)
        {
            MemoryStream body = new MemoryStream();
            packetId++;
            body.WriteByte((byte)(packetId >> 8));
            body.WriteByte((byte)packetId);
            writeString(body, topic);
            body.WriteByte(0);      // QoS 0
            send(0x82, body);
        }

        public void Publish(string topic, string payload, bool retain = false)
        {
            MemoryStream body = new MemoryStream();
            writeString(body, topic);
            byte[] data = Encoding.UTF8.GetBytes(payload);
            body.Write(data, 0, data.Length);
            send((byte)(retain ? 0x31 : 0x30), body);
        }

        public void Disconnect()
        {
            if (pingTimer != null) pingTimer.Dispose();
            try
            {
                send(0xE0, new MemoryStream());
            }
            finally
            {
                tcp.Close();
            }
        }

        void ping()
        {
            try
            {
                send(0xC0, new MemoryStream());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        void receiveLoop()
        {
            try
            {
                while (true)
                {
                    byte[] body = readPacket(out byte header);
                    if ((header >> 4) != 3) continue;   // only PUBLISH carries messages
                    int topicLength = (body[0] << 8) | body[1];
                    string topic = Encoding.UTF8.GetString(body, 2, topicLength);
                    // A QoS above 0 puts a packet id between the topic and the payload.
                    int start = 2 + topicLength + (((header >> 1) & 3) > 0 ? 2 : 0);
                    MessageReceived?.Invoke(topic, Encoding.UTF8.GetString(body, start, body.Length - start));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("MQTT connection closed: " + ex.Message);
            }
        }

        void send(byte header, MemoryStream body)
        {
            MemoryStream packet = new MemoryStream();
            packet.WriteByte(header);
            // Remaining length: seven bits a byte, the high bit set while more bytes follow.
            long length = body.Length;
            do
            {
                byte b = (byte)(length % 128);
                length /= 128;
                packet.WriteByte(length > 0 ? (byte)(b | 0x80) : b);
            } while (length > 0);
            body.WriteTo(packet);
            lock (this)
            {
                packet.WriteTo(stream);
            }
        }

        byte[] readPacket(out byte header)
        {
            header = reader.ReadByte();
            int length = 0, shift = 0;
            byte b;
            do
            {
                b = reader.ReadByte();
                length |= (b & 0x7F) << shift;
                shift += 7;
            } while ((b & 0x80) != 0);
            return reader.ReadBytes(length);
        }

        static void writeString(MemoryStream body, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            body.WriteByte((byte)(data.Length >> 8));
            body.WriteByte((byte)data.Length);
            body.Write(data, 0, data.Length);
        }
    }
}
