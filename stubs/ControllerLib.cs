// Stand-in for the SDK's client of the MX controller's HTTP API: it builds the JSON bodies and
// sends them to the first selected equipment.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using Singleton;

namespace ControllerLib
{
    public class ControlBase
    {
        public class RegionRect
        {
            public int x { get; set; }
            public int y { get; set; }
            public int width { get; set; }
            public int height { get; set; }
        }

        public string GetControlHitScreenEnJsonStr(bool enable)
        {
            return JsonConvert.SerializeObject(new { enable });
        }

        public string GetControlHitScreenBackGroundJsonStr(Color color)
        {
            return JsonConvert.SerializeObject(new { color = Rgb(color) });
        }

        public string GetControlHitScreenDrawregionJsonStr(Color color, int x, int y, int width, int height)
        {
            return JsonConvert.SerializeObject(new { color = Rgb(color), region = new RegionRect { x = x, y = y, width = width, height = height } });
        }

        public string GetControlHitScreenDrawMutiRegionJsonStr(Color backColor, Color segmentColor, RegionRect background, List<RegionRect> regions)
        {
            return JsonConvert.SerializeObject(new { backColor = Rgb(backColor), segmentColor = Rgb(segmentColor), background, regions });
        }

        /// <summary>
        /// Sends the body with PUT; a failed request throws.
        /// </summary>
        public PackageResult SendURLData(string data, string url)
        {
            return Send("PUT", data, url);
        }

        /// <summary>
        /// Sends the body with POST; a failed request throws.
        /// </summary>
        public PackageResult PostURLData(string data, string url)
        {
            return Send("POST", data, url);
        }

        private static object Rgb(Color color)
        {
            return new { r = color.R, g = color.G, b = color.B };
        }

        private static PackageResult Send(string method, string data, string url)
        {
            AbstractEquipment equipment = NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.First();
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.UploadString("http://" + equipment.IpAddress + url, method, data);
            }
            return PackageResult.Success;
        }
    }
}
