/*
 * A navigation contract that lets callers ask for a page by its address.
 */
using System;

namespace ZendaLio.Framework.Services
{
    public interface INavigationService
    {
        void Navigate(Uri uri);
    }
}
