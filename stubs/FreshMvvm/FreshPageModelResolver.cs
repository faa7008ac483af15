// Stand-in for FreshMvvm (not served by any registry): written from the app's calls. Page model → page.
using System;
using Xamarin.Forms;

namespace FreshMvvm
{
    public static class FreshPageModelResolver
    {
        public static Page ResolvePageModel<T>() where T : FreshBasePageModel
        {
            return ResolvePageModel<T>(null);
        }

        public static Page ResolvePageModel<T>(object initData) where T : FreshBasePageModel
        {
            return ResolvePageModel(typeof(T), initData);
        }

        public static Page ResolvePageModel(Type pageModelType, object initData)
        {
            var pageModel = (FreshBasePageModel)FreshIOC.Container.Resolve(pageModelType);
            return ResolvePageModel(initData, pageModel);
        }

        /// <summary>Creates the page of a page model built elsewhere and binds the two.</summary>
        public static Page ResolvePageModel(object initData, FreshBasePageModel pageModel)
        {
            var page = (Page)FreshIOC.Container.Resolve(PageTypeFor(pageModel.GetType()));
            BindingPageModel(initData, page, pageModel);
            return page;
        }

        /// <summary>FenviVex.PageModels.X.YPageModel → FenviVex.Pages.X.YPage, in the page model's assembly.</summary>
        internal static Type PageTypeFor(Type pageModelType)
        {
            // The name rule is fixed here, unlike FreshMvvm, which goes through the replaceable
            // FreshPageModelResolver.PageModelMapper; this stub has no mapper to swap.
            var name = pageModelType.FullName.Replace("PageModel", "Page").Replace("ViewModel", "Page");
            var pageType = pageModelType.Assembly.GetType(name);
            if (pageType == null)
                throw new InvalidOperationException("FreshPageModelResolver: no page " + name + " for " + pageModelType.FullName + ".");
            return pageType;
        }

        public static void BindingPageModel(object initData, Page page, FreshBasePageModel pageModel)
        {
            pageModel.WireEvents(page);
            pageModel.CurrentPage = page;
            pageModel.CoreMethods = new PageModelCoreMethods(page, pageModel);
            pageModel.Init(initData);
            page.BindingContext = pageModel;
        }
    }
}
