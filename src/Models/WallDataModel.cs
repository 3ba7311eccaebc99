/*
 * Connects to one wall when constructed and wraps its text protocol: each request is a formatted
 * command plus a newline, each reply an ASCII line. The constructor reads the wall's grid with
 * WALL and, only if that succeeds, its layout names with LAYOUTS; otherwise it disconnects and
 * IsReady stays false. List replies hold items separated by semicolons and words separated by
 * spaces, and commands that change the wall succeed only on an exact OK reply.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace LandaLix.Models
{
    /// <summary>
    /// One wall controller and all traffic with it: one ASCII line a request, one line a reply.
    /// </summary>
    public class WallDataModel
    {
        #region consts
        private static readonly string okReply = "OK";
        private static readonly string errorReply = "ERR";
        #endregion
        #region properties
        private IConnectionManager connectionManager;
        public string Name { get; private set; }
        public ConnectionDataModel WallConnectionData { get; private set; }
        public bool IsReady { get; private set; }
        public List<LayoutModel> Layouts { get; private set; }
        public int Rows { get; private set; }
        public int Columns { get; private set; }
        public int ScreenWidth { get; private set; }
        public int ScreenHeight { get; private set; }
        /// <summary>
        /// Each screen's input, row by row.
        /// </summary>
        public List<int> Inputs { get; private set; }
        #endregion
        #region ctor
        public WallDataModel(IConfigurator configurator, string name, ConnectionDataModel connectionData)
        {
            Name = name;
            WallConnectionData = connectionData;
            // Set before connecting, so a failed connection still leaves an empty list rather than
            // null.
            Layouts = new List<LayoutModel>();
            switch (connectionData.Way)
            {
                case ConnectionWay.Net:
                    // Each subclass sets Way in its constructor, so the as cast matches the chosen
                    // manager.
                    connectionManager = new NetConnectionManager(connectionData as NetConnectionDataModel);
                    break;
                case ConnectionWay.Com:
                    connectionManager = new ComConnectionManager(connectionData as ComConnectionDataModel);
                    break;
            }
            if (connectionManager.Connect())
            {
                IsReady = ReadWall();
                if (IsReady)
                {
                    // The first word of each item is the layout name, so "A;B" gives layouts A and
                    // B.
                    Layouts = RequestList("LAYOUTS").Select(item => new LayoutModel(item[0])).ToList();
                }
                else
                {
                    connectionManager.Disconnect();
                }
            }
        }
        #endregion
        #region methods
        public List<FieldModel> ReadWindows()
        {
            // Each item is six integers in CreateField's order, one item per window.
            return RequestList("WINDOWS").Select(item => CreateField(item.Select(int.Parse).ToArray())).ToList();
        }
        public List<WallDeviceModel> ReadDevices(Action<WallDeviceModel> selectionHandler)
        {
            return RequestList("DEVICES").Select(item => new WallDeviceModel(item[0], item[1], selectionHandler)).ToList();
        }
        public bool MoveWindow(int id, int x, int y, int width, int height)
        {
            // Any reply other than OK, including none, is reported as false.
            return Request(connectionManager.ExchangeWithDelay, "MOVE {0} {1} {2} {3} {4}", id, x, y, width, height) == okReply;
        }
        /// <summary>
        /// Moves block index of overlay window id; the rectangle is in pixels inside the window.
        /// </summary>
        public bool MoveBlock(int id, int index, int x, int y, int width, int height)
        {
            return Request(connectionManager.ExchangeWithDelay, "BLOCK {0} {1} {2} {3} {4} {5}", id, index, x, y, width,
                height) == okReply;
        }
        public bool LoadLayout(string name)
        {
            return Request(connectionManager.ExchangeForLayoutDelay, "LOAD {0}", name) == okReply;
        }
        public bool DeleteLayout(string name)
        {
            if (Request(connectionManager.Exchange, "DELETE {0}", name) != okReply)
            {
                return false;
            }
            // Local layout entries are removed only after the wall confirms with OK.
            Layouts.RemoveAll(item => item.Name == name);
            return true;
        }
        public void Disconnect()
        {
            connectionManager.Disconnect();
        }
        private bool ReadWall()
        {
            var reply = Request(connectionManager.Exchange, "WALL");
            // Null means the send or read failed; ERR means the wall refused.
            if (reply == null || reply == errorReply)
            {
                return false;
            }
            // For example "2 3 1920 1080 5 6 7 8 9 10" gives 2 rows, 3 columns, 1920 by 1080
            // screens and six inputs. WallDataViewModel reads one input per screen, so the reply
            // must carry Rows*Columns of them.
            var values = reply.Split(' ').Select(int.Parse).ToList();
            Rows = values[0];
            Columns = values[1];
            ScreenWidth = values[2];
            ScreenHeight = values[3];
            Inputs = values.Skip(4).ToList();
            return true;
        }
        /// <summary>
        /// Splits a list reply into its items and each item into its words; no reply gives none.
        /// </summary>
        private List<string[]> RequestList(string command)
        {
            var reply = Request(connectionManager.Exchange, command);
            if (reply == null || reply == errorReply)
            {
                return new List<string[]>();
            }
            // Empty items are dropped, so "A;;B;" gives two items.
            return reply.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(item => item.Split(' ')).ToList();
        }
        private string Request(ExchangeDataDelegate exchange, string format, params object[] args)
        {
            // Invariant culture keeps numbers free of culture-specific formatting before ASCII
            // encoding.
            var reply = exchange(Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, format, args) + "\n"));
            return reply == null ? null : Encoding.ASCII.GetString(reply);
        }
        /// <summary>
        /// values: id, kind, x, y, width, height.
        /// </summary>
        private static FieldModel CreateField(int[] values)
        {
            var kind = (InputKind)values[1];
            // DVI is a plain window; every other kind becomes an overlay split into blocks by that
            // kind.
            if (kind == InputKind.DVI)
            {
                return new SimpleFieldModel(values[0], values[2], values[3], values[4], values[5]);
            }
            return new OverlayFieldModel(values[0], kind, values[2], values[3], values[4], values[5]);
        }
        #endregion
    }
}
