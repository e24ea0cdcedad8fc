using System.Windows;

namespace Zalvazo.Helpers
{
    public static class GeneralHelpers
    {
        /// <summary>
        /// The element, or the first element below it in the logical tree, that implements T;
        /// null when there is none.
        /// </summary>
        public static UIElement FindInterface<T>(UIElement element) where T : class
        {
            if (element == null || element is T)
            {
                return element;
            }

            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                UIElement found = FindInterface<T>(child as UIElement);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
