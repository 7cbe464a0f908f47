/*
 * Walks from a ChildWindow's template root to the element named ContentRoot and sets the last
 * TranslateTransform in that element's RenderTransform group to a fixed offset, which moves the
 * window's content to that position. Each step returns quietly if its element or transform is
 * missing.
 */
namespace App
{
using System.Windows;
using System.Windows.Media;
using System.Linq;
using System.Windows.Controls;
    
    /// <summary>
    /// Utility class for positioning a ChildWindow
    /// </summary>
    public static class ChildWindowLayout
    {
        
        /// <summary>
        /// Moves the content of the passed window to a fixed offset.
        /// </summary>
        /// <param name="window">window to be moved</param>
        public static void ResetChildOffset(ChildWindow window)
        {

            // The window's template must already be applied, because GetChild with index 0 needs a
            // first visual child to exist.
            FrameworkElement content = VisualTreeHelper.GetChild(window, 0) as FrameworkElement;

            if (content == null)
            {
                return;
            }

            FrameworkElement panel = content.FindName("ContentRoot") as FrameworkElement;
            if (panel == null)
            {
                return;
            }

            TransformGroup group = panel.RenderTransform as TransformGroup;
            if (group == null)
            {
                return;
            }

            TranslateTransform translate = null;
            // If the group holds several TranslateTransforms, the loop keeps the last one, so only
            // that one is moved.
            foreach (TranslateTransform item in group.Children.OfType<TranslateTransform>())
            {
                translate = item;
            }

            if (translate == null)
            {
                return;
            }

            translate.X = 350.0;
            translate.Y = 265.0;
        }
    }
}
