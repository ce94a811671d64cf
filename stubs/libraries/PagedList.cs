// Stand-in for the NuGet package PagedList, which the package registry here does not serve.
// Only what the code calls: IPagedList<T> and ToPagedList(pageNumber, pageSize), 1-based pages.
using System.Collections.Generic;
using System.Linq;

namespace PagedList
{
    public interface IPagedList<T> : IEnumerable<T>
    {
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> superset, int pageNumber, int pageSize)
        {
            return new Page<T>(superset.Skip((pageNumber - 1) * pageSize).Take(pageSize));
        }

        class Page<T> : List<T>, IPagedList<T>
        {
            public Page(IEnumerable<T> items) : base(items)
            {
            }
        }
    }
}
