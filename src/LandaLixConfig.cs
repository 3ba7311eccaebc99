/*
 * Declares the choice between network and serial connection, the delegates through which a command
 * byte sequence is handed on and reply bytes or a success flag come back, and the interface for
 * loading and saving a Configuration.
 */
using LandaLix.Models;

namespace LandaLix
{
    /// <summary>
    /// 连接方式，二选一
    /// </summary>
    public enum ConnectionWay
    {
        /// <summary>
        /// 网络
        /// </summary>
        Net,
        /// <summary>
        /// 串口
        /// </summary>
        Com,
    }

    public delegate byte[] ExchangeDataDelegate(byte[] commandSequence);

    /// <summary>
    /// Receives a field together with the largest width and height it may take.
    /// </summary>
    public delegate void EditFieldSizePositionDelegate(FieldModel field,int maxWidth,int maxHeight);

    public delegate byte[] ExchangeWithDelayDataDelegate(byte[] commandSequence);
    public delegate byte[] ExchangeWithLayoutDelayDataHandler(byte[] commandSequence);

    public interface IConfigurator
    {
        Configuration Config { get; }
        /// <summary>
        /// 加载配置
        /// </summary>
        /// <returns>返回加载是否成功</returns>
        bool LoadConfiguration();
        /// <summary>
        /// 保存配置
        /// </summary>
        /// <returns>返回是否保存成功</returns>
        bool SaveConfiguration();
    }
    /// <summary>
    /// 发送命令
    /// </summary>
    public delegate bool SendCommandDelegate(byte[] commandSequence);
}
