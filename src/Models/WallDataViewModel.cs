/*
 * Maps a connected wall into a drawing area: Scale fits the rows and columns of screens into
 * ViewWidth by ViewHeight, and screen numbers, input labels, grid lines and window fields are laid
 * out in view units from it. The constructor reads the devices and then sets the view size, and
 * each size change reruns Rescale. The first Rescale with a ready wall reads the windows; later
 * ones only rescale them by the ratio of new to old scale. Field edits go back to the wall
 * converted to pixels with ToWallPixels.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace LandaLix.Models
{
    /// <summary>
    /// A connected wall as a tab shows it: its screens and windows scaled into the view.
    /// </summary>
    public class WallDataViewModel : BaseViewModel, IDisposable
    {
        #region consts
        private static readonly double captionMargin = 4.0;
        private static readonly double inputCaptionHeight = 20.0;
        #endregion
        #region properties
        public WallDataModel WallData { get; private set; }
        public ConnectionDataViewModel Connection { get; private set; }
        /// <summary>
        /// A zero view size or a wall that failed to connect keeps Rescale from running, so Fields
        /// stays null until both sides are positive.
        /// </summary>
        public bool IsReady => WallData.IsReady && ViewWidth > 0 && ViewHeight > 0;
        private bool isActive;
        public bool IsActive
        {
            get => isActive;
            set
            {
                if (isActive != value)
                {
                    isActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }
        private double viewWidth;
        public double ViewWidth
        {
            get => viewWidth;
            set
            {
                if (viewWidth != value)
                {
                    viewWidth = value;
                    NotifyPropertyChanged("ViewWidth");
                    // In the constructor the width setter runs while height is still zero, so only
                    // the height setter can find IsReady true and read the fields.
                    Rescale();
                }
            }
        }
        private double viewHeight;
        public double ViewHeight
        {
            get => viewHeight;
            set
            {
                if (viewHeight != value)
                {
                    viewHeight = value;
                    NotifyPropertyChanged("ViewHeight");
                    Rescale();
                }
            }
        }
        private double scale;
        /// <summary>
        /// View units per wall pixel.
        /// </summary>
        public double Scale
        {
            get => scale;
            set
            {
                if (scale != value)
                {
                    scale = value;
                    NotifyPropertyChanged("Scale");
                }
            }
        }
        /// <summary>
        /// Built on each read: the only member that needs WPF's Point.
        /// </summary>
        public List<WallGridLineModel> GridLines
        {
            get
            {
                var lines = new List<WallGridLineModel>();
                var screenWidth = WallData.ScreenWidth * Scale;
                var screenHeight = WallData.ScreenHeight * Scale;
                // Columns + 1 vertical and Rows + 1 horizontal lines, so 3 by 2 screens give 4 + 3
                // = 7 lines.
                for (var column = 0; column <= WallData.Columns; column++)
                {
                    lines.Add(new WallGridLineModel(new Point(column * screenWidth, 0),
                        new Point(column * screenWidth, WallData.Rows * screenHeight)));
                }
                for (var row = 0; row <= WallData.Rows; row++)
                {
                    lines.Add(new WallGridLineModel(new Point(0, row * screenHeight),
                        new Point(WallData.Columns * screenWidth, row * screenHeight)));
                }
                return lines;
            }
        }
        private List<WallIndexViewModel> indexes;
        public List<WallIndexViewModel> Indexes
        {
            get => indexes;
            set
            {
                if (indexes != value)
                {
                    indexes = value;
                    NotifyPropertyChanged("Indexes");
                }
            }
        }
        private List<WallInputViewModel> inputs;
        public List<WallInputViewModel> Inputs
        {
            get => inputs;
            set
            {
                if (inputs != value)
                {
                    inputs = value;
                    NotifyPropertyChanged("Inputs");
                }
            }
        }
        private ObservableCollection<FieldModel> fields;
        public ObservableCollection<FieldModel> Fields
        {
            get => fields;
            set
            {
                if (fields != value)
                {
                    fields = value;
                    NotifyPropertyChanged("Fields");
                }
            }
        }
        public List<WallDeviceModel> Devices { get; private set; }
        private WallColorModel wallColor;
        public WallColorModel WallColor
        {
            get => wallColor;
            set
            {
                if (wallColor != value)
                {
                    wallColor = value;
                    NotifyPropertyChanged("WallColor");
                }
            }
        }
        #endregion
        #region ctor
        public WallDataViewModel(WallDataModel wallData, double viewWidth, double viewHeight)
        {
            WallData = wallData;
            IsActive = true;
            Connection = new ConnectionDataViewModel(wallData);
            // Devices are read before the size is set; SelectDevice is passed as each device's
            // selection callback.
            Devices = wallData.ReadDevices(SelectDevice);
            ViewWidth = viewWidth;
            ViewHeight = viewHeight;
        }
        #endregion
        #region methods
        public void SelectField(FieldModel field)
        {
            foreach (var item in Fields)
            {
                // Compared by reference; only the given field stays selected.
                item.IsSelected = item == field;
            }
        }
        /// <summary>
        /// Brings the field to the front.
        /// </summary>
        public void UpdateFieldOnWall(FieldModel field)
        {
            Fields.Move(Fields.IndexOf(field), Fields.Count - 1);
        }
        public void ResizeFieldFinished(FieldModel field)
        {
            // Sends the window's whole rectangle, converted to wall pixels, with a MOVE request.
            WallData.MoveWindow(field.Id, ToWallPixels(field.Left), ToWallPixels(field.Top), ToWallPixels(field.Width),
                ToWallPixels(field.Height));
        }
        public int ToWallPixels(double viewLength)
        {
            // Divides by Scale and rounds to the nearest even number on ties; 192 view units at
            // scale 0.2 give 960 pixels.
            return (int)Math.Round(viewLength / Scale);
        }
        public void LoadLayout(string name)
        {
            // The wall's window set changes with the layout, so all fields are read again; on
            // failure the current fields stay.
            if (WallData.LoadLayout(name))
            {
                ReadFields();
            }
        }
        public void DeleteLayout(string name)
        {
            WallData.DeleteLayout(name);
        }
        public void Dispose()
        {
            IsActive = false;
            WallData.Disconnect();
        }
        private void SelectDevice(WallDeviceModel device)
        {
            foreach (var item in Devices)
            {
                item.SetSelected(item == device);
            }
        }
        private void Rescale()
        {
            if (!IsReady)
            {
                return;
            }
            // Kept to rescale existing fields by the ratio of new to old scale.
            var oldScale = Scale;
            // With 3 columns of 1920 and 2 rows of 1080 the wall is 5760 by 2160 pixels; a 1152 by
            // 600 view gives min(0.2, 0.278) = 0.2, so the wall fills the width and 432 of the
            // height.
            Scale = Math.Min(ViewWidth / (WallData.Columns * WallData.ScreenWidth),
                ViewHeight / (WallData.Rows * WallData.ScreenHeight));
            var screenWidth = WallData.ScreenWidth * Scale;
            var screenHeight = WallData.ScreenHeight * Scale;
            var screens = Enumerable.Range(0, WallData.Rows * WallData.Columns);
            // Screen numbers start at 1 and sit 4 units inside each screen's top-left corner; with
            // 3 columns, index 4 is row 1, column 1, labelled 5.
            Indexes = screens.Select(index => new WallIndexViewModel(index % WallData.Columns * screenWidth + captionMargin,
                index / WallData.Columns * screenHeight + captionMargin, index + 1)).ToList();
            // Input captions sit 20 units above each screen's bottom edge and show that screen's
            // entry in WallData.Inputs.
            Inputs = screens.Select(index => new WallInputViewModel(index % WallData.Columns * screenWidth + captionMargin,
                (index / WallData.Columns + 1) * screenHeight - inputCaptionHeight, WallData.Inputs[index])).ToList();
            // GridLines has no backing field, so the binding is told to read it again.
            NotifyPropertyChanged("GridLines");
            if (Fields == null)
            {
                ReadFields();
            }
            else
            {
                foreach (var field in Fields)
                {
                    ScaleField(field, Scale / oldScale);
                }
            }
        }
        private void ReadFields()
        {
            var windows = WallData.ReadWindows();
            foreach (var field in windows)
            {
                // Windows arrive in wall pixels, so multiplying by Scale converts them to view
                // units.
                ScaleField(field, Scale);
                field.OwnerWall = this;
                // Overlay blocks get their own handler from the overlay, so only top-level windows
                // need one here.
                field.MoveFinishedHandler = ResizeFieldFinished;
            }
            // A new collection replaces the old one and raises the Fields notification.
            Fields = new ObservableCollection<FieldModel>(windows);
        }
        private static void ScaleField(FieldModel field, double factor)
        {
            field.MoveView(field.Left * factor, field.Top * factor);
            // For an overlay, ResizeView also scales its blocks inside it.
            field.ResizeView(field.Width * factor, field.Height * factor);
        }
        #endregion
    }
}
