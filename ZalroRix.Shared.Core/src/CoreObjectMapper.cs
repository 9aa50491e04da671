using AutoMapper;
using AutoMapper.Configuration;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Обвертка для маппинга modul объектов
    /// </summary>
    public class CoreObjectMapper
    {
        /// <summary>
        /// Экземпляр AutoMapper
        /// </summary>
        private IMapper Mapper { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="action">правила конфигурации маппинга</param>
        public CoreObjectMapper(System.Action<IMapperConfigurationExpression> action)
        {
            MapperConfigurationExpression configurationExpression = new MapperConfigurationExpression();
            action(configurationExpression);
            MapperConfiguration cfg = new MapperConfiguration(configurationExpression);
            Mapper = cfg.CreateMapper();
        }

        /// <summary>
        /// Выполняет маппинг переданного объекта
        /// </summary>
        /// <typeparam name="T">тип маппируемого объекта</typeparam>
        /// <param name="srcObject">объект для маппинга</param>
        /// <returns></returns>
        public T Map<T>(object srcObject) where T : class
        {
            if (srcObject == null)
                return null;

            T result;
            try
            {
                result = Mapper.Map<T>(srcObject);
            }
            catch (System.Exception ex)
            {
                Log.LogManager.Instance.WriteLogMsg(Log.LogManager.LogLevel.Error, Log.LogManager.LogType.Technical,
                   $"{nameof(CoreObjectMapper)}.{nameof(Map)}<{typeof(T).Name}>({srcObject.GetType().Name}) failed",
                   ex.Message);
                throw;
            }

            return result;
        }
    }
}
