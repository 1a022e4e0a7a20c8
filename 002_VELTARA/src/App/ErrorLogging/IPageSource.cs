/*
 * Contract to count items of type T and fetch a run from a start index.
 */
namespace App.ErrorLogging
{
    using System.Collections.Generic;

    internal interface IPageSource<T>
    {
        int GetPageCount();
        IList<T> GetPages(int startIndex, int count);
    }
}
