/*
 * gives callers one shared log4net logger named after Log4NetHelper.
 */
using log4net;

namespace com.quadaro.commons
{
    public static class Log4NetHelper
    {
        public static readonly ILog LogInstance = LogManager.GetLogger(typeof(Log4NetHelper));
    }
}
