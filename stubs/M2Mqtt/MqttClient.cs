// Stand-in for the M2Mqtt library: an MQTT 3.1.1 client over TCP (port 1883) with only the members that MQTT1 calls.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace uPLibrary.Networking.M2Mqtt
{
    public class MqttClient
    {
        readonly string host;
        NetworkStream stream;
        Thread receiver;
        int lastId;

        public event EventHandler<MqttMsgPublishEventArgs> MqttMsgPublishReceived;
        public event EventHandler<MqttMsgPublishedEventArgs> MqttMsgPublished;
        public event EventHandler<MqttMsgSubscribedEventArgs> MqttMsgSubscribed;

        public MqttClient(string brokerHostName)
        {
            host = brokerHostName;
        }

        /// <summary>
        /// This stub returns nothing, sends a keep-alive of zero and throws an IOException when the
        /// broker refuses; the M2Mqtt Connect returns the CONNACK return code and uses a 60-second
        /// keep-alive by default.
        /// </summary>
        public void Connect(string clientId, string username, string password)
        {
            var tcp = new TcpClient(host, 1883) { ReceiveTimeout = 10000 };
            stream = tcp.GetStream();
            var body = new MemoryStream();
            WriteString(body, "MQTT");
            body.WriteByte(4); // protocol level 3.1.1
            body.WriteByte((byte)(0x02 | (username != null ? 0x80 : 0) | (password != null ? 0x40 : 0))); // clean session
            WriteId(body, 0); // no keep alive
            WriteString(body, clientId);
            if (username != null) WriteString(body, username);
            if (password != null) WriteString(body, password);
            Send(0x10, body);
            byte[] ack;
            if (ReadPacket(out ack) != 0x20 || ack[1] != 0)
                throw new IOException("The broker refused the connection (return code " + ack[1] + ")");
            tcp.ReceiveTimeout = 0;
            (receiver = new Thread(Receive) { IsBackground = true }).Start();
        }

        public void Disconnect()
        {
            Send(0xE0, new MemoryStream()); // DISCONNECT
            stream.Close();
            receiver.Join();
        }

        /// <summary>
        /// Returns nothing here; M2Mqtt's Subscribe returns the message id it gave the SUBSCRIBE
        /// packet.
        /// </summary>
        public void Subscribe(string[] topics, byte[] qosLevels)
        {
            var body = new MemoryStream();
            WriteId(body, NextId());
            for (int i = 0; i < topics.Length; i++)
            {
                WriteString(body, topics[i]);
                body.WriteByte(qosLevels[i]);
            }
            Send(0x82, body);
        }

        /// <summary>
        /// Returns nothing here; M2Mqtt's Publish returns the message id of the sent packet.
        /// </summary>
        public void Publish(string topic, byte[] message, byte qosLevel, bool retain)
        {
            var body = new MemoryStream();
            WriteString(body, topic);
            if (qosLevel > 0) WriteId(body, NextId());
            body.Write(message, 0, message.Length);
            Send(0x30 | qosLevel << 1 | (retain ? 1 : 0), body);
        }

        void Receive()
        {
            try
            {
                while (true)
                {
                    byte[] b;
                    int type = ReadPacket(out b), id = b.Length > 1 ? b[0] << 8 | b[1] : 0;
                    switch (type >> 4)
                    {
                        case 3: // PUBLISH: id is the topic's length here
                            int qos = type >> 1 & 3, start = 2 + id + (qos > 0 ? 2 : 0);
                            string topic = Encoding.UTF8.GetString(b, 2, id);
                            if (qos > 0) Send(qos == 1 ? 0x40 : 0x50, b[2 + id] << 8 | b[3 + id]); // PUBACK or PUBREC
                            var message = new byte[b.Length - start];
                            Array.Copy(b, start, message, 0, message.Length);
                            MqttMsgPublishReceived?.Invoke(this, new MqttMsgPublishEventArgs(topic, message));
                            break;
                        case 4: // PUBACK
                        case 7: // PUBCOMP
                            // The event args are empty in this stub; M2Mqtt's
                            // MqttMsgPublishedEventArgs carries the message id and whether the
                            // publish went through.
                            MqttMsgPublished?.Invoke(this, new MqttMsgPublishedEventArgs());
                            break;
                        case 5: Send(0x62, id); break; // PUBREC: answer PUBREL
                        case 6: Send(0x70, id); break; // PUBREL: answer PUBCOMP
                        case 9: // SUBACK
                            MqttMsgSubscribed?.Invoke(this, new MqttMsgSubscribedEventArgs());
                            break;
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException) { } // the connection is closed
        }

        int ReadPacket(out byte[] body)
        {
            int type = ReadByte(), length = 0;
            for (int shift = 0, b = 0x80; (b & 0x80) != 0; shift += 7)
                length |= ((b = ReadByte()) & 0x7F) << shift;
            body = new byte[length];
            for (int n = 0, r; n < length; n += r)
                if ((r = stream.Read(body, n, length - n)) <= 0) throw new EndOfStreamException();
            return type;
        }

        int ReadByte()
        {
            int b = stream.ReadByte();
            if (b < 0) throw new EndOfStreamException();
            return b;
        }

        void Send(int type, int id)
        {
            var body = new MemoryStream();
            WriteId(body, id);
            Send(type, body);
        }

        void Send(int type, MemoryStream body)
        {
            var packet = new MemoryStream();
            packet.WriteByte((byte)type);
            int n = (int)body.Length;
            do
            {
                packet.WriteByte((byte)(n % 128 | (n > 127 ? 0x80 : 0)));
                n /= 128;
            } while (n > 0);
            body.WriteTo(packet);
            lock (this) stream.Write(packet.GetBuffer(), 0, (int)packet.Length);
        }

        int NextId()
        {
            return Interlocked.Increment(ref lastId) % 65535 + 1;
        }

        static void WriteId(MemoryStream s, int id)
        {
            s.WriteByte((byte)(id >> 8));
            s.WriteByte((byte)id);
        }

        static void WriteString(MemoryStream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            WriteId(s, b.Length);
            s.Write(b, 0, b.Length);
        }
    }
}
