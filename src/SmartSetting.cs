using System.Windows.Media;

namespace Common.SmartSetting.Enum
{
    /// <summary>
    /// 智能设置步骤
    /// </summary>
    public enum AutoSetStepType
    {
        PositionSet,
        ColorSet,
        BrightSet,
        GammaSet,
        CutSet
    }

    /// <summary>
    /// 控制卡工作模式
    /// </summary>
    public enum ControlWorkMode
    {
        Normal = 0,
        Smart = 1
    }
}

namespace Common.SmartSetting.CommonData
{
    /// <summary>
    /// The pattern to show: the back zone, and the middle zone at its top-left corner.
    /// </summary>
    public class HitScreenParam
    {
        public int BackWidth { get; set; }
        public int BackHeight { get; set; }
        public int MidWidth { get; set; }
        public int MidHeight { get; set; }
        public Color BackColor { get; set; }
        public Color MidColor { get; set; }
    }
}
