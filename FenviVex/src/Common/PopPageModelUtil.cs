/*
 * Pops the current page with a FreshMvvm page model, wrapping the returned data in a
 * BaseReturnModel together with a page code, through one lazily created shared instance.
 */
using FreshMvvm;
using FenviVex.Models.Common;
using FenviVex.PageModels.ClientSource;

namespace FenviVex.Common
{
    public class PopPageModelUtil
    {
        private PopPageModelUtil()
        {
        }


        private static PopPageModelUtil instance;

        private static readonly object locker = new object();

        public static PopPageModelUtil GetInstance()
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads from both creating one.
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = new PopPageModelUtil();
                    }
                }
            }
            return instance;
        }

        public void PopPageModel<T>(FreshBasePageModel pagemodel, string pageCode, T data)
        {
            var returnData = new BaseReturnModel<T>
            {
                PageCode = pageCode,
                data = data,
            };
            // The wrapped model, not the raw data, is what the previous page model receives.
            pagemodel.CoreMethods.PopPageModel(returnData);
        }
    }
}
