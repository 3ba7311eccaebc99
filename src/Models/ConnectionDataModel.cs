/*
 * Saved connection settings, stored in the configuration as either a network or a serial-port
 * entry; XmlInclude lets the serializer read and write both subclasses in one list.
 */
using System.Xml.Serialization;

namespace LandaLix.Models
{
    /// <summary>
    /// A saved connection to a wall; each kind sets its own Way.
    /// </summary>
    [XmlInclude(typeof(NetConnectionDataModel))]
    [XmlInclude(typeof(ComConnectionDataModel))]
    public abstract class ConnectionDataModel
    {
        public string Name { get; set; }
        /// <summary>
        /// Not written to XML; each subclass constructor sets it, so deserialized entries get the
        /// right value again.
        /// </summary>
        [XmlIgnore]
        public ConnectionWay Way { get; protected set; }
    }

    public class NetConnectionDataModel : ConnectionDataModel
    {
        public string NetAddress { get; set; }
        public int NetPort { get; set; }

        public NetConnectionDataModel()
        {
            Way = ConnectionWay.Net;
        }
    }

    public class ComConnectionDataModel : ConnectionDataModel
    {
        public string PortName { get; set; }
        public int PortRate { get; set; }

        public ComConnectionDataModel()
        {
            Way = ConnectionWay.Com;
        }
    }
}
