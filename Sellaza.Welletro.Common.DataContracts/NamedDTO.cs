using System.Runtime.Serialization;

namespace Sellaza.Welletro.Common.DataContracts
{
    /// <summary>
    /// Data contract with an identifier and a name.
    /// </summary>
    [DataContract]
    public abstract class NamedDTO : IdDTO
    {
        private string name;

        [DataMember]
        public string Name
        {
            get { return this.name; }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Clear leaves Name as an empty string, not null, after base.Clear has reset Id to
            // Guid.Empty.
            this.Name = string.Empty;
        }
    }
}
