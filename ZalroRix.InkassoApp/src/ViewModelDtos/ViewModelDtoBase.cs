using System.ComponentModel;

namespace ZalroRix.InkassoApp.ViewModelDtos
{
    /// <summary>
    /// Base of the view models and their row objects: tells bound views that a property changed.
    /// </summary>
    public abstract class ViewModelDtoBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
