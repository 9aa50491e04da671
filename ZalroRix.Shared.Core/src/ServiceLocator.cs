using System;
using System.Collections.Generic;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Service Locator Base-Class.
    /// </summary>
    public abstract class ServiceLocator : IServiceLocator
    {
        #region Implementation of Resolve.

        /// <summary>
        /// Method for getting an implementation of an interface.
        /// </summary>
        /// <typeparam name="T">The interface we are looking for.</typeparam>
        /// <returns>A concrete implementation of the interface.</returns>
        public virtual T Resolve<T>() where T : class
        {
            // Only interfaces can be resolved; a class type fails here before the lookup is tried.
            Type type = this.GetType<T>();

            Func<object> func = null;
            bool found = this.LookupTable.TryGetValue(type, out func);
            if (found)
            {
                // The factory runs on every call, so whether the same instance comes back depends
                // on the registered delegate. A result that is not a T comes back as null.
                return func() as T;
            }
            else
            {
                // The message carries the locator name so the log shows which locator lacks the
                // registration.
                throw new InvalidOperationException(string.Format("{0}.Resolve() Error: {1} is not supported!", this.Name, type.Name));
            }
        }

        private Type GetType<T>()
        {
            Type type = typeof(T);
            if (!type.IsInterface)
            {
                throw new ArgumentException(string.Format("{0} is not an interface", type.Name));
            }
            return type;
        }
        #endregion
        #region Other ServiceLocator-Stuff.

        /// <summary>
        /// Location of function to do the real initialization.
        /// </summary>
        /// <param name="serviceLocator">Reference to the locator, for registering more services.</param>
        /// <param name="lookupTable">Reference to the dictionary, that holds the links for the resolve.</param>
        protected virtual void Initialize(IServiceLocator serviceLocator, Dictionary<Type, Func<object>> lookupTable)
        {
        }

        /// <summary>
        /// Dictionary with all links to resolve the implementation of an interface.
        /// </summary>
        private Dictionary<Type, Func<object>> LookupTable
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the service locator.
        /// </summary>
        private string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor for the ServiceLocator.
        /// </summary>
        /// <param name="name">Name of the service locator.</param>
        public ServiceLocator(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            this.Name = name;
            // The table must exist before Initialize runs, because derived classes fill it there.
            this.LookupTable = new Dictionary<Type, Func<object>>();

            // This virtual call runs from the base constructor, so derived constructor bodies and
            // field initializers that depend on them have not run yet.
            this.Initialize(this, this.LookupTable);
        }
        #endregion
    }
}
