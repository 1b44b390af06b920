// Stand-in for the SDK's scan board access and, behind it, the scan boards of a Mars card (a
// device): each package's data is stored at its address in a register table.
using System.Collections.Generic;
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;

namespace ScanBoardAccessor
{
    public interface IDataAccessor
    {
        PackageResult SendDataNew(IPackage package, bool waitReply, List<AbstractEquipment> listEquipment, bool isBroadcast, int clientTimeout, bool retry, byte deviceType);
    }

    public class SendScanBoardParameters
    {
        public static SendScanBoardParameters Instance { get; } = new SendScanBoardParameters();

        public IDataAccessor Accessor { get; } = new ScanBoardRegisters();
    }

    public class ScanBoardRegisters : IDataAccessor
    {
        /// <summary>
        /// The data last written at each address.
        /// </summary>
        public SortedDictionary<uint, byte[]> Registers { get; } = new SortedDictionary<uint, byte[]>();

        public uint LastAddress { get; private set; }

        /// <summary>
        /// Addresses whose scan board gives no reply: writes there time out and store nothing.
        /// </summary>
        public HashSet<uint> Unanswered { get; } = new HashSet<uint>();

        public PackageResult SendDataNew(IPackage package, bool waitReply, List<AbstractEquipment> listEquipment, bool isBroadcast, int clientTimeout, bool retry, byte deviceType)
        {
            PackageRequestV3 request = (PackageRequestV3)package;
            if (Unanswered.Contains(request.ScanboardAddr)) return PackageResult.Timeout;
            Registers[request.ScanboardAddr] = request.DataThree;
            LastAddress = request.ScanboardAddr;
            return PackageResult.Success;
        }
    }
}
