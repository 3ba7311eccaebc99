/*
 * Mirrors the rendered width and height of the element it is attached to into two dependency
 * properties that bindings can read. The values are set once on Loaded and again on every
 * SizeChanged. Both handlers are removed on detach.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace LandaLix
{
	public class ControlSizeBehavior: Behavior<FrameworkElement>
	{
		public double ActualWidth
		{
			get { return (double)GetValue(ActualWidthProperty); }
			set { SetValue(ActualWidthProperty, value); }
		}

		public double ActualHeight
		{
			get { return (double)GetValue(ActualHeightProperty); }
			set { SetValue(ActualHeightProperty, value); }
		}

		protected override void OnAttached()
		{
			AssociatedObject.Loaded += AssociatedObjectLoaded;
			AssociatedObject.SizeChanged += AssociatedObjectOnSizeChanged;
		}

		private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
		{
			(sender as FrameworkElement).ApplyTemplate();
			ActualWidth = (sender as FrameworkElement).ActualWidth;
			ActualHeight = (sender as FrameworkElement).ActualHeight;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Loaded -= AssociatedObjectLoaded;
			AssociatedObject.SizeChanged -= AssociatedObjectOnSizeChanged;
		}

		private void AssociatedObjectOnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// NewSize is the size after the change, so bound values follow each resize.
			ActualWidth = e.NewSize.Width;
			ActualHeight = e.NewSize.Height;
		}

		/// <summary>
		/// The NaN default means no size has been seen yet, until Loaded or SizeChanged first
		/// fires.
		/// </summary>
		public static readonly DependencyProperty ActualWidthProperty =
			DependencyProperty.Register("ActualWidth", typeof(double), typeof(ControlSizeBehavior),
				new PropertyMetadata(double.NaN));

		public static readonly DependencyProperty ActualHeightProperty =
			DependencyProperty.Register("ActualHeight", typeof(double), typeof(ControlSizeBehavior),
				new PropertyMetadata(double.NaN));


	}
}
