/*
 * Implements the controller command interface by writing parameter packages to scan boards through
 * the shared IDataAccessor. The hit screen always uses a local blank-screen window, as in
 * CXControllerOperate. EnterSmartMode writes a fixed sequence of packages; each is built by
 * GetPackage from a byte array and a 32-bit address tag and sent by SendPackage. ExitSmartMode
 * writes 0 to the same address that the sequence first sets to 1. SetControlSmartMode writes the
 * mode's byte value to a single address.
 */
using System;
using System.Collections.Generic;
using ProtocalLibComomon;
using Nova.SampleFrameWork.Common;
using ScanBoardAccessor;
using ThirdGenProtocolLib;
using SI.ControllerMode.Equipment;

namespace ControllerParamOperate
{
    public class MarsControllerOperate : AbstractService<MarsControllerOperate>, IControllerParamCommand
    {
        /// <summary>
        /// 屏幕显示面
        /// </summary>
        private Common.Controls.BlankScreen _hitScreenForm;
        private bool _HwHitScreen = false;

        /// <summary>
        /// 扫描板参数访问
        /// </summary>
        private IDataAccessor dataAccessor = SendScanBoardParameters.Instance.Accessor;

        /// <summary>
        /// Every write waits up to 3000 ms; the first write that fails stops the setup and its
        /// result is returned.
        /// </summary>
        public PackageResult EnterSmartMode(List<AbstractEquipment> listEquip = null)
        {
            // Only this first write passes a device type of 0; every other write here uses the
            // default of 1.
            PackageResult result = SendPackage(GetPackage(new byte[1] { 1 }, 0x02000040, 0, 3000, 0, 0), null, false, 3000, 0);
            if (result != PackageResult.Success) return result;
            result = SendPackage(GetPackage(new byte[4] { 0, 0, 0, 0 }, 0x02000028, 0, 3000, 0, 0), null, false, 3000);
            if (result != PackageResult.Success) return result;
            result = SendPackage(GetPackage(new byte[4] { 0, 2, 0, 2 }, 0x02000024, 0, 3000, 0, 0), null, false, 3000);
            if (result != PackageResult.Success) return result;

            // For each index from 0 to 15, three writes follow. The first sends two bytes to an
            // address in one of two blocks of eight, spaced 32 apart (i=3 gives 0x31000060, i=9
            // gives 0x31000220). The second sends 2000 zero bytes to 0x04000000 plus i times
            // 0x1000 (i=2 gives 0x04002000). The third sends six bytes to modId.
            for (int i = 0; i < 16; i++)
            {
                result = SendPackage(GetPackage(new byte[2] { 0xe8, 0x3 }, (uint)(i < 8 ? (0x31000000 + i * 32) : (0x31000200 + (i - 8) * 32)), 0, 3000, 0, 0), null, false, 3000);
                if (result != PackageResult.Success) return result;
                result = SendPackage(GetPackage(new byte[4000 / 2], (uint)
                    (0x04000000 + i * 0x1000), 0, 3000, 0, 0), null, false, 3000);
                if (result != PackageResult.Success) return result;
                // modId steps by 9 from a different base for each group of indexes. For 0 to 3 the
                // base is 0x2000051 (i=2 gives 0x2000063). For 4 to 7 it is 0x20000B1 (i=5 gives
                // 0x20000BA). For 8 to 15 it is 0x2000131 (i=10 gives 0x2000143).
                uint modId = 0x2000051;
                if (i >= 16) modId = 0x2010241 + (uint)(i - 16) * 0x9;
                else if (i >= 8) modId = 0x2000131 + (uint)(i - 8) * 0x9;
                else if (i >= 4) modId = 0x20000B1 + (uint)(i - 4) * 0x9;
                else modId = 0x2000051 + (uint)i * 0x9;
                result = SendPackage(GetPackage(new byte[6] { 0, 2, 0, 2, 0, 0 }, modId, 0, 3000, 0, 0), null, false, 3000);
                if (result != PackageResult.Success) return result;

            }
            // A single zero byte is written after the loop, and only once every earlier write has
            // succeeded.
            result = SendPackage(GetPackage(new byte[] { 0x00 }, 0x03100100, 0, 3000, 0, 0), null, false, 3000);
            if (result != PackageResult.Success) return result;

            return PackageResult.Success;
        }

        public PackageResult ExitSmartMode(List<AbstractEquipment> listEquip = null)
        {
            // Returns the accessor's result for the single write; listEquip is not read.
            return SendPackage(GetPackage(new byte[1] { 0 }, 0x02000040, 0, 3000, 0, 0), null, false, 3000);
        }

