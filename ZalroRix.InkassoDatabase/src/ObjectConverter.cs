/*
 * Wraps the shared AutoMapper IMapper to turn an S into a T. A failed mapping is logged as an
 * error to the file log, naming both types, and then rethrown unchanged.
 */
#region namespaces

using System;
using AutoMapper;
using ZalroRix.InkassoDatabase.Interfaces;
using ZalroRix.Shared.Core.Log;

#endregion

namespace ZalroRix.InkassoDatabase
{
    public class ObjectConverter : IObjectConverter
    {
        private readonly IMapper _mapper;

        public ObjectConverter(IMapper mapper)
        {
            _mapper = mapper;
        }

        public T Convert<T, S>(S source)
        {
            try
            {
                return _mapper.Map<T>(source);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File,
                    $"Converting {typeof(S)} to {typeof(T)} failed", ex);
                throw;
            }
        }
    }
}
