using System;
using System.Threading;

namespace JALNOTIX.Core
{
    /// <summary>
    /// Denote an assembly as alowing only single running instance of the assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class SingleInstanceAttribute : Attribute, ISelfHandleAttribute
    {
        private static Mutex _mutex;

        #region ISelfHandleAttribute Members

        public bool Handle(IModule module)
        {
            try
            {
                if(_mutex != null)
                    return false;
                // trying to get the only instance
                bool isExist;
                _mutex = new Mutex(true, module.Context.Name + "::SingleInstanceMutex", out isExist);
                if(!isExist)
                    return false;
                // prevent finalizing _mutex
                GC.SuppressFinalize(_mutex);
            }
            catch
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
