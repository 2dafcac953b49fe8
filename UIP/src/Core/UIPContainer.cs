/*
 * Wraps a Unity container behind IUIPContainer and forwards each registration and resolution call
 * to it. The container is either supplied by the caller or created here, and in both cases Dispose
 * disposes it and drops the reference, so the wrapper owns it from construction on. The named and
 * unnamed generic WithLifetimeManager overloads and RegisterTypeWithLifetimeManager pass a
 * ContainerControlledLifetimeManager, so the container keeps a single instance and returns that
 * same one on every resolve.
 */
using System;
using Unity;
using Unity.Lifetime;
using UIP.UI;

namespace UIP.Core
{
    public class UIPContainer : IUIPContainer, IDisposable
    {
        IUnityContainer _UnityContainer;
        bool _IsDisposed = false;

        /// <summary>
        /// Takes ownership: disposing this wrapper also disposes the given container.
        /// </summary>
        public UIPContainer(IUnityContainer unityContainer)
        {
            _UnityContainer = unityContainer;
        }

        public UIPContainer()
        {
            this._UnityContainer = new UnityContainer();
        }

        public void RegisterInstance(Type t, string name, object instance)
        {
            _UnityContainer.RegisterInstance(t, name, instance);
        }

        public void RegisterInstance(Type t, object instance)
        {
            _UnityContainer.RegisterInstance(t, instance);
        }

        public void RegisterInstance<TInterface>(string name, TInterface instance)
        {
            _UnityContainer.RegisterInstance<TInterface>(name, instance);
        }

        public void RegisterInstance<TInterface>(TInterface instance)
        {
            _UnityContainer.RegisterInstance<TInterface>(instance);
        }

        public void RegisterInstanceWithLifetimeManager(Type t, object instance)
        {
            _UnityContainer.RegisterInstance(t, instance);
        }

        public void RegisterInstanceWithLifetimeManager<TInterface>(string name, TInterface instance)
        {
            _UnityContainer.RegisterInstance<TInterface>(name, instance,
                new ContainerControlledLifetimeManager());
        }

        public void RegisterInstanceWithLifetimeManager<TInterface>(TInterface instance)
        {
            _UnityContainer.RegisterInstance<TInterface>(instance,
                new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// from resolves to one shared instance of to, created on the first resolve and reused
        /// afterwards.
        /// </summary>
        public void RegisterTypeWithLifetimeManager(Type from, Type to)
        {
            _UnityContainer.RegisterType(from, to, new ContainerControlledLifetimeManager());
        }

        public object Resolve(Type t, string name)
        {
            return _UnityContainer.Resolve(t, name);
        }

        public object Resolve(Type t)
        {
            return _UnityContainer.Resolve(t);
        }

        public T Resolve<T>(string name)
        {
            return _UnityContainer.Resolve<T>(name);
        }

        public T Resolve<T>()
        {
            return _UnityContainer.Resolve<T>();
        }

        /// <summary>
        /// _IsDisposed makes repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (_IsDisposed)
                return;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With false, only the flag is set and the Unity container is left alone.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            _IsDisposed = true;
            if (disposable)
            {
                _UnityContainer.Dispose();
                _UnityContainer = null;
            }
        }

    }
}
