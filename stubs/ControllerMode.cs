// Stand-in for the SDK's controller model: the connection modes, the equipment and what the host
// program has selected.
using System.Collections.Generic;

namespace SI.ControllerMode
{
    public enum EquipmentConnectionMode
    {
        Wifi,
        Ethernet,
        XxNetworkCard,
        MarsNetworkCard
    }
}

namespace SI.ControllerMode.Equipment
{
    public abstract class AbstractEquipment
    {
        public string IpAddress { get; set; }
    }

    /// <summary>
    /// What the host program has selected; it sets these before it uses a command set.
    /// </summary>
    public class SelectedEquipmentManager
    {
        public EquipmentConnectionMode SelectedEquipmentConnectionMode { get; set; }

        public List<AbstractEquipment> SelectedEquipmentList { get; } = new List<AbstractEquipment>();
    }
}

namespace SI.ControllerMode.XxController
{
    public class XxDeviceInfo
    {
        public string Ip { get; set; }
    }
}
