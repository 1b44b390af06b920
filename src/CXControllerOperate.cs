/*
 * Implements the controller command interface for one connection kind. Entering or leaving smart
 * mode and changing the control mode report success without sending anything to the device. All
 * hit-screen work happens in a local window placed at the top-left corner and kept topmost.
 * SetDVIHitScreenDisplay creates and shows that window and keeps it in _hitScreenForm. The point
 * methods and ExitDVIHitScreenDisplay then act on that window and do nothing while no window
 * exists.
 */
using System;
using System.Collections.Generic;
using ProtocalLibComomon;
using ControllerLib;
using Nova.SampleFrameWork.Common;
using SI.ControllerMode.Equipment;

namespace ControllerParamOperate
{
    public class CXControllerOperate : AbstractService<CXControllerOperate>, IControllerParamCommand
    {
        /// <summary>
        /// Set by SetDVIHitScreenDisplay; ExitDVIHitScreenDisplay closes the window but leaves this
        /// reference set.
        /// </summary>
        private Common.Controls.BlankScreen _hitScreenForm;

        /// <summary>
        /// Returns Success without touching any equipment; listEquip is not read.
        /// </summary>
        public PackageResult EnterSmartMode(List<AbstractEquipment> listEquip = null)
        {
            return PackageResult.Success;
        }

        public PackageResult ExitSmartMode(List<AbstractEquipment> listEquip = null)
        {
            return PackageResult.Success;
        }

        /// <summary>
        /// Returns false only for a null parameter; every step type returns true, including those
        /// that show nothing.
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

                    // Each call builds a new window and overwrites the reference; a window shown
                    // earlier is not closed at this point.
                    _hitScreenForm = new Common.Controls.BlankScreen();
                    _hitScreenForm.Left = 0;
                    _hitScreenForm.Top = 0;
                    _hitScreenForm.Topmost = true;
                    _hitScreenForm.SetDVIZoneInfo(hitScreenParam.BackWidth, hitScreenParam.BackHeight, hitScreenParam.MidWidth, hitScreenParam.MidHeight, hitScreenParam.BackColor,hitScreenParam.MidColor);
                    _hitScreenForm.Show();
                    break;
                // The cut step also splits the middle zone into a grid and lights one point before
                // showing, so the grid opens with a point already lit. The grid call takes
                // MidHeight before MidWidth, the reverse of the order SetDVIZoneInfo uses.
                case Common.SmartSetting.Enum.AutoSetStepType.CutSet:
                    _hitScreenForm = new Common.Controls.BlankScreen();
                    _hitScreenForm.Left = 0;
                    _hitScreenForm.Top = 0;
                    _hitScreenForm.Topmost = true;
                    _hitScreenForm.SetDVIZoneInfo(hitScreenParam.BackWidth, hitScreenParam.BackHeight, hitScreenParam.MidWidth, hitScreenParam.MidHeight, hitScreenParam.BackColor,hitScreenParam.MidColor);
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
            if (_hitScreenForm != null)
            {
                _hitScreenForm.AddLightPoint(count);
            }

        }

        /// <summary>
        /// autoStepType is not read; this closes whatever window exists and always returns true.
        /// </summary>
        public bool ExitDVIHitScreenDisplay(Common.SmartSetting.Enum.AutoSetStepType autoStepType)
        {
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

        /// <summary>
        /// Calls DeletePonit once for each count, so a count of zero or less removes nothing.
        /// </summary>
        public void RemoveLightPoint(int count = 1)
        {
            if (_hitScreenForm != null)
            {
                for (int i = 0; i < count; i++)
                {
                    _hitScreenForm.DeletePonit();
                }
            }
        }

        /// <summary>
        /// Returns Success for every mode without sending anything.
        /// </summary>
        public PackageResult SetControlSmartMode(Common.SmartSetting.Enum.ControlWorkMode mode, List<AbstractEquipment> listEquip = null)
        {
            return PackageResult.Success;
        }

        /// <summary>
        /// This class keeps no point count, so there is nothing to record, unlike
        /// MXControllerOperate.
        /// </summary>
        public void RememberTotalPointBeforeCutMode()
        {
        }
    }
}
