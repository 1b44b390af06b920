// Stand-in for the SDK's network layer of MX controllers: the program fills DeviceInfoList with
// the controllers found and Reported with the hardware each of them described.
using System.Collections.Generic;
using SI.ControllerMode.XxController;

namespace SI.ControllerNetworkLayer
{
    public class XxDeviceInfoManagerService
    {
        public List<XxDeviceInfo> DeviceInfoList { get; } = new List<XxDeviceInfo>();
    }

    public class XxControllerHwController
    {
        /// <summary>
        /// The hardware each controller reported, by Ip.
        /// </summary>
        public Dictionary<string, XxControllerHw> Reported { get; } = new Dictionary<string, XxControllerHw>();

        /// <summary>
        /// Null for a controller that has reported nothing.
        /// </summary>
        public XxControllerHw GetHw(XxDeviceInfo deviceInfo)
        {
            XxControllerHw hw;
            return Reported.TryGetValue(deviceInfo.Ip, out hw) ? hw : null;
        }
    }

    public class XxControllerHw
    {
        public XxCapability Capability { get; set; }
    }

    public class XxCapability
    {
        public bool SmartHWScreen { get; set; }
    }
}
