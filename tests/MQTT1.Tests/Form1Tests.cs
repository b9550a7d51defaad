/*
 * Integration tests run a Form1 against a live MQTT broker on localhost at the same time as helper
 * clients that subscribe or publish. The helpers check what the form publishes on OpenHarmony and
 * what it shows in label1 for messages on test. Listen must finish subscribing before the form is
 * shown, because the form's "hello" is expected straight after Show and would be missed by a late
 * subscriber.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using uPLibrary.Networking.M2Mqtt;
using Xunit;

namespace MQTT
{
    public class Form1Tests
    {
        /// <summary>
        /// The static constructor runs once, before any test in this class, so the variable is
        /// already set when the first Form1 is created.
        /// </summary>
        static Form1Tests()
        {
            Environment.SetEnvironmentVariable("MQTT_BROKER", "localhost");
        }

        static MqttClient Connect()
        {
            var client = new MqttClient("localhost");
            client.Connect(Guid.NewGuid().ToString(), null, null);
            return client;
        }

        /// <summary>
        /// Opens its own client and returns a queue that fills on the client's receive thread. The
        /// client is never disconnected, so it keeps listening until the process ends.
        /// </summary>
        static BlockingCollection<string> Listen(string topic)
        {
            var received = new BlockingCollection<string>();
            var subscribed = new ManualResetEventSlim();
            var client = Connect();
            client.MqttMsgPublishReceived += (sender, e) => received.Add(Encoding.UTF8.GetString(e.Message));
            // The SUBACK handler is attached before Subscribe so a quick answer from the broker
            // cannot arrive unobserved; the 5-second wait then confirms that the subscription is
            // in place.
            client.MqttMsgSubscribed += (sender, e) => subscribed.Set();
            client.Subscribe(new[] { topic }, new byte[] { 2 });
            Assert.True(subscribed.Wait(5000));
            return received;
        }

        /// <summary>
        /// Fails the test if nothing arrives within 5 seconds rather than blocking forever.
        /// </summary>
        static string Next(BlockingCollection<string> received)
        {
            string message;
            Assert.True(received.TryTake(out message, 5000));
            return message;
        }

        [Fact]
        public void StartPublishesHello()
        {
            var received = Listen("OpenHarmony");
            using (var form = new Form1())
            {
                form.Show();
                Assert.Equal("hello", Next(received));
            }
        }

        [Fact]
        public void EachButtonPublishesItsCommand()
        {
            var received = Listen("OpenHarmony");
            using (var form = new Form1())
            {
                form.Show();
                Assert.Equal("hello", Next(received));
                // For example, "qianjin:forward" clicks button_qianjin and expects
                // {"cmd":"forward","mode":null} as the next message after "hello".
                foreach (var button in new[] { "qianjin:forward", "houtui:backward", "zuozhuan:left", "youzhuan:right" })
                {
                    var parts = button.Split(':');
                    ((Button)form.Controls["button_" + parts[0]]).PerformClick();
                    Assert.Equal("{\"cmd\":\"" + parts[1] + "\",\"mode\":null}", Next(received));
                }
            }
        }

        /// <summary>
        /// Polls label1 and calls Application.DoEvents so that work posted to the UI thread can run
        /// while the test blocks that thread. After 5 seconds the assert reports the last text
        /// seen.
        /// </summary>
        static void WaitForLabel1(Form1 form, string text)
        {
            var until = DateTime.Now.AddSeconds(5);
            while (form.Controls["label1"].Text != text && DateTime.Now < until)
                Application.DoEvents();
            Assert.Equal(text, form.Controls["label1"].Text);
        }

        [Fact]
        public void MessagesOnTestShowInLabel1()
        {
            var publisher = Connect();
            // Retained at QoS 1, so the broker hands "waiting" to the form when it subscribes,
            // even though it was published before the form existed.
            publisher.Publish("test", Encoding.UTF8.GetBytes("waiting"), 1, true);
            try
            {
                using (var form = new Form1())
                {
                    form.Show();
                    WaitForLabel1(form, "waiting");
                    publisher.Publish("test", Encoding.UTF8.GetBytes("car ok"), 0, false);
                    WaitForLabel1(form, "car ok");
                    Exception crash = null;
                    // The handler is hooked before the form closes so that any exception thrown
                    // after closing, while the "closed" message is handled, is caught within the
                    // one-second wait.
                    AppDomain.CurrentDomain.UnhandledException += (sender, e) => crash = (Exception)e.ExceptionObject;
                    form.Close();
                    publisher.Publish("test", Encoding.UTF8.GetBytes("closed"), 0, false);
                    Thread.Sleep(1000);
                    Assert.Null(crash);
                }
            }
            finally
            {
                // An empty retained payload makes the broker drop its retained message on test, so
                // later runs do not start with a leftover value.
                publisher.Publish("test", new byte[0], 1, true);
            }
        }
    }
}
