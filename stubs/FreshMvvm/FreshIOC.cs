// Stand-in for FreshMvvm (not served by any registry): written from the app's calls. The container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace FreshMvvm
{
    public interface IFreshIOC
    {
        /// <summary>
        /// Both Register methods return void in this stub; in FreshMvvm they return
        /// IRegisterOptions, which allows chaining such as AsMultiInstance.
        /// </summary>
        void Register<TInterface, TImpl>() where TImpl : TInterface;
        void Register<T>(T instance);
        T Resolve<T>();
        object Resolve(Type type);
    }

    public static class FreshIOC
    {
        public static IFreshIOC Container { get; } = new FreshIOCContainer();
    }

    /// <summary>
    /// Registered types are singletons (created on first use, or the instance given);
    /// re-registering replaces. Unregistered concrete classes are created on each request,
    /// through the constructor with the most parameters that can all be resolved.
    /// </summary>
    class FreshIOCContainer : IFreshIOC
    {
        class Registration
        {
            public Type Implementation;
            public object Instance;
        }

        readonly Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();
        readonly object _lock = new object();

        public void Register<TInterface, TImpl>() where TImpl : TInterface
        {
            lock (_lock)
                _registrations[typeof(TInterface)] = new Registration { Implementation = typeof(TImpl) };
        }

        public void Register<T>(T instance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));
            lock (_lock)
                _registrations[typeof(T)] = new Registration { Implementation = instance.GetType(), Instance = instance };
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            lock (_lock)
                return Resolve(type, new HashSet<Type>());
        }

        object Resolve(Type type, HashSet<Type> building)
        {
            if (_registrations.TryGetValue(type, out var registration))
            {
                if (registration.Instance == null)
                    registration.Instance = Create(registration.Implementation, building);
                return registration.Instance;
            }
            // A failed resolve throws InvalidOperationException in this stub, where FreshMvvm's
            // TinyIoC-based container throws TinyIoCResolutionException.
            if (!IsBuildable(type))
                throw new InvalidOperationException("FreshIOC: nothing is registered for " + type.FullName + ".");
            return Create(type, building);
        }

        object Create(Type type, HashSet<Type> building)
        {
            if (!building.Add(type))
                throw new InvalidOperationException("FreshIOC: " + type.FullName + " depends on itself.");
            try
            {
                var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                    .OrderByDescending(c => c.GetParameters().Length);
                foreach (var constructor in constructors)
                {
                    var parameters = constructor.GetParameters();
                    if (!parameters.All(p => CanResolve(p, new HashSet<Type>(building))))
                        continue;
                    var arguments = parameters
                        .Select(p => CanResolve(p.ParameterType, new HashSet<Type>(building)) ? Resolve(p.ParameterType, building) : p.DefaultValue)
                        .ToArray();
                    return constructor.Invoke(arguments);
                }
                throw new InvalidOperationException("FreshIOC: no constructor of " + type.FullName + " can be resolved.");
            }
            finally
            {
                building.Remove(type);
            }
        }

        bool CanResolve(ParameterInfo parameter, HashSet<Type> building)
        {
            return CanResolve(parameter.ParameterType, building) || parameter.HasDefaultValue;
        }

        bool CanResolve(Type type, HashSet<Type> building)
        {
            if (_registrations.ContainsKey(type))
                return true;
            if (!IsBuildable(type) || !building.Add(type))
                return false;
            return type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .Any(c => c.GetParameters().All(p => CanResolve(p, new HashSet<Type>(building))));
        }

        static bool IsBuildable(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition
                && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type);
        }
    }
}
