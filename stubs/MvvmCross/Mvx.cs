// Stand-in for MvvmCross 5's IoC (MvvmCross.Platform, MvvmCross.Platform.IoC) and trace types
// (MvvmCross.Platform.Platform); written for this app's calls, not the real library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Platform
{
    /// <summary>
    /// The IoC container: singletons, lazy singletons and types, built with constructor injection.
    /// </summary>
    public static class Mvx
    {
        private static readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        public static void RegisterSingleton<TInterface>(TInterface instance) where TInterface : class
        {
            Register(typeof(TInterface), () => instance);
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>()
            where TInterface : class
            where TType : class, TInterface
        {
            RegisterLazySingleton(new[] { typeof(TInterface) }, typeof(TType));
        }

        public static void RegisterType<TFrom, TTo>()
            where TFrom : class
            where TTo : class, TFrom
        {
            Register(typeof(TFrom), () => IocConstruct(typeof(TTo)));
        }

        public static T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public static bool CanResolve<T>() where T : class
        {
            lock (_factories)
            {
                return _factories.ContainsKey(typeof(T));
            }
        }

        public static object Resolve(Type type)
        {
            Func<object> factory;
            lock (_factories)
            {
                if (!_factories.TryGetValue(type, out factory))
                {
                    // An unregistered type throws InvalidOperationException in this stub, unlike
                    // MvvmCross, which throws its own MvxIoCResolveException.
                    throw new InvalidOperationException("Failed to resolve type " + type.FullName);
                }
            }
            return factory();
        }

        /// <summary>
        /// Builds the type through its public constructor with the most parameters, resolving each
        /// parameter from the container.
        /// </summary>
        public static object IocConstruct(Type type)
        {
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var args = ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            try
            {
                return ctor.Invoke(args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Forgets every registration (a new app start).</summary>
        public static void ClearAll()
        {
            lock (_factories)
            {
                _factories.Clear();
            }
        }

        internal static void RegisterLazySingleton(IEnumerable<Type> serviceTypes, Type implementation)
        {
            object instance = null;
            var gate = new object();
            Func<object> factory = () =>
            {
                lock (gate)
                {
                    return instance ?? (instance = IocConstruct(implementation));
                }
            };
            foreach (var serviceType in serviceTypes)
            {
                Register(serviceType, factory);
            }
        }

        private static void Register(Type type, Func<object> factory)
        {
            lock (_factories)
            {
                _factories[type] = factory;
            }
        }
    }
}

namespace MvvmCross.Platform.IoC
{
    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensions
    {
        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
        {
            return types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));
        }

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
        {
            return types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));
        }

        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs)
            {
                Mvx.RegisterLazySingleton(pair.ServiceTypes, pair.ImplementationType);
            }
        }
    }
}

namespace MvvmCross.Platform.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }

    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);
        void Trace(MvxTraceLevel level, string tag, string message);
        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }
}
