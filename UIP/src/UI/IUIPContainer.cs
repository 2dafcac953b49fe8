/*
 * Declares a disposable registration and resolution container: instances, or type mappings, are
 * registered by Type or by generic interface, optionally under a name.
 */
using System;

namespace UIP.UI
{
    public interface IUIPContainer: IDisposable
    {
        void RegisterInstance(Type t, String name, object instance);

        void RegisterInstance(Type t, object instance);

        void RegisterInstance<TInterface>(String name, TInterface instance);

        void RegisterInstance<TInterface>(TInterface instance);

        /// <summary>
        /// The lifetime-manager variants come in Type and generic forms, and only the generic form
        /// has a named overload.
        /// </summary>
        void RegisterInstanceWithLifetimeManager(Type t, object instance);

        void RegisterInstanceWithLifetimeManager<TInterface>(String name, TInterface instance);

        void RegisterInstanceWithLifetimeManager<TInterface>(TInterface instance);

        void RegisterTypeWithLifetimeManager( Type from,Type to);

        /// <summary>
        /// Resolve overloads mirror the registration keys: a Type or a generic type argument, each
        /// with or without a name.
        /// </summary>
        Object Resolve(Type t, string name);

        Object Resolve(Type t);

        T Resolve<T>(String name);

        T Resolve<T>();

    }
}