        /// <summary>
        /// Returns false only for a null parameter. Each shown step builds a new window and
        /// overwrites the reference without closing an earlier one.
        /// </summary>
        public bool SetDVIHitScreenDisplay(Common.SmartSetting.Enum.AutoSetStepType autoStepType, Common.SmartSetting.CommonData.HitScreenParam hitScreenParam)
        {
            if (hitScreenParam == null)
            {
                return false;
            }

            switch (autoStepType)
            {
                case Common.SmartSetting.Enum.AutoSetStepType.PositionSet:
                case Common.SmartSetting.Enum.AutoSetStepType.ColorSet:
                case Common.SmartSetting.Enum.AutoSetStepType.BrightSet:
                case Common.SmartSetting.Enum.AutoSetStepType.GammaSet:

                    _hitScreenForm = new Common.Controls.BlankScreen();
                    _hitScreenForm.Left = 0;
                    _hitScreenForm.Top = 0;
                    _hitScreenForm.Topmost = true;
                    _hitScreenForm.SetDVIZoneInfo(hitScreenParam.BackWidth, hitScreenParam.BackHeight, hitScreenParam.MidWidth, hitScreenParam.MidHeight, hitScreenParam.BackColor, hitScreenParam.MidColor);
                    _hitScreenForm.Show();
                    break;
                case Common.SmartSetting.Enum.AutoSetStepType.CutSet:
                    _hitScreenForm = new Common.Controls.BlankScreen();
                    _hitScreenForm.Left = 0;
                    _hitScreenForm.Top = 0;
                    _hitScreenForm.Topmost = true;
                    _hitScreenForm.SetDVIZoneInfo(hitScreenParam.BackWidth, hitScreenParam.BackHeight, hitScreenParam.MidWidth, hitScreenParam.MidHeight, hitScreenParam.BackColor, hitScreenParam.MidColor);
                    _hitScreenForm.GridSegmentation(hitScreenParam.MidHeight, hitScreenParam.MidWidth);
                    _hitScreenForm.AddLightPoint();       //画第一个点
                    _hitScreenForm.Show();
                    break;
                default:
                    break;
            }

            return true;
        }

        public void AddLightPoint(int count = 1)
        {
            // Does nothing when no window has been created yet.
            if (_hitScreenForm != null)
            {
                _hitScreenForm.AddLightPoint(count);
            }

        }

        public bool ExitDVIHitScreenDisplay(Common.SmartSetting.Enum.AutoSetStepType autoStepType)
        {
            // autoStepType is not read; the window is closed but the reference is kept, and the
            // method always returns true.
            if (_hitScreenForm != null)
            {
                _hitScreenForm.Close();
            }

            return true;
        }

        public void ClearAllLightPoint()
        {
            if (_hitScreenForm != null)
            {
                _hitScreenForm.DeletAllPoint();
            }
        }

        public void RemoveLightPoint(int count = 1)
        {
            if (_hitScreenForm != null)
            {
                // Deletes one point per iteration, so only a positive count has any effect.
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        _hitScreenForm.DeletePonit();
                    }
                }
            }
        }

        /// <summary>
        /// 获取一个标准包
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="tag">tag标记</param>
        /// <param name="sleepTime">发送延时</param>
        /// <param name="timeout">超时时间</param>
        /// <returns></returns>
        private PackageRequestV3 GetPackage(byte[] data, uint tag, int sleepTime = 0, int timeout = 0, int afterTimeOut = 0, int scanboardindex = 0)
        {
            // The tag becomes ScanboardAddr. Every call in this class passes a sleep time of 0.
            // All calls pass a timeout of 3000 except SetControlSmartMode, which keeps the default
            // of 0.
            return new PackageRequestV3()
            {
                DataThree = data,
                ScanboardAddr = tag,
                Timeout = timeout,
                SleepTime = sleepTime,
                ScanBoardIndex = scanboardindex,
                AfterTimeout = afterTimeOut
            };
        }

        public PackageResult SetControlSmartMode(Common.SmartSetting.Enum.ControlWorkMode mode, List<AbstractEquipment> listEquip = null)
        {
            // The mode is cast to byte, so only its low eight bits are sent. The default client
            // timeout of 30000 applies, and listEquip is not read.
            return SendPackage(GetPackage(new byte[1] { (byte)mode }, 0x02020004));
        }

        /// <summary>
        /// 发送包
        /// </summary>
        /// <param name="package"></param>
        /// <param name="listEquipment"></param>
        /// <param name="isBroadcast"></param>
        /// <param name="clientTimeout"></param>
        /// <returns></returns>
        private PackageResult SendPackage(IPackage package, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000, byte deviceType = 1)
        {
            // Forwards the package, equipment list, client timeout and device type to the accessor
            // with fixed flag values, and returns its result unchanged.
            return dataAccessor.SendDataNew(package, true, listEquipment, false, clientTimeout, false, deviceType);
        }

        /// <summary>
        /// This class keeps no point count, so there is nothing to record.
        /// </summary>
        public void RememberTotalPointBeforeCutMode()
        {
        }
    }
}
