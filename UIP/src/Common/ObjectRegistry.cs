/*
 * Keeps one static CompactContainer for the whole process. Components are added and removed by
 * name and type, resolved one at a time, or collected as all instances implementing a type. Errors
 * while adding or removing are logged at debug level and swallowed, while GetComponent and GetAll
 * let container errors propagate.
 */
using System;
using System.Collections.Generic;
using InversionOfControl;
namespace UIP.Common
{
    public class ObjectRegistry
    {
        private static readonly CompactContainer _Container = new CompactContainer();

        public static void RegisterComponentInstance(string name, Type type, object objInstance)
        {
            try
            {
                _Container.AddComponentInstance(name, type, objInstance);
            }
            catch (Exception exception)
            {
                Log.Debug("Error while adding component ", exception);
            }
        }

        public static List<T> GetAll<T>()
        {
            var listofcomponetType = _Container.Components.GetAllImplementorsFor(typeof(T));
            List<T> instances = new List<T>();
            foreach (var objInfo in listofcomponetType)
            {
                // The cast throws InvalidCastException if a registered instance is not a T.
                instances.Add((T)objInfo.Instance);
            }
            return instances;
        }

        public static object GetComponent(string name, Type type)
        {
            return _Container.Resolve(name, type);
        }

        public static void RemoveComponentInstance(string name, Type type)
        {
            try
            {
                _Container.RemoveComponent(name, type);
            }
            catch (Exception exception)
            {
                Log.Debug("Error while removing component ", exception);
            }
        }
    }
}
