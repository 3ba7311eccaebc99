namespace LandaLix.Models
{
    /// <summary>
    /// 大屏通信管理方案
    /// </summary>
    public interface IConnectionManager
    {
        /// <summary>
        /// 链接
        /// </summary>
        bool Connect();
        /// <summary>
        /// 断开链接
        /// </summary>
        void Disconnect();
        /// <summary>
        /// 发送数据
        /// </summary>
        bool Send(byte[] data);
        /// <summary>
        /// 接收数据
        /// </summary>
        byte[] Receive();
        /// <summary>
        /// 交换数据
        /// </summary>
        byte[] Exchange(byte[] data);
        /// <summary>
        /// 获取带窗口位置变化延迟的数据
        /// </summary>
        byte[] ExchangeWithDelay(byte[] data);
        /// <summary>
        /// 融合时候用的，执行完会立即退出
        /// </summary>
        byte[] ExchangeForLayoutDelay(byte[] data);
    }
}
