/*
 * Holds one lazily built, process-wide Autofac container assembled from a list of module
 * factories. The static constructor seeds that list with the database module; the first access to
 * Container runs every factory and builds the container, and both Resolve methods go through that
 * property. Registering a new factory disposes a built container so the next access rebuilds it
 * with the added module, and DisposeContainer does the same on demand.
 */
#region namespaces

using System;
using System.Collections.Generic;
using Autofac;
using Autofac.Core;

#endregion

namespace ZalroRix.InkassoDatabase
{
    public class IoCContainer
    {
        private static IContainer _container;
        private static object _containerSynObject;

        static IoCContainer()
        {
            _containerSynObject = new object();
            _modules = new List<Func<IModule>>();
            RegisterModule(() => new InkassoDatabaseServiceRegistrationModule());
        }

        public static IContainer Container
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the container is
                // built, and the inner test stops a thread that waited on the lock from building a
                // second one.
                if (_container == null) lock (_containerSynObject)
                    {
                        if (_container == null)
                        {
                            var builder = new ContainerBuilder();
                            foreach (var createModule in _modules) builder.RegisterModule(createModule());
                            _container = builder.Build();
                        }
                    }

                return _container;
            }
        }

        public static T Resolve<T>()
        {
            return Container.Resolve<T>();
        }

        /// <summary>
        /// The argument is matched by its declared type P, so Resolve&lt;InkassoSqliteDbContext,
        /// string&gt;(name) fills the context's string constructor parameter with name.
        /// </summary>
        public static T Resolve<T, P>(P parameter)
        {
            return Container.Resolve<T>(new TypedParameter(typeof(P), parameter));
        }

        public static void DisposeContainer()
        {
            lock (_containerSynObject)
            {
                if (_container != null)
                {
                    _container.Dispose();
                    _container = null;
                }
            }
        }

        #region module registration

        private static List<Func<IModule>> _modules;

        /// <summary>
        /// Register a module for loading
        /// </summary>
        /// <param name="createModuleFunc"></param>
        public static void RegisterModule(Func<IModule> createModuleFunc)
        {
            if (createModuleFunc == null)
                throw new ArgumentNullException(nameof(createModuleFunc));

            lock (_containerSynObject)
            {
                // Duplicates are detected by delegate equality, so a separately written lambda
                // creating the same module type is added again and that module is loaded twice.
                if (!_modules.Contains(createModuleFunc))
                {
                    _modules.Add(createModuleFunc);
                    // DisposeContainer takes the same lock again, which Monitor allows for the
                    // thread that already holds it.
                    if (_container != null)
                        //Recreate container at next resolve
                        DisposeContainer();
                }
            }
        }

        #endregion
    }
}
