// Stand-in for the M2Mqtt library: the message constants and event arguments that MQTT1 uses.
using System;

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public class MqttMsgBase
    {
        public const byte QOS_LEVEL_EXACTLY_ONCE = 0x02;
    }

    public class MqttMsgPublishEventArgs : EventArgs
    {
        public MqttMsgPublishEventArgs(string topic, byte[] message) { Topic = topic; Message = message; }
        public string Topic { get; }
        public byte[] Message { get; }
    }

    /// <summary>
    /// Carries no message id, unlike M2Mqtt's.
    /// </summary>
    public class MqttMsgPublishedEventArgs : EventArgs
    {
    }

    public class MqttMsgSubscribedEventArgs : EventArgs
    {
    }
}
