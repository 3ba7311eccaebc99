/*
 * Drags a block within its Canvas ancestor by repositioning the bound FieldModel rather than the
 * control. Drag begin stores where the pointer grabbed the control. Each drag step, and the
 * release, turns the pointer into a clamped top-left corner passed to MoveView. On release the
 * field is selected on its wall, and the pointer's travel decides whether MoveFinishedHandler or
 * UpdateFieldOnWall runs.
 */
using Microsoft.Expression.Interactivity.Layout;
using LandaLix.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LandaLix.Controls
{
    /// <summary>
    /// Interaction logic for BlockControl.xaml
    /// </summary>
    public partial class OverlayBlockControl : UserControl
    {
        /// <summary>
        /// Grab offset inside the control. Subtracting it from the canvas pointer position keeps
        /// the grabbed point under the cursor: a grab at (10, 5) with the pointer at (110, 55)
        /// gives top-left (100, 50).
        /// </summary>
        private Vector dragShift;
        private Point startPoint;
        private double dragDistance = 0;

        public OverlayBlockControl()
        {
            InitializeComponent();
        }

        private void MouseDragElementBehavior_DragBegun(object sender, MouseEventArgs e)
        {
            if (DataContext != null)
            {
                UIElement parent = VisualTreeManager.FindVisualParent<Canvas>(this);
                Point pos = e.GetPosition(this);
                startPoint = e.GetPosition(parent);
                dragShift = new Vector(pos.X, pos.Y);
                e.Handled = true;
            }
        }

        private void MouseDragElementBehavior_Dragging(object sender, MouseEventArgs e)
        {
            FieldModel field = (FieldModel)DataContext;

            if (field != null)
            {
                UIElement parent = VisualTreeManager.FindVisualParent<Canvas>(this);
                Point pos = e.GetPosition(parent);
                Point topLeft = CorrectPosition(pos - dragShift, new Size(field.Width, field.Height), parent.RenderSize);
                field.MoveView(topLeft.X, topLeft.Y);
            }
        }

        private void MouseDragElementBehavior_DragFinished(object sender, MouseEventArgs e)
        {
            FieldModel field = (FieldModel)DataContext;

            if (field != null)
            {
                UIElement parent = VisualTreeManager.FindVisualParent<Canvas>(this);
                Point pos = e.GetPosition(parent);
                Point topLeft = CorrectPosition(pos - dragShift, new Size(field.Width, field.Height), parent.RenderSize);
                field.MoveView(topLeft.X, topLeft.Y);
                // Straight-line travel from drag start to release. Any nonzero value counts as a
                // move, while exactly zero is treated as a click.
                dragDistance = (pos - startPoint).Length;

                if (field.MoveFinishedHandler != null)
                {
                    // Selection, and the later wall update, are skipped when OwnerWall is null.
                    if (field.OwnerWall != null)
                    {
                        field.OwnerWall.SelectField(field);
                    }
                    if (dragDistance > 0)
                    {
                        field.MoveFinishedHandler(field);
                    }
                    else
                    {
                        if (field.OwnerWall != null)
                        {
                            field.OwnerWall.UpdateFieldOnWall(field);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clamps left and top to 0 first, then right and bottom to the canvas, so the later step
        /// wins. A 100x50 block at (-5, 300) on a 400x320 canvas becomes (0, 270).
        /// </summary>
        private Point CorrectPosition(Point position, Size componentSize, Size fieldSize)
        {
            Point res = position;
            res.X = res.X < 0 ? 0 : res.X;
            res.Y = res.Y < 0 ? 0 : res.Y;
            res.X = res.X + componentSize.Width > fieldSize.Width ? fieldSize.Width - componentSize.Width : res.X;
            res.Y = res.Y + componentSize.Height > fieldSize.Height ? fieldSize.Height - componentSize.Height : res.Y;

            return res;
        }
    }
}
