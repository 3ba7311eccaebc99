/*
 * Lets the user drag a field over its Canvas ancestor, moving the bound FieldModel through
 * MoveView rather than moving the control. The same clamped top-left corner is computed on every
 * drag step and again on release. After release the field is selected on its OwnerWall, and then
 * either MoveFinishedHandler runs or the wall refreshes the field, depending on whether the
 * pointer moved.
 */
using Microsoft.Expression.Interactivity.Layout;
using LandaLix.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LandaLix.Controls
{
    /// <summary>
    /// Interaction logic for OverlayFieldControl.xaml
    /// </summary>
    public partial class OverlayFieldControl : UserControl
    {
        private Vector dragShift;
        private Point startPoint;
        private double dragDistance = 0;

        public OverlayFieldControl()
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
            // A null DataContext skips the update, while a DataContext of any other type makes
            // this cast throw InvalidCastException.
            FieldModel field = (FieldModel)DataContext;

            if (field != null)
            {
                UIElement parent = VisualTreeManager.FindVisualParent<Canvas>(this);
                Point pos = e.GetPosition(parent);
                // The size comes from the model's Width and Height, and the bounds from the
                // canvas's RenderSize.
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
                // Zero travel means the press was released exactly where it began, which is
                // handled as a click rather than a move.
                dragDistance = (pos - startPoint).Length;

                if (field.MoveFinishedHandler != null)
                {
                    field.OwnerWall.SelectField(field);
                    if (dragDistance > 0)
                    {
                        field.MoveFinishedHandler(field);
                    }
                    else
                    {
                        field.OwnerWall.UpdateFieldOnWall(field);
                    }
                }
            }
        }

        /// <summary>
        /// The right/bottom clamp runs after the left/top clamp, so a component wider than the
        /// canvas ends with a negative X. For example, a 500-wide component on a 400-wide canvas
        /// gives -100.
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
