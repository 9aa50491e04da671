using System;
using System.Runtime.InteropServices;
using System.Reflection;

namespace ZalroRix.Shared.Core.ComWrapper
{
    /// <summary>
    /// Binds a COM interface to its event sink type and to the GUID of its events interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, Inherited = false, AllowMultiple = false)]
    public sealed class ComEventsAttribute : Attribute
    {
        private Type _eventSinkType;
        private Guid _eventsGuid;

        // This function MUST be a member of ComEventsAttribute
        // If it is a member of a derived class (BitCoinBootyEventsAttribute),
        // then this function will never be called, since the passed in interface
        // type is only checked for a base class (ComEventsAttribute), NOT for a derived class
        // (BitCoinBootyEventsAttribute)
        public static ComEventsAttribute GetAttribute(Type interfaceType)
        {
            if (null == interfaceType)
            {
                throw new ArgumentNullException("interfaceType");
            }

            Type attributeType = typeof(ComEventsAttribute);

            // With inherit set to false and the attribute marked non-inherited, reflection does
            // not look at base interfaces, so they are searched by hand below.
            object[] attributes = interfaceType.GetCustomAttributes(attributeType, false);
            if ((null == attributes) || (attributes.Length == 0))
            {
                // Now check any inherited interfaces
                Type[] inheritedInterfaces = interfaceType.GetInterfaces();

                // The first inherited interface carrying the attribute wins, in the order
                // GetInterfaces returns them, which is not a defined order.
                foreach (Type inherited in inheritedInterfaces)
                {
                    interfaceType = inherited;
                    attributes = interfaceType.GetCustomAttributes(attributeType, false);
                    if ((null != attributes) && (attributes.Length > 0))
                    {
                        break;
                    }
                }
            }

            // Null when neither the interface nor any interface it inherits has the attribute.
            if ((null == attributes) || (attributes.Length == 0))
                return null;
            return (ComEventsAttribute)(attributes[0]);
        }

        /// <summary>
        /// Returns Guid.Empty for a non-interface type, a missing or empty GuidAttribute, or a
        /// value that does not parse. It never throws.
        /// </summary>
        private static Guid GetGuid(Type interfaceType)
        {
            if ((null == interfaceType) || (!interfaceType.IsInterface))
            {
                return Guid.Empty;
            }

            object[] attributes = interfaceType.GetCustomAttributes(typeof(GuidAttribute), false);

            if ((null == attributes) || (attributes.Length == 0))
            {
                return Guid.Empty;
            }

            GuidAttribute guidAttribute = (GuidAttribute)attributes[0];

            if ((null == guidAttribute) ||
                (null == guidAttribute.Value) || (guidAttribute.Value.Length == 0))
            {
                return Guid.Empty;
            }

            try
            {
                return new Guid(guidAttribute.Value);
            }
            catch (FormatException)
            {
                // Function returns empty GUID below.
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Accepts either a GUID string or a type name. Type.GetType finds a plain name only in
        /// this assembly or mscorlib, so other types need an assembly-qualified name. Unresolved
        /// names give Guid.Empty.
        /// </summary>
        private static Guid GetGuid(string guid)
        {
            if ((null == guid) || (guid.Length == 0))
            {
                return Guid.Empty;
            }
            try
            {
                return new Guid(guid);
            }
            catch (FormatException)
            {
                // ReturnGuid.Empty below.
            }

            // Might be an interface type (with associated GuidAttribute)
            Type typeIFace = Type.GetType(guid);
            if (null != typeIFace)
            {
                return GetGuid(typeIFace);
            }
            return Guid.Empty;
        }

        public ComEventsAttribute(Type eventSinkType, Guid eventsGuid)
        {
            _eventSinkType = eventSinkType;
            _eventsGuid = eventsGuid;
        }

        public ComEventsAttribute(Type eventSinkType, string eventsGuid)
        {
            _eventSinkType = eventSinkType;
            _eventsGuid = GetGuid(eventsGuid);
        }

        /// <summary>
        /// Type.GetType returns null for a name it cannot resolve, so EventSinkType may be null
        /// here and in the other string-name constructors.
        /// </summary>
        public ComEventsAttribute(string eventSinkType, Guid eventsGuid)
        {
            _eventSinkType = Type.GetType(eventSinkType);
            _eventsGuid = eventsGuid;
        }

        public ComEventsAttribute(string eventSinkType, string eventsGuid)
        {
            _eventSinkType = Type.GetType(eventSinkType);
            _eventsGuid = GetGuid(eventsGuid);
        }

        public ComEventsAttribute(Type eventSinkType, Type interfaceType)
        {
            _eventSinkType = eventSinkType;
            _eventsGuid = GetGuid(interfaceType);
        }

        public ComEventsAttribute(string eventSinkType, Type interfaceType)
        {
            _eventSinkType = Type.GetType(eventSinkType);
            _eventsGuid = GetGuid(interfaceType);
        }

        // Field we want to retrieve
        public Type EventSinkType
        {
            get { return _eventSinkType; }
        }

        // Field we want to retrieve
        public Guid EventsGuid
        {
            get { return _eventsGuid; }
        }
    }

    [AttributeUsage(AttributeTargets.Interface, Inherited = false, AllowMultiple = false)]
    public sealed class ComProgIdAttribute : Attribute
    {
        private string _value;

        // This function MUST be a member of UCOMProgIdAttribute
        // If it is a member of a derived class (XXXComProgIdAttribute),
        // then this function will never be called, since the passed in interface
        // type is only checked for a base class (UCOMProgIdAttribute), NOT for a derived class
        // (XXYCOMProgIdAttribute)
        public static ComProgIdAttribute GetAttribute(Type interfaceType)
        {
            if (null == interfaceType)
            {
                throw new ArgumentNullException("interfaceType");
            }

            Type attributeType = typeof(ComProgIdAttribute);

            // Searches the same way as ComEventsAttribute.GetAttribute, checking the interface
            // itself first and then its inherited interfaces. Returns null if none has the
            // attribute.
            object[] attributes = interfaceType.GetCustomAttributes(attributeType, false);
            if ((null == attributes) || (attributes.Length == 0))
            {
                // Now check any inherited interfaces.
                Type[] inheritedInterfaces = interfaceType.GetInterfaces();

                foreach (Type inherited in inheritedInterfaces)
                {
                    interfaceType = inherited;
                    attributes = interfaceType.GetCustomAttributes(attributeType, false);
                    if ((null != attributes) && (attributes.Length > 0))
                    {
                        break;
                    }
                }
            }

            if ((null == attributes) || (attributes.Length == 0))
            {
                return null;
            }

            return (ComProgIdAttribute)(attributes[0]);
        }

        public ComProgIdAttribute(string value)
        {
            _value = value;
        }

        // Field we want to retrieve.
        public string Value
        {
            get
            {
                return _value;
            }
        }
    }
}
