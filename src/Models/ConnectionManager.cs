/*
 * Line-based transport to a wall: each subclass opens its own stream in Connect, and the base
 * class writes requests and reads replies up to a newline on it. Network connections use a
 * TcpClient with a three-second connect wait and read timeout; serial connections open a
 * SerialPort with the same read timeout. Every I/O failure is logged and turned into false or null
 * instead of an exception, and Exchange returns null if either half fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;

namespace LandaLix.Models
{
    /// <summary>
    /// Talks to a wall over a stream: one request line out, one reply line back.
    /// </summary>
    public abstract class ConnectionManager : IConnectionManager
    {
        #region consts
        /// <summary>
        /// Milliseconds, used for the TCP connect wait and for both read timeouts.
        /// </summary>
        protected static readonly int timeout = 3000;
        /// <summary>
        /// The wall needs a moment to move its windows before it answers.
        /// </summary>
        private static readonly int windowDelay = 100;
        #endregion
        protected Stream stream;
        #region methods
        public abstract bool Connect();
        public virtual void Disconnect()
        {
            // With the stream cleared, later Send or Receive calls fail and are reported as false
            // or null.
            stream?.Close();
            stream = null;
        }
        public bool Send(byte[] data)
        {
            try
            {
                stream.Write(data, 0, data.Length);
                stream.Flush();
                return true;
            }
            catch (Exception ex)
            {
                LogManager.Write(ex.Message);
                return false;
            }
        }
        public byte[] Receive()
        {
            try
            {
                var reply = new List<byte>();
                int next;
                // Reads byte by byte; the newline ends the reply and is not included, so "OK"
                // followed by a newline gives two bytes.
                while ((next = stream.ReadByte()) != '\n')
                {
                    // -1 means the peer closed the stream before a newline; a read timeout throws
                    // instead, and both end as null.
                    if (next < 0)
                    {
                        throw new EndOfStreamException("The wall closed the connection");
                    }
                    reply.Add((byte)next);
                }
                return reply.ToArray();
            }
            catch (Exception ex)
            {
                LogManager.Write(ex.Message);
                return null;
            }
        }
        public byte[] Exchange(byte[] data)
        {
            return Send(data) ? Receive() : null;
        }
        public byte[] ExchangeWithDelay(byte[] data)
        {
            if (!Send(data))
            {
                return null;
            }
            Thread.Sleep(windowDelay);
            return Receive();
        }
        public byte[] ExchangeForLayoutDelay(byte[] data)
        {
            return Exchange(data);
        }
        #endregion
    }

    public class NetConnectionManager : ConnectionManager
    {
        private readonly NetConnectionDataModel connectionData;
        private TcpClient client;
        public NetConnectionManager(NetConnectionDataModel connectionData)
        {
            this.connectionData = connectionData;
        }
        public override bool Connect()
        {
            client = new TcpClient();
            try
            {
                // Wait returns false if the connect has not completed in time; a refused
                // connection throws from Wait and is unwrapped by GetBaseException below.
                if (!client.ConnectAsync(connectionData.NetAddress, connectionData.NetPort).Wait(timeout))
                {
                    throw new TimeoutException(string.Format("No answer from {0}:{1}", connectionData.NetAddress,
                        connectionData.NetPort));
                }
                client.ReceiveTimeout = timeout;
                stream = client.GetStream();
                return true;
            }
            catch (Exception ex)
            {
                LogManager.Write(ex.GetBaseException().Message);
                // On failure the client is closed and stream stays null.
                client.Close();
                return false;
            }
        }
        public override void Disconnect()
        {
            base.Disconnect();
            client?.Close();
        }
    }

    public class ComConnectionManager : ConnectionManager
    {
        private readonly SerialPort port;
        public ComConnectionManager(ComConnectionDataModel connectionData)
        {
            // The port is created here but opened only in Connect.
            port = new SerialPort(connectionData.PortName, connectionData.PortRate) { ReadTimeout = timeout };
        }
        public override bool Connect()
        {
            try
            {
                port.Open();
                stream = port.BaseStream;
                return true;
            }
            catch (Exception ex)
            {
                LogManager.Write(ex.Message);
                return false;
            }
        }
        public override void Disconnect()
        {
            base.Disconnect();
            port.Close();
        }
    }
}
