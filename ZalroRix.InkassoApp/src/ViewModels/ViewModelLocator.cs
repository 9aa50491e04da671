/*
 * Provides an AutoWireViewModel attached property. When it changes on a view, the view's
 * DataContext is set to a view model that the container resolves from the view's type name.
 */
using Autofac;
using ZalroRix.InkassoDatabase;
using System;
using System.ComponentModel;
using System.Windows;
using Container = ZalroRix.InkassoDatabase.IoCContainer;

namespace ZalroRix.InkassoApp.ViewModels
{
    public static class ViewModelLocator
    {
        /// <summary>
        /// The default is false, so the callback first runs when XAML sets the property to true.
        /// </summary>
        public static readonly DependencyProperty AutoWireViewModelProperty =
            DependencyProperty.RegisterAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, AutoWireViewModelChanged));

        public static bool GetAutoWireViewModel(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoWireViewModelProperty);
        }

        public static void SetAutoWireViewModel(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoWireViewModelProperty, value);
        }

        private static void AutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Designer surfaces skip resolution, so the container is not used at design time.
            if (DesignerProperties.GetIsInDesignMode(d)) return;

            ((FrameworkElement)d).DataContext = GetViewModeFromViewType(d.GetType());
        }

        private static object GetViewModeFromViewType(Type viewType)
        {
            // Example: a view type X.Views.PendingLsvOrderListView maps to
            // X.ViewModels.PendingLsvOrderListViewModel. Type.GetType with a name that has no
            // assembly part looks only in the calling assembly and the core library.
            string viewTypeName = viewType.FullName.Replace(".Views.", ".ViewModels.") + "Model";
            Type viewTypes = Type.GetType(viewTypeName);
            return Container.Container.Resolve(viewTypes);
        }
    }
}
