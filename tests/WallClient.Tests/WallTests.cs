/*
 * Drives the wall view models against a WallController that serves the wall.txt data on a free
 * loopback port. xUnit makes a new instance for every test, so each one gets its own device state
 * and its own WallCollectionViewModel. Connect hands a connection to AddWallConnection and then
 * calls UpdateConnections; AssertWallShown checks the scaled view that results from the data. The
 * tests then change windows, blocks, layouts and selections through the view models and read the
 * outcome back from the device.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LandaLix;
using LandaLix.Models;
using WallDevice;
using Xunit;

namespace WallClient.Tests
{
    /// <summary>
    /// Each test talks to its own stand-in wall: 2×2 screens of 1920×1080, shown in 960×540 (scale 0.25).
    /// </summary>
    public class WallTests : IDisposable
    {
        private readonly WallController device = new WallController(Path.Combine(AppContext.BaseDirectory, "wall.txt"));
        private readonly WallCollectionViewModel walls = new WallCollectionViewModel(null);

        public WallTests()
        {
            // Port 0 lets the system choose a free port, which is read back through device.Port,
            // so tests never compete for a fixed port.
            device.Start(0);
        }

        public void Dispose()
        {
            // Stopping the listener makes its accept loop throw and end; connections that are
            // already open are not closed by this.
            device.Stop();
        }

        private WallDataViewModel Connect(ConnectionDataModel connection)
        {
            // The wall comes straight from AddWallConnection; the closed-port test shows that it
            // is null when no connection can be made, and UpdateConnections runs in either case.
            var wall = walls.AddWallConnection("wall", 960, 540, connection);
            walls.UpdateConnections();
            return wall;
        }

        private WallDataViewModel ConnectNet(int port)
        {
            return Connect(new NetConnectionDataModel { Name = "wall", NetAddress = "127.0.0.1", NetPort = port });
        }

        private static void AssertRectangle(FieldModel field, double left, double top, double width, double height)
        {
            // Comparing one array gives a single failure message that shows all four values, in
            // the order left, top, width, height.
            Assert.Equal(new[] { left, top, width, height }, new[] { field.Left, field.Top, field.Width, field.Height });
        }

        private void AssertWallShown(WallDataViewModel wall)
        {
            Assert.True(wall.IsReady);
            Assert.Equal(0.25, wall.Scale);
            Assert.Equal(new[] { 1, 2, 3, 4 }, wall.Indexes.Select(index => index.Index));
            Assert.Equal(new[] { "Input 1", "Input 2", "Input 3", "Input 4" }, wall.Inputs.Select(input => input.Caption));
            Assert.Equal(540 - 20, wall.Inputs[2].VerticalPosition);
            // A 1920×1080 window at the wall's origin, scaled by 0.25, becomes 0, 0, 480, 270.
            AssertRectangle(Assert.IsType<SimpleFieldModel>(wall.Fields[0]), 0, 0, 480, 270);
            var overlay = Assert.IsType<OverlayFieldModel>(wall.Fields[1]);
            AssertRectangle(overlay, 480, 0, 480, 270);
            // Block 3 is half of the overlay's 480×270 in each direction and starts at its middle,
            // so it is the lower right quarter.
            AssertRectangle(overlay.Blocks[3], 240, 135, 240, 135);
            Assert.All(wall.Fields, field => Assert.Same(wall, field.OwnerWall));
            Assert.Equal(new[] { "Single", "Split" }, wall.WallData.Layouts.Select(layout => layout.Name));
            Assert.Equal(new[] { "192.0.2.10", "192.0.2.11" }, wall.Devices.Select(item => item.IpAddress));
        }

        private void AssertRemoved(WallDataViewModel wall)
        {
            var closed = false;
            // The callback is set just before removal, so the flag shows that RemoveWall itself
            // raised it.
            walls.ConnectionClosed = () => closed = true;
            walls.RemoveWall(wall);
            Assert.True(closed);
            Assert.False(wall.IsActive);
            Assert.Empty(walls.ActiveItems);
        }

        [Fact]
        public void ConnectsOverTheNetworkAndDisconnects()
        {
            var wall = ConnectNet(device.Port);

            AssertWallShown(wall);
            Assert.Equal("127.0.0.1", wall.Connection.Address);
            // Connection.Port is text, holding the TCP port here and the baud rate for a serial
            // connection.
            Assert.Equal(device.Port.ToString(), wall.Connection.Port);
            Assert.Same(wall, walls.FindWallConnectionByNetAddress("127.0.0.1"));
            AssertRemoved(wall);
            Assert.Null(walls.FindWallConnectionByNetAddress("127.0.0.1"));
        }

        [Fact]
        public void ConnectsOverASerialPortAndDisconnects()
        {
            var portName = Path.Combine(Directory.CreateTempSubdirectory().FullName, "ttyWall");
            // socat creates a pseudo-terminal, links it at portName and relays its bytes to the
            // device's TCP port, so the serial client reaches the same WallController; raw,echo=0
            // keeps requests from being echoed back as replies.
            using (var socat = Process.Start("socat", $"pty,link={portName},raw,echo=0 tcp:127.0.0.1:{device.Port}"))
            {
                try
                {
                    // Waits at most 100 × 50 ms = 5 s for socat to create the link; if the link
                    // never appears, the test goes on and Connect fails.
                    for (var i = 0; i < 100 && !File.Exists(portName); i++)
                    {
                        Thread.Sleep(50);
                    }
                    var wall = Connect(new ComConnectionDataModel { Name = "wall", PortName = portName, PortRate = 115200 });

                    AssertWallShown(wall);
                    Assert.Equal(portName, wall.Connection.Address);
                    Assert.Equal("115200", wall.Connection.Port);
                    Assert.Same(wall, walls.FindWallConnectionByComName(portName));
                    AssertRemoved(wall);
                }
                finally
                {
                    // Killing socat in finally ends it even when an assertion throws; the using
                    // block then disposes the Process object.
                    socat.Kill();
                }
            }
        }

        [Fact]
        public void AClosedPortGivesNoWallAndIsLogged()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The port was just free, and after Stop nothing listens on it, so connecting to it
            // should be refused.
            listener.Stop();
            var startDirectory = Environment.CurrentDirectory;
            // logs.txt is written to the working directory, so a new empty directory means the
            // line counts include only this test's entries.
            Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Assert.Null(ConnectNet(closedPort));
                Assert.Single(File.ReadAllLines("logs.txt"));
                Assert.Null(ConnectNet(closedPort));
                // Each failed connection adds exactly one line, so after two failures there are 2
                // lines.
                Assert.Equal(2, File.ReadAllLines("logs.txt").Length);
                Assert.Empty(walls.Items);
            }
            finally
            {
                Environment.CurrentDirectory = startDirectory;
            }
        }

        [Fact]
        public void MovedAndResizedWindowsReachTheWall()
        {
            var wall = ConnectNet(device.Port);
            var window = wall.Fields[0];

            // At scale 0.25, a view offset of 100, 50 becomes 400, 200 wall pixels;
            // MoveFinishedHandler sends it, and ReadWindows reads it back from the device with the
            // size unchanged.
            window.MoveView(100, 50);
            window.MoveFinishedHandler(window);
            AssertRectangle(wall.WallData.ReadWindows()[0], 400, 200, 1920, 1080);
            // 240×135 in the view ÷ 0.25 = 960×540 on the wall, and the position stays at 400,
            // 200.
            window.ResizeView(240, 135);
            wall.ResizeFieldFinished(window);
            AssertRectangle(wall.WallData.ReadWindows()[0], 400, 200, 960, 540);

            var overlay = (OverlayFieldModel)wall.Fields[1];
            var block = overlay.Blocks[3];
            Assert.Null(block.OwnerWall);
            Assert.Same(overlay, block.OwnerField);
            // 10, 20 ÷ 0.25 = 40, 80 and 240×135 ÷ 0.25 = 960×540; the device stores this under
            // "window block", here overlay window 2, block 3.
            block.MoveView(10, 20);
            block.MoveFinishedHandler(block);
            Assert.Equal("40 80 960 540", device.Blocks["2 3"]);

            // A view of 1920×1080 on a wall 3840 wide gives scale 0.5, so 400, 200, 960, 540
            // becomes 200, 100, 480, 270 and the block's 40, 80, 960, 540 becomes 20, 40, 480,
            // 270.
            wall.ViewWidth = 1920;
            wall.ViewHeight = 1080;
            Assert.Equal(0.5, wall.Scale);
            AssertRectangle(window, 200, 100, 480, 270);
            AssertRectangle(block, 20, 40, 480, 270);
        }

        [Fact]
        public void SelectingAWindowLeavesItAloneSelectedAndBringsItToTheFront()
        {
            var wall = ConnectNet(device.Port);
            var window = wall.Fields[0];

            // Selecting Fields[1] first and then the window checks that the second selection
            // clears the first.
            wall.SelectField(wall.Fields[1]);
            wall.SelectField(window);
            Assert.Equal(new[] { true, false }, wall.Fields.Select(field => field.IsSelected));
            // The window was Fields[0] and must end up as the last item.
            wall.UpdateFieldOnWall(window);
            Assert.Same(window, wall.Fields.Last());
        }

        [Fact]
        public void LayoutsAreListedSelectedLoadedAndDeleted()
        {
            var wall = ConnectNet(device.Port);
            var layouts = new LayoutsManagerViewModel();

            layouts.LoadLayouts(wall);
            Assert.Equal(new[] { "Single", "Split" }, layouts.GetLayoutNames());
            layouts.SelectLayout("Split");
            Assert.Equal("Split", layouts.LayoutName);
            Assert.Equal(new[] { false, true }, layouts.ActiveLayouts.Select(layout => layout.IsSelected));
            // An unknown name clears every IsSelected flag but leaves SelectedLayout on the layout
            // picked before.
            layouts.SelectLayout("Unknown");
            Assert.All(layouts.ActiveLayouts, layout => Assert.False(layout.IsSelected));
            Assert.Equal("Split", layouts.SelectedLayout.Name);

            // Loading Split replaces the device's windows, and Fields is rebuilt from them: 0,
            // 270, 480, 270 is 0, 1080, 1920, 1080 on the wall at scale 0.25.
            wall.LoadLayout("Split");
            AssertRectangle(wall.Fields[0], 0, 270, 480, 270);
            Assert.IsType<OverlayFieldModel>(wall.Fields[1]);
            Assert.Same(wall, wall.Fields[1].OwnerWall);

            // DeleteLayout removes the layout on the device, and DeleteSelected removes it from
            // the manager's list; the device is then asked directly, without going through the
            // client.
            wall.DeleteLayout(layouts.SelectedLayout.Name);
            layouts.DeleteSelected();
            Assert.Equal(new[] { "Single" }, layouts.GetLayoutNames());
            Assert.Equal("Single", device.Answer("LAYOUTS"));
            // Reloading from the wall shows that the deletion was kept on the device and is not
            // only in the local list.
            layouts.LoadLayouts(wall);
            Assert.Equal(new[] { "Single" }, layouts.GetLayoutNames());
        }

        [Fact]
        public void AClickedDeviceIsTheOnlyOneSelected()
        {
            var wall = ConnectNet(device.Port);

            wall.Devices[0].SelectionHandler(wall.Devices[0]);
            // Clicking the second device clears the first, so only one stays selected.
            wall.Devices[1].SelectionHandler(wall.Devices[1]);
            Assert.Equal(new[] { false, true }, wall.Devices.Select(item => item.IsSelected));
        }
    }
}
