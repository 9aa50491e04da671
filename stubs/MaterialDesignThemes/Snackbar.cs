// Stand-in for MaterialDesignThemes.Wpf.Snackbar and SnackbarMessage: a message bar shown while
// IsActive is true, with an action button that raises ActionClick.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace MaterialDesignThemes.Wpf
{
    public class Snackbar : ContentControl
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(Snackbar), new PropertyMetadata(false, OnIsActiveChanged));

        public Snackbar()
        {
            Visibility = Visibility.Collapsed;
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        /// <summary>
        /// Shows or hides at once. The MaterialDesignThemes Snackbar slides in and out through its
        /// template.
        /// </summary>
        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Snackbar)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    public class SnackbarMessage : ContentControl
    {
        public static readonly DependencyProperty ActionContentProperty = DependencyProperty.Register(
            nameof(ActionContent), typeof(object), typeof(SnackbarMessage), new PropertyMetadata(null));

        public static readonly RoutedEvent ActionClickEvent = EventManager.RegisterRoutedEvent(
            nameof(ActionClick), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SnackbarMessage));

        static SnackbarMessage()
        {
            var root = new FrameworkElementFactory(typeof(DockPanel));
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetValue(DockPanel.DockProperty, Dock.Right);
            button.SetBinding(ContentControl.ContentProperty, new Binding(nameof(ActionContent)) { RelativeSource = RelativeSource.TemplatedParent });
            button.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnActionButtonClick));
            root.AppendChild(button);
            var message = new FrameworkElementFactory(typeof(ContentPresenter));
            message.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(Content)) { RelativeSource = RelativeSource.TemplatedParent });
            root.AppendChild(message);
            TemplateProperty.OverrideMetadata(typeof(SnackbarMessage), new FrameworkPropertyMetadata(new ControlTemplate(typeof(SnackbarMessage)) { VisualTree = root }));
        }

        public object ActionContent
        {
            get { return GetValue(ActionContentProperty); }
            set { SetValue(ActionContentProperty, value); }
        }

        public event RoutedEventHandler ActionClick
        {
            add { AddHandler(ActionClickEvent, value); }
            remove { RemoveHandler(ActionClickEvent, value); }
        }

        private static void OnActionButtonClick(object sender, RoutedEventArgs e)
        {
            var message = (SnackbarMessage)((FrameworkElement)sender).TemplatedParent;
            e.Handled = true;
            message.RaiseEvent(new RoutedEventArgs(ActionClickEvent, message));
        }
    }
}
