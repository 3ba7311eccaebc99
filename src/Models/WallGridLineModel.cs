/*
 * Describes one grid line on the wall view by its start and end points. Each point raises change
 * notification, so a bound line follows updates.
 */
using System.Windows;

namespace LandaLix.Models
{
    public class WallGridLineModel : BaseViewModel
    {
        #region properties
        private Point startPosition;
        public Point StartPosition
        {
            get => startPosition;
            set
            {
                // Point is a value type, so != compares coordinates, and equal coordinates raise
                // nothing.
                if (startPosition != value)
                {
                    startPosition = value;
                    NotifyPropertyChanged("StartPosition");
                }
            }
        }
        private Point endPosition;
        public Point EndPosition
        {
            get => endPosition;
            set
            {
                if (endPosition != value)
                {
                    endPosition = value;
                    NotifyPropertyChanged("EndPosition");
                }
            }
        }
        #endregion
        #region ctor
        /// <summary>
        /// Both points stay at (0,0) until they are set.
        /// </summary>
        public WallGridLineModel() : base()
        { }
        public WallGridLineModel(Point startPosition, Point endPosition)
        {
            StartPosition = startPosition;
            EndPosition = endPosition;
        }
        #endregion
    }
}
