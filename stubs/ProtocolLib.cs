// Stand-in for the SDK's protocol libraries: the send result and the third-generation request
// package that the scan boards take.
namespace ProtocalLibComomon
{
    public enum PackageResult
    {
        Success,
        Timeout
    }

    public interface IPackage
    {
    }
}

namespace ThirdGenProtocolLib
{
    public class PackageRequestV3 : ProtocalLibComomon.IPackage
    {
        public byte[] DataThree { get; set; }
        public uint ScanboardAddr { get; set; }
        public int Timeout { get; set; }
        public int SleepTime { get; set; }
        public int ScanBoardIndex { get; set; }
        public int AfterTimeout { get; set; }
    }
}
