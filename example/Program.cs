using System;
using Common.SmartSetting.Enum;
using ControllerParamOperate;
using ScanBoardAccessor;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using Singleton;

// The host program selects a Mars network card, then drives it into smart mode and out again.
NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.MarsNetworkCard;
IControllerParamCommand command = ContrllerParamOperCommon.Instance.ControllerParamOper;

Console.WriteLine("EnterSmartMode: " + command.EnterSmartMode());
Console.WriteLine("SetControlSmartMode: " + command.SetControlSmartMode(ControlWorkMode.Smart));
Console.WriteLine("ExitSmartMode: " + command.ExitSmartMode());

// What the scan boards now hold.
foreach (var register in ((ScanBoardRegisters)SendScanBoardParameters.Instance.Accessor).Registers)
{
    Console.WriteLine($"0x{register.Key:X8} ({register.Value.Length} bytes): {BitConverter.ToString(register.Value, 0, Math.Min(register.Value.Length, 8))}");
}
