/*
 * Defines a login contract for anonymous login in blocking and async forms; both return void, so
 * the OnLoginResp event is the interface's only channel for a response.
 */
using System;


namespace GalriVia.Login
{
    public delegate void LoginHandler(object obj, LoginEventArgs info);

    public interface ILogin
    {
        string Guid { get; set; }

        string URL { get; }

        string CachePath { get; set; }

        event LoginHandler OnLoginResp;

        void LoginAnonymous();

        void LoginAnonymousAsync();
    }
}
