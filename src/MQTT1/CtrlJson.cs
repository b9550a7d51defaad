/*
 * JSON command payload that the form's direction buttons publish.
 */
using System;

namespace MQTT
{
    class CtrlJson
    {
        public String cmd { get; set; }
        public String mode { get; set; }
    }
}
