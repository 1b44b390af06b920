using System.Collections.Generic;
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;

namespace ControllerParamOperate
{
    /// <summary>
    /// The commands that each controller type's command set offers to the smart setting.
    /// </summary>
    public interface IControllerParamCommand
    {
        PackageResult EnterSmartMode(List<AbstractEquipment> listEquip = null);

        PackageResult ExitSmartMode(List<AbstractEquipment> listEquip = null);

        bool SetDVIHitScreenDisplay(Common.SmartSetting.Enum.AutoSetStepType autoStepType, Common.SmartSetting.CommonData.HitScreenParam hitScreenParam);

        void AddLightPoint(int count = 1);

        bool ExitDVIHitScreenDisplay(Common.SmartSetting.Enum.AutoSetStepType autoStepType);

        void ClearAllLightPoint();

        void RemoveLightPoint(int count = 1);

        PackageResult SetControlSmartMode(Common.SmartSetting.Enum.ControlWorkMode mode, List<AbstractEquipment> listEquip = null);

        /// <summary>
        /// Keeps the number of lit points so that the next cut step goes on from it.
        /// </summary>
        void RememberTotalPointBeforeCutMode();
    }
}
