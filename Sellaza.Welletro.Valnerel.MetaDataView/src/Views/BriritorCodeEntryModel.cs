using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Sellaza.Welletro.Valnerel.MetaDataView.Views
{
    /// <summary>
    /// The four two-character parts of a briritor code, as the entry control edits them.
    /// </summary>
    public class BriritorCodeEntryModel : INotifyPropertyChanged
    {
        private string _value1 = string.Empty;
        private string _value2 = string.Empty;
        private string _value3 = string.Empty;
        private string _value4 = string.Empty;

        public string Value1 { get { return _value1; } set { _value1 = value ?? string.Empty; OnPropertyChanged(); } }
        public string Value2 { get { return _value2; } set { _value2 = value ?? string.Empty; OnPropertyChanged(); } }
        public string Value3 { get { return _value3; } set { _value3 = value ?? string.Empty; OnPropertyChanged(); } }
        public string Value4 { get { return _value4; } set { _value4 = value ?? string.Empty; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
