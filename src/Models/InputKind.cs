namespace LandaLix.Models
{
    /// <summary>
    /// 信号源类型
    /// </summary>
    public enum InputKind
    {
        /// <summary>
        /// 无定义
        /// </summary>
        None = 0x00,
        /// <summary>
        /// DVI口
        /// </summary>
        DVI = 0x02,
        /// <summary>
        /// 画中画1窗口
        /// </summary>
        IP1 = 0x0B,
        /// <summary>
        /// 画中画4窗口
        /// </summary>
        IP4 = 0x0C,
        /// <summary>
        /// 画中画9窗口
        /// </summary>
        IP9 = 0x0D,
        /// <summary>
        /// 画中画16窗口
        /// </summary>
        IP16 = 0x0E,
    }
}
