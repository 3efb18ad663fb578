using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ZendaLio.Phone.Photo365.UI
{
    internal static class TreeHelpers
    {
        /// <summary>
        /// Yields the node first and then its descendants depth first. A child that is not a
        /// FrameworkElement is skipped together with its whole subtree.
        /// </summary>
        public static IEnumerable<FrameworkElement> GetSelfAndChildren(this FrameworkElement node)
        {
            var childrenCount = VisualTreeHelper.GetChildrenCount(node);
            var children = new List<FrameworkElement>();
            children.Add(node);
            for (var index = 0; index < childrenCount; ++index)
            {
                var child = VisualTreeHelper.GetChild(node, index) as FrameworkElement;
                if (child != null)
                children.AddRange(child.GetSelfAndChildren());
            }
            return children;
        }
    }
}
