/*
 * Makes a simple field draggable inside its Canvas ancestor by moving its FieldModel. Drag begin
 * captures the grab offset within the control and the starting canvas point. Drag steps and the
 * release convert the pointer to a top-left corner kept inside the canvas and hand it to MoveView.
 * Release then selects the field on its wall and calls MoveFinishedHandler if the pointer moved,
 * otherwise UpdateFieldOnWall.
 */
using Microsoft.Expression.Interactivity.Layout;
using LandaLix.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LandaLix.Controls
{
    /// <summary>
    /// Interaction logic for SimpleFieldControl.xaml
    /// </summary>
    public partial class SimpleFieldControl : UserControl
    {
        private Vector dragShift;
        /// <summary>
        /// The pointer's position on the canvas at drag start, used only to measure how far the
        /// drag travelled on release.
        /// </summary>
        private Point startPoint;
        private double dragDistance = 0;

        public SimpleFieldControl()
        {
            InitializeComponent();
        }

        private void MouseDragElementBehavior_DragBegun(object sender, MouseEventArgs e)
        {
            // Without a DataContext nothing is recorded, so dragShift and startPoint keep their
            // values from any earlier drag.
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
                dragDistance = (pos - startPoint).Length;

                // Selection, the move callback and the wall update all depend on
                // MoveFinishedHandler being set. Otherwise the release only moves the view.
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
        /// Keeps the component inside the canvas. A 100x50 component at (350, -8) on a 400x320
        /// canvas becomes (300, 0), since 350 + 100 exceeds 400 and -8 is below zero.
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
