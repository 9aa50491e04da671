#region namespaces

using System;
using System.Collections.Generic;
using AutoMapper;
using AutoMapper.Configuration;

#endregion

namespace ZalroRix.InkassoDatabase
{
    /// <summary>
    /// Object mapping manager
    /// </summary>
    public class ObjectMappingManager
    {
        /// <summary>
        /// Guards the profile list so that CreateMapper never enumerates it while
        /// RegisterMappingProfile is adding to it.
        /// </summary>
        private static object _syncObject;
        private static List<Func<Profile>> _profiles;

        /// <summary>
        /// Keeps a static list of AutoMapper profile factories, seeded with the database profile,
        /// and builds a new IMapper from them on request. Each CreateMapper call creates fresh
        /// profiles and a fresh configuration, so a mapper knows only the profiles registered
        /// before it was created.
        /// </summary>
        static ObjectMappingManager()
        {
            _syncObject = new object();
            _profiles = new List<Func<Profile>>();
            RegisterMappingProfile(() => new InkassoDatabaseObjectMappingProfile());
        }

        /// <summary>
        /// Creates an IMapper
        /// </summary>
        /// <returns></returns>
        public static IMapper CreateMapper()
        {
            lock (_syncObject)
            {
                var cfg = new MapperConfigurationExpression();
                foreach (var createProfileFunc in _profiles) cfg.AddProfile(createProfileFunc());
                return new MapperConfiguration(cfg).CreateMapper();
            }
        }

        /// <summary>
        /// Register an object mapping profile
        /// </summary>
        /// <param name="createProfileFunc"></param>
        public static void RegisterMappingProfile(Func<Profile> createProfileFunc)
        {
            if (createProfileFunc == null)
                throw new ArgumentNullException("createProfileFunc");

            lock (_syncObject)
            {
                // As with the container's module factories, duplicates are found by delegate
                // equality, not by profile type.
                if (!_profiles.Contains(createProfileFunc))
                    _profiles.Add(createProfileFunc);
            }
        }
    }
}
