/*
 * Turns one connection record into flat, bindable text fields. Each constructor copies the name
 * and way from the model, then reads the address and port from the network or serial subtype,
 * turning its number into text. Each setter raises a change notification only when the new value
 * differs from the stored one.
 */
using LandaLix.Models;

namespace LandaLix
{
	public class ConnectionDataViewModel : BaseViewModel
	{
		private string name;
		private ConnectionWay way;
		private string address;
		private string port;
		private bool isSelected;

		/// <summary>
		/// Keeps the source model. This class never writes edits to Name, Way, Address or Port back
		/// into it.
		/// </summary>
		public ConnectionDataModel ConnectionData { get; private set; }
		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					NotifyPropertyChanged(nameof(Name));
				}
			}
		}

		public ConnectionWay Way
		{
			get { return way; }
			set
			{
				if (way != value)
				{
					way = value;
					NotifyPropertyChanged(nameof(Way));
				}
			}
		}

		public string Address
		{
			get { return address; }
			set
			{
				if (address != value)
				{
					address = value;
					NotifyPropertyChanged(nameof(Address));
				}
			}
		}

		public string Port
		{
			get { return port; }
			set
			{
				if (port != value)
				{
					port = value;
					NotifyPropertyChanged(nameof(Port));
				}
			}
		}

		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				if (isSelected != value)
				{
					isSelected = value;
					NotifyPropertyChanged(nameof(IsSelected));
				}
			}
		}

		public ConnectionDataViewModel(ConnectionDataModel connectionData)
		{
			ConnectionData = connectionData;
			Name = ConnectionData.Name;
			Way = connectionData.Way;
			// The way decides which subtype the model is read as: Net gives address and port
			// number, Com gives port name and rate. For example, a Com model with rate 9600 yields
			// Port "9600". Any other way leaves Address and Port null.
			switch (ConnectionData.Way)
			{
				case ConnectionWay.Net:
					Address = (ConnectionData as NetConnectionDataModel).NetAddress;
					Port = (ConnectionData as NetConnectionDataModel).NetPort.ToString();
					break;
				case ConnectionWay.Com:
					Address = (ConnectionData as ComConnectionDataModel).PortName;
					Port = (ConnectionData as ComConnectionDataModel).PortRate.ToString();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Maps fields the same way as the other constructor, but takes the connection from the
		/// wall record's WallConnectionData.
		/// </summary>
		public ConnectionDataViewModel(WallDataModel wallData)
		{
			ConnectionData = wallData.WallConnectionData;
			Name = ConnectionData.Name;
			Way = ConnectionData.Way;
			switch (ConnectionData.Way)
			{
				case ConnectionWay.Net:
					Address = (ConnectionData as NetConnectionDataModel).NetAddress;
					Port = (ConnectionData as NetConnectionDataModel).NetPort.ToString();
					break;
				case ConnectionWay.Com:
					Address = (ConnectionData as ComConnectionDataModel).PortName;
					Port = (ConnectionData as ComConnectionDataModel).PortRate.ToString();
					break;
				default:
					break;
			}
		}
	}
}
