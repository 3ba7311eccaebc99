namespace LandaLix.Models
{
    /// <summary>
    /// 关闭控制器
    /// </summary>
    public delegate void CloseDelegate(FieldModel field);
    /// <summary>
    /// 占用窗口
    /// </summary>
    public delegate void OccupyDelegate(FieldModel field, bool occupy);
    /// <summary>
    /// 最大化
    /// </summary>
    public delegate void MaximizeDelegate(FieldModel field, bool maximize);
    /// <summary>
    /// 编辑大小和位置
    /// </summary>
    public delegate void EditSizePositionDelegate(FieldModel field);
    /// <summary>
    /// 点击信源（工具菜单）
    /// </summary>
    /// <param name="input">当前信源</param>
    /// <param name="actionIndex">点击的序号</param>
    public delegate void InputClickDelegate(InputModel input, int actionIndex);

    /// <summary>
    /// CBD模式变化
    /// </summary>
    public delegate void CBDModeDelegate(FieldModel field);
    /// <summary>
    /// 移动窗口完成
    /// </summary>
    public delegate void MoveFinishedDelegate(FieldModel field);

    /// <summary>
    /// 菜单点击事件
    /// </summary>
    public delegate void MenuItemClickDelegate(string id);
}
