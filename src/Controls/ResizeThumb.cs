/*
 * A WPF Thumb that resizes the field model bound as its DataContext when one of its edges or
 * corners is dragged. On drag start it finds its Canvas and UserControl ancestors, takes the
 * Canvas size as the bounds and casts the DataContext to a FieldModel. Each drag delta then moves
 * and resizes the model through MoveView and ResizeView, limited by those bounds and by the
 * UserControl's minimum size. When the drag completes, the owner of the field is told that the
 * resize has finished.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using LandaLix.Models;

namespace LandaLix.Controls
{
    public class ResizeThumb : Thumb
    {
        /// <summary>
        /// Canvas ancestor found at drag start; its actual size becomes the bounds kept in
        /// fieldSize.
        /// </summary>
        private FrameworkElement parent = null;
        /// <summary>
        /// UserControl ancestor whose MinWidth and MinHeight set the smallest allowed size;
        /// DragDelta changes nothing while this or component is null.
        /// </summary>
        private UserControl control = null;
        private FieldModel component = null;
        private Size fieldSize = new Size();
        public ResizeThumb()
        {
            DragStarted += ResizeThumb_DragStarted;
            DragDelta += ResizeThumb_DragDelta;
            DragCompleted += ResizeThumb_DragCompleted;
        }

        private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // Ancestors and DataContext are looked up again at every drag start, so each drag
            // works on the thumb's current parent and model.
            parent = VisualTreeManager.FindVisualParent<Canvas>(this);
            control = VisualTreeManager.FindVisualParent<UserControl>(this);
            component = (FieldModel)DataContext;
            if (parent != null)
            {
                fieldSize = new Size(parent.ActualWidth, parent.ActualHeight);
            }
        }

        private void ResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // If no model was found at drag start, there is nobody to notify.
            if (component == null) { return; }
            // A field placed directly on a wall reports to that wall. Otherwise the field is taken
            // as a SimpleFieldModel inside an OverlayFieldModel, and the overlay is notified
            // instead.
            if (component.OwnerWall != null)
            {
                component.OwnerWall.ResizeFieldFinished(component);
            }
            else
            {
                var sfm = component as SimpleFieldModel;
                var ofm = sfm.OwnerField as OverlayFieldModel;
                ofm.ResizeFieldFinished(sfm);
            }
        }

        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (control != null && component != null)
            {
                double vChange = 0;
                double hChange = 0;
                double newWidth = 0;
                double newHeight = 0;
                // The thumb's own alignment picks the edge it drags: a corner thumb changes both
                // axes, while Center or Stretch leaves that axis unchanged.
                var v = this.VerticalAlignment;
                if (v == VerticalAlignment.Top)
                {
                    vChange = e.VerticalChange;
                    newHeight = component.Height - vChange;
                    double bottom = component.Top + component.Height;
                    // Example: with Top 10 and Height 90, a drag up of 30 gives Top + vChange =
                    // -20, so the top is pinned to 0 and the height becomes the old bottom, 100.
                    if (component.Top + vChange < 0)
                    {
                        component.MoveView(component.Left, 0);
                        component.ResizeView(component.Width, bottom);
                    }
                    else if (newHeight < control.MinHeight)
                    {
                        // Shrinking past MinHeight pins the height to MinHeight and moves the top
                        // so the bottom edge stays where it was.
                        component.MoveView(component.Left, bottom - control.MinHeight);
                        component.ResizeView(component.Width, control.MinHeight);
                    }
                    else
                    {
                        component.MoveView(component.Left, component.Top + vChange);
                        component.ResizeView(component.Width, component.Height - vChange);
                    }
                }
                else if (v == VerticalAlignment.Bottom)
                {
                    // The sign is flipped so that Height - vChange means Height + VerticalChange:
                    // a height of 100 dragged down by 20 becomes 120.
                    vChange = -e.VerticalChange;
                    newHeight = component.Height - vChange;
                    // If the new bottom would pass the Canvas height, the height is cut so the
                    // window ends exactly at the Canvas bottom.
                    if (component.Top + component.Height - vChange > fieldSize.Height)
                    {
                        component.ResizeView(component.Width, (fieldSize.Height - component.Top));
                    }
                    else if (newHeight < control.MinHeight)
                    {
                        component.ResizeView(component.Width, control.MinHeight);
                    }
                    else
                    {
                        component.ResizeView(component.Width, component.Height - vChange);
                    }
                }
                var h = this.HorizontalAlignment;
                if (h == HorizontalAlignment.Left)
                {
                    // Caps a rightward drag at the control's width above its minimum: ActualWidth
                    // 200 and MinWidth 50 allow at most 150, so a drag of 180 moves the left edge
                    // only 150.
                    hChange = Math.Min(e.HorizontalChange, control.ActualWidth - control.MinWidth);
                    double right = component.Left + component.Width;
                    // Past the left wall edge the window snaps to x = 0 and takes the old right edge as
                    // its width, so the right edge stays fixed.
                    if (component.Left + hChange < 0)
                    {
                        component.MoveView(0, component.Top);
                        component.ResizeView(right, component.Height);
                    }
                    else
                    {
                        component.MoveView(component.Left + hChange, component.Top);
                        component.ResizeView(component.Width - hChange, component.Height);
                    }
                }
                else if (h == HorizontalAlignment.Right)
                {
                    // Same sign flip as for the bottom edge, so a drag to the right widens the
                    // window.
                    hChange = -e.HorizontalChange;
                    newWidth = component.Width - hChange;
                    if (component.Left + component.Width - hChange > fieldSize.Width)
                    {
                        component.ResizeView((fieldSize.Width - component.Left), component.Height);
                    }
                    else if (newWidth < control.MinWidth)
                    {
                        component.ResizeView(control.MinWidth, component.Height);
                    }
                    else
                    {
                        component.ResizeView(component.Width - hChange, component.Height);
                    }
                }
            }
            // Marks the routed event as handled so it does not travel further up the element tree.
            e.Handled = true;
        }

    }
}
