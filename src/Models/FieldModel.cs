/*
 * Geometry for windows and overlay blocks, in view units, with change notification on every
 * coordinate. An overlay window builds a square grid of blocks whose positions are relative to the
 * window and rescales them along with itself. When a block's move finishes, the overlay sends that
 * block's new rectangle to the wall in wall pixels through its owner wall.
 */
using System.Collections.Generic;
using System.Linq;

namespace LandaLix.Models
{
    /// <summary>
    /// A window on the wall, or a block inside an overlay window; positions and sizes in view units.
    /// </summary>
    public abstract class FieldModel : BaseViewModel
    {
        #region properties
        public int Id { get; private set; }
        private double left;
        public double Left
        {
            get => left;
            set
            {
                // Each setter notifies only on a real change, so assigning the same value twice
                // raises no event.
                if (left != value)
                {
                    left = value;
                    NotifyPropertyChanged("Left");
                }
            }
        }
        private double top;
        public double Top
        {
            get => top;
            set
            {
                if (top != value)
                {
                    top = value;
                    NotifyPropertyChanged("Top");
                }
            }
        }
        private double width;
        public double Width
        {
            get => width;
            set
            {
                if (width != value)
                {
                    width = value;
                    NotifyPropertyChanged("Width");
                }
            }
        }
        private double height;
        public double Height
        {
            get => height;
            set
            {
                if (height != value)
                {
                    height = value;
                    NotifyPropertyChanged("Height");
                }
            }
        }
        private bool isSelected;
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected != value)
                {
                    isSelected = value;
                    NotifyPropertyChanged("IsSelected");
                }
            }
        }
        public WallDataViewModel OwnerWall { get; set; }
        /// <summary>
        /// Set by WallDataViewModel.ReadFields for windows and by OverlayFieldModel for its blocks;
        /// both handlers send the field's new rectangle to the wall.
        /// </summary>
        public MoveFinishedDelegate MoveFinishedHandler { get; set; }
        #endregion
        #region ctor
        protected FieldModel(int id, double left, double top, double width, double height)
        {
            Id = id;
            // Goes through the setters, so each value raises a notification, with no listeners
            // attached yet.
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }
        #endregion
        #region methods
        public void MoveView(double left, double top)
        {
            Left = left;
            Top = top;
        }
        public virtual void ResizeView(double width, double height)
        {
            Width = width;
            Height = height;
        }
        #endregion
    }

    public class SimpleFieldModel : FieldModel
    {
        /// <summary>
        /// The overlay window that holds this block; null for a window on the wall.
        /// </summary>
        public FieldModel OwnerField { get; set; }

        public SimpleFieldModel(int id, double left, double top, double width, double height)
            : base(id, left, top, width, height)
        {
        }
    }

    /// <summary>
    /// An overlay window (IP1, IP4, IP9 or IP16) split into a square grid of blocks.
    /// </summary>
    public class OverlayFieldModel : FieldModel
    {
        public List<SimpleFieldModel> Blocks { get; private set; }

        public OverlayFieldModel(int id, InputKind kind, double left, double top, double width, double height)
            : base(id, left, top, width, height)
        {
            // Grid side from the kind's distance from IP1: IP1 gives 1, and a kind two steps after
            // IP1 gives 3, i.e. nine blocks.
            var side = kind - InputKind.IP1 + 1;
            // Block i sits at column i % side and row i / side; with side 3 and width 300, block 5
            // is at column 2, row 1, left 200, width 100.
            Blocks = Enumerable.Range(0, side * side)
                .Select(index => new SimpleFieldModel(index, index % side * width / side, index / side * height / side,
                    width / side, height / side))
                .ToList();
            foreach (var block in Blocks)
            {
                block.OwnerField = this;
                // Blocks are always SimpleFieldModel, so the cast holds; the handler reports the
                // block to this overlay.
                block.MoveFinishedHandler = field => ResizeFieldFinished((SimpleFieldModel)field);
            }
        }

        /// <summary>
        /// The blocks keep their places inside the window as it is resized.
        /// </summary>
        public override void ResizeView(double width, double height)
        {
            // The scales use the old size, so they must be computed before base.ResizeView
            // overwrites it; width 200 to 100 gives 0.5, moving a block at left 100, width 100 to
            // left 50, width 50.
            var horizontalScale = width / Width;
            var verticalScale = height / Height;
            base.ResizeView(width, height);
            foreach (var block in Blocks)
            {
                block.MoveView(block.Left * horizontalScale, block.Top * verticalScale);
                block.ResizeView(block.Width * horizontalScale, block.Height * verticalScale);
            }
        }

        public void ResizeFieldFinished(SimpleFieldModel block)
        {
            // Needs OwnerWall, set on the overlay by WallDataViewModel.ReadFields; each view
            // length is divided by the wall's scale and rounded to pixels.
            OwnerWall.WallData.MoveBlock(Id, block.Id, OwnerWall.ToWallPixels(block.Left), OwnerWall.ToWallPixels(block.Top),
                OwnerWall.ToWallPixels(block.Width), OwnerWall.ToWallPixels(block.Height));
        }
    }
}
