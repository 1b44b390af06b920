/*
 * Checks which command set each connection mode selects and what the Mars set writes to the stub
 * scan boards. Select stores the mode in the shared selection, calls SetCommand and returns the
 * command set that results. The Mars tests then read the register table, which the stub fills on
 * every successful write.
 */
using System;
using System.Linq;
using Common.SmartSetting.Enum;
using ControllerParamOperate;
using ScanBoardAccessor;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using Singleton;
using Xunit;

namespace ControllerParamOperate.Tests
{
    /// <summary>
    /// The selection, the command set and the scan boards are shared singletons, so these tests
    /// run one after another.
    /// </summary>
    public class ControllerParamOperateTests
    {
        /// <summary>
        /// The cast holds because the stub accessor is a ScanBoardRegisters, so the tests can read
        /// its register table and make addresses unanswered.
        /// </summary>
        private static readonly ScanBoardRegisters ScanBoards = (ScanBoardRegisters)SendScanBoardParameters.Instance.Accessor;

        private static IControllerParamCommand Select(EquipmentConnectionMode mode)
        {
            NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode = mode;
            ContrllerParamOperCommon.Instance.SetCommand();
            return ContrllerParamOperCommon.Instance.ControllerParamOper;
        }

        /// <summary>
        /// Wifi and Ethernet both expect the CX set, so two modes share one command set.
        /// </summary>
        [Theory]
        [InlineData(EquipmentConnectionMode.Wifi, typeof(CXControllerOperate))]
        [InlineData(EquipmentConnectionMode.Ethernet, typeof(CXControllerOperate))]
        [InlineData(EquipmentConnectionMode.XxNetworkCard, typeof(MXControllerOperate))]
        [InlineData(EquipmentConnectionMode.MarsNetworkCard, typeof(MarsControllerOperate))]
        public void SetCommandPicksTheCommandSetOfTheConnectionMode(EquipmentConnectionMode mode, Type expected)
        {
            Assert.IsType(expected, Select(mode));
        }

        [Fact]
        public void MarsEnterSmartModeSetsUpEveryChannel()
        {
            IControllerParamCommand command = Select(EquipmentConnectionMode.MarsNetworkCard);
            // The table is cleared first so that keys left by earlier tests cannot satisfy the
            // lookups below.
            ScanBoards.Registers.Clear();

            Assert.Equal(ProtocalLibComomon.PackageResult.Success, command.EnterSmartMode());

            Assert.Equal(new byte[] { 1 }, ScanBoards.Registers[0x02000040]);
            Assert.Equal(new byte[] { 0xe8, 0x3 }, ScanBoards.Registers[0x31000220]);
            for (uint i = 0; i < 16; i++)
            {
                // There are 16 blocks, 0x1000 apart: i = 15 gives 0x0400F000, and each block must
                // hold 2000 zero bytes.
                byte[] block = ScanBoards.Registers[0x04000000 + i * 0x1000];
                Assert.Equal(2000, block.Length);
                Assert.All(block, b => Assert.Equal(0, b));
            }
            Assert.Equal(new byte[] { 0, 2, 0, 2, 0, 0 }, ScanBoards.Registers[0x20000BA]);
            // LastAddress changes on each stored write, so this checks which address the last
            // successful write of EnterSmartMode went to.
            Assert.Equal(0x03100100u, ScanBoards.LastAddress);
        }

        [Fact]
        public void MarsEnterSmartModeStopsAtTheFirstUnansweredWrite()
        {
            IControllerParamCommand command = Select(EquipmentConnectionMode.MarsNetworkCard);
            ScanBoards.Registers.Clear();
            // A write to this address times out in the stub and stores nothing. The test expects
            // EnterSmartMode to return that Timeout and never to reach 0x31000000.
            ScanBoards.Unanswered.Add(0x02000024);
            try
            {
                Assert.Equal(ProtocalLibComomon.PackageResult.Timeout, command.EnterSmartMode());
                Assert.False(ScanBoards.Registers.ContainsKey(0x31000000));
            }
            finally
            {
                // ScanBoards is shared, so leaving the address unanswered would make writes to it
                // time out in later tests.
                ScanBoards.Unanswered.Clear();
            }
        }

        [Fact]
        public void MarsExitSmartModeClearsTheSmartRegister()
        {
            IControllerParamCommand command = Select(EquipmentConnectionMode.MarsNetworkCard);
            // Entering first writes 1 at 0x02000040, so the 0 asserted below must come from
            // ExitSmartMode.
            command.EnterSmartMode();

            command.ExitSmartMode();

            Assert.Equal(new byte[] { 0 }, ScanBoards.Registers[0x02000040]);
        }

        [Fact]
        public void MarsSetControlSmartModeSendsTheModeByte()
        {
            // Smart has the value 1 in ControlWorkMode, and that is the single byte expected here.
            Select(EquipmentConnectionMode.MarsNetworkCard).SetControlSmartMode(ControlWorkMode.Smart);

            Assert.Equal(new byte[] { 1 }, ScanBoards.Registers[0x02020004]);
        }
    }
}
