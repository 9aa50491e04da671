/*
 * Presents a set of named values as if they were properties of an object. Dynamic C# code reaches
 * them through DynamicObject, and TypeDescriptor-based UI such as a property grid reaches them
 * through ICustomTypeDescriptor. All values live in one dictionary. Each call to GetProperties
 * builds fresh descriptors that read and write that dictionary directly, typing each property by
 * its stored value's runtime type and grouping all of them under a local or remote category.
 * Setting a member dynamically raises PropertyChanged with an empty name, so bound views refresh
 * every property.
 */
namespace ZalroRix.NovaCloud.NAXGUI.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Dynamic;
    using System.Linq;

    internal class DifferenceObject : DynamicObject, INotifyPropertyChanged, ICustomTypeDescriptor
    {
        /// <summary>
        /// Keys are the property names. Both the dynamic members and the nested descriptors read
        /// and write this one dictionary.
        /// </summary>
        private readonly Dictionary<string, object> _dynamicProperties = new Dictionary<string, object>();

        /// <summary>
        /// Decides the category label for every descriptor this object creates: local or remote
        /// database.
        /// </summary>
        private bool _isLocalObject;

        internal DifferenceObject(bool isLocalObject, Dictionary<string, object> differences)
        {
            this._isLocalObject = isLocalObject;
            foreach (var pair in differences)
            {
                // Nulls become string.Empty because GetProperties calls GetType on every value;
                // such an entry is then reported as a string property.
                this._dynamicProperties[pair.Key] = pair.Value ?? string.Empty;
            }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var name = binder.Name;
            // An unknown name returns false, which makes the dynamic binder throw at the call site
            // instead of returning null.
            return this._dynamicProperties.TryGetValue(name, out result);
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            var name = binder.Name;
            // Adds the name if it is new, otherwise overwrites it, so any member name is accepted
            // and the method always returns true.
            this._dynamicProperties[name] = value;
            this.NotifyToRefreshAllProperties();
            return true;
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // The parameterless overload passes an empty attribute array, so both overloads return
            // the same property set.
            return this.GetProperties(new Attribute[0]);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Builds one descriptor per entry on each call, each typed from the value it holds at
            // that moment; a value of 5 gives Int32, and a null replaced in the constructor gives
            // String.
            var propertyDescriptorsEnumerable = this._dynamicProperties.Select(pair => new DynamicPropertyDescriptor(this._isLocalObject, this, pair.Key, pair.Value.GetType(), attributes));
            var propertyDescriptors = new List<DynamicPropertyDescriptor>();
            foreach (var dynamicPropertyDescriptor in propertyDescriptorsEnumerable)
            {
                propertyDescriptors.Add(dynamicPropertyDescriptor);
            }

            var pds = propertyDescriptors.ToArray();
            return new PropertyDescriptorCollection(pds);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Returning this makes consumers pass this object as the component to the descriptors.
            return this;
        }

        public string GetClassName()
        {
            return this.GetType().Name;
        }

        public AttributeCollection GetAttributes()
        {
            // The true argument makes TypeDescriptor use plain reflection instead of calling back
            // into this ICustomTypeDescriptor, which prevents endless recursion; the members below
            // do the same.
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return "DifferenceObject";
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged == null)
            {
                return;
            }

            var e = new PropertyChangedEventArgs(propertyName);
            this.PropertyChanged(this, e);
        }

        private void NotifyToRefreshAllProperties()
        {
            // An empty property name is the data-binding signal that all properties may have
            // changed.
            this.OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Ignores the component argument and works on the owner captured at construction.
        /// </summary>
        private class DynamicPropertyDescriptor : PropertyDescriptor
        {
            private readonly DifferenceObject _businessObject;

            private readonly bool _isLocalObject;

            private readonly Type _propertyType;

            public DynamicPropertyDescriptor(bool isLocalObject, DifferenceObject businessObject, string propertyName, Type propertyType, Attribute[] propertyAttributes) : base(propertyName, propertyAttributes)
            {
                this._isLocalObject = isLocalObject;
                this._businessObject = businessObject;
                this._propertyType = propertyType;
            }

            public override bool CanResetValue(object component)
            {
                return true;
            }

            public override string Category
            {
                get
                {
                    // Groups every property under the local or remote database label, depending on
                    // the owner's flag.
                    return this._isLocalObject ? Strings.LocalDB : Strings.RemoteDB;
                }
            }

            public override Type ComponentType
            {
                get
                {
                    return typeof(DifferenceObject);
                }
            }

            public override object GetValue(object component)
            {
                return this._businessObject._dynamicProperties[this.Name];
            }

            public override bool IsReadOnly
            {
                get
                {
                    // Reported as read-only, so property grids will not offer editing, even though
                    // SetValue below still works when called.
                    return true;
                }
            }

            public override Type PropertyType
            {
                get
                {
                    return this._propertyType;
                }
            }

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
                // Writes the dictionary directly and bypasses TrySetMember, so no PropertyChanged
                // event is raised.
                this._businessObject._dynamicProperties[this.Name] = value;
            }

            public override bool ShouldSerializeValue(object component)
            {
                // Returning false tells designers that no value differs from its default.
                return false;
            }
        }
    }
}
