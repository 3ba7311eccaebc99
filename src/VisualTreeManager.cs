/*
 * Static helpers that search the WPF visual tree. One walks upward to the nearest ancestor of a
 * given type. The others search downward, depth-first, for the first descendant of a type,
 * optionally also requiring a matching element Name. Each returns null when nothing matches.
 */
using System.Windows;
using System.Windows.Media;

namespace LandaLix
{
    public class VisualTreeManager
    {
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            // The direct parent is checked first; if it is not a T, the search recurses from it
            // until GetParent yields null at the root.
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);
            if (parentObject == null) return null;

            T parent = parentObject as T;
            if (parent != null) return parent;

            return FindVisualParent<T>(parentObject);
        }

        public static T FindVisualChild<T>(DependencyObject child) where T : DependencyObject
        {
            if (child != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(child); i++)
                {
                    DependencyObject dependencyObject = VisualTreeHelper.GetChild(child, i);
                    // Each child is tested before its own subtree is searched. So a deep match
                    // under child 0 wins over a direct match at child 1.
                    if (dependencyObject != null && dependencyObject is T)
                    {
                        return (T)dependencyObject;
                    }
                    T childItem = FindVisualChild<T>(dependencyObject);
                    if (childItem != null)
                        return childItem;
                }
            }

            return null;
        }

        public static T FindVisualChild<T>(DependencyObject child, string name) where T : DependencyObject
        {
            if (child != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(child); i++)
                {
                    DependencyObject dependencyObject = VisualTreeHelper.GetChild(child, i);
                    // Name is compared with exact, case-sensitive string equality. Elements of
                    // type T with another name are not returned, but their subtrees are still
                    // searched.
                    if (dependencyObject != null && dependencyObject is T && (dependencyObject as FrameworkElement).Name == name)
                    {
                        return (T)dependencyObject;
                    }
                    T childItem = FindVisualChild<T>(dependencyObject, name);
                    if (childItem != null)
                        return childItem;
                }
            }

            return null;
        }
    }
}
