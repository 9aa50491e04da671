/*
 * Attached property that moves keyboard focus to a chosen element once the element carrying the
 * property has loaded.
 */
using System.Windows;
using System.Windows.Input;

namespace Sellaza.Welletro.Valnerel.MetaDataView.Views
{
    public static class KeyboardFocus
    {
        public static readonly DependencyProperty OnProperty =
            DependencyProperty.RegisterAttached("On", typeof(FrameworkElement), typeof(KeyboardFocus),
            new PropertyMetadata(OnSetCallback));

        public static void SetOn(UIElement element, FrameworkElement value)
        {
            element.SetValue(OnProperty, value);
        }

        public static FrameworkElement GetOn(UIElement element)
        {
            return (FrameworkElement)element.GetValue(OnProperty);
        }

        private static void OnSetCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // The owner is cast to FrameworkElement, so the property may only be set on one, even
            // though SetOn accepts any UIElement.
            var element = (FrameworkElement)dependencyObject;
            var toTarget = GetOn(element);
            if (toTarget == null)
            {
                return;
            }

            // Each non-null value adds another Loaded handler, and focus moves only when the
            // element loads after that point.
            element.Loaded += (s, e) => Keyboard.Focus(toTarget);
        }
    }
}
