/*
 * Remote-controls a device over MQTT from a WinForms window. The constructor connects to a broker,
 * subscribes to topic "test" and sends "hello" on "OpenHarmony". Each of the four direction
 * buttons serializes a CtrlJson with its own cmd to JSON and publishes it to "OpenHarmony" at QoS
 * 2. Text arriving on "test" is decoded as UTF-8 and shown in label1. One MqttClient is created in
 * the constructor, shared by every handler, and disconnected when the form closes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;
using uPLibrary;
using System.Web.Script.Serialization;


namespace MQTT
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set once in the constructor; the button handlers publish on it without checking whether
        /// it is still connected.
        /// </summary>
        MqttClient client;
        public Form1()
        {
            InitializeComponent();
            CreateHandle(); // messages on "test" may arrive before the window is shown
            // Broker host comes from MQTT_BROKER when that variable is set, else the public
            // test.mosquitto.org.
            client = new MqttClient(Environment.GetEnvironmentVariable("MQTT_BROKER") ?? "test.mosquitto.org");
            // register to message received
            client.MqttMsgPublishReceived += client_MqttMsgPublishReceived;


            client.MqttMsgSubscribed += client_MqttMsgSubscribed;
            client.MqttMsgPublished += client_MqttMsgPublished;
            FormClosed += (sender, e) => client.Disconnect();

            string clientId = Guid.NewGuid().ToString();
            // Connect must come before Subscribe and Publish; a fresh GUID per run keeps this
            // client id from clashing with another session on the broker.
            client.Connect(clientId, "tester2", "tester");

            String[] topic = { "test" };

            // 定义一个字节数组，用于存储QoS级别的数组 

            byte[] qosLevels = new byte[] { 0 }; // 0 代表 QoS 0 ！

            // The two arrays pair by index, so topic "test" is subscribed at QoS 0.
            client.Subscribe(topic, qosLevels);

            client.Publish("OpenHarmony", System.Text.Encoding.UTF8.GetBytes("hello"), uPLibrary.Networking.M2Mqtt.Messages.MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);

        }

        private void client_MqttMsgPublished(object sender, MqttMsgPublishedEventArgs e)
        {
        }


        private void client_MqttMsgSubscribed(object sender, MqttMsgSubscribedEventArgs e)
        {
        }

        private void client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            // The receive event fires off the UI thread, so the label update is queued onto it
            // with BeginInvoke, which does not wait.
            BeginInvoke(new Action(() => label1.Text = Encoding.UTF8.GetString(e.Message)));
        }

        private void button_click_qianjin(object sender, EventArgs e)
        {

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            // mode stays null, so the serializer writes {"cmd":"forward","mode":null}.
            CtrlJson ctrl = new CtrlJson
            {
                cmd = "forward"
            };
            string result = serializer.Serialize(ctrl);

            // Encoding.Default is the system code page; the command text is plain ASCII, so these
            // bytes match UTF-8.
            byte[] msgBuf = Encoding.Default.GetBytes(result);

            client.Publish("OpenHarmony", msgBuf, MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);

        }
        private void button_click_houtui(object sender, EventArgs e)
        {

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            CtrlJson ctrl = new CtrlJson
            {
                cmd = "backward"
            };
            string result = serializer.Serialize(ctrl);

            byte[] msgBuf = Encoding.Default.GetBytes(result);

            client.Publish("OpenHarmony", msgBuf, MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);


        }
        private void button_click_zuozhuan(object sender, EventArgs e)
        {

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            CtrlJson ctrl = new CtrlJson
            {
                cmd = "left"


            };
            string result = serializer.Serialize(ctrl);

            byte[] msgBuf = Encoding.Default.GetBytes(result);

            client.Publish("OpenHarmony", msgBuf, MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);


        }
        private void button_click_youzhuan(object sender, EventArgs e)
        {

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            CtrlJson ctrl = new CtrlJson
            {
                cmd = "right"

            };
            string result = serializer.Serialize(ctrl);

            byte[] msgBuf = Encoding.Default.GetBytes(result);

            client.Publish("OpenHarmony", msgBuf, MqttMsgBase.QOS_LEVEL_EXACTLY_ONCE, false);

        }

        /// <summary>
        /// Empty; all setup happens in the constructor.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {

        }


        
    }
}
