/*
 * Assembly attribute whose Handle tries to create and own a named mutex derived from the module's
 * name, returning true only when this call created it.
 */
using System;
using System.Reflection;
using System.Threading;

namespace JALNOTIX.Core
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class SingleInstanceAttribute : Attribute, ISelfHandleAttribute
    {
        private static Mutex _mutex;

        #region ISelfHandleAttribute Members

        public bool Handle(IModule module)
        {
            try
            {
                // The field is static and shared by every use of the attribute, so once it is set,
                // any later call returns false, even for another module.
                if (SingleInstanceAttribute._mutex != null)
                    return false;

                bool result;
                // Requested as initially owned; result is true only when this call created the
                // mutex and false when one with that name already exists, in which case the field
                // still stays set.
                SingleInstanceAttribute._mutex = new Mutex(true, module.Context.Name + "::SingleInstanceMutex", out result);

                if (!result)
                {
                    return false;
                }

                // The static field keeps the mutex reachable, and finalization is suppressed so no
                // finalizer closes it.
                GC.SuppressFinalize(SingleInstanceAttribute._mutex);
            }
            catch
            {
                // Any failure while creating the mutex is reported as false.
                return false;
            }

            return true;
        }

        #endregion
    }
}
