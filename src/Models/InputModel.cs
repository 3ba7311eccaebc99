namespace LandaLix.Models
{
    /// <summary>
    /// 信号源
    /// </summary>
    public class InputModel
    {
    }
}
