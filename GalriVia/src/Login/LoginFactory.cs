/*
 * A small type registry that maps ILogin to LoginProxy and builds instances by resolving
 * constructor parameters recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriVia.Login
{
    public class LoginFactory
    {
        IDictionary<Type, Type> _iocMap = new Dictionary<Type, Type>();

        public LoginFactory()
        {
            Register(typeof (ILogin), typeof (LoginProxy));
            
        }

        public T CreateLoginProxy<T>()
        {
            return (T)Resolve(typeof(T));
        }


        private void Register(Type sourceType, Type targetType)
        {
            // The first mapping registered for a type wins; later ones are ignored.
            if (_iocMap.ContainsKey(sourceType))
                return;
            _iocMap.Add(sourceType, targetType);
        }

        private object Resolve(Type keyType)
        {
            // An unregistered type gives null. CreateLoginProxy then returns null for that type,
            // and a value-type T would throw on the cast. Any constructor parameter of such a type
            // also receives null.
            if (!_iocMap.ContainsKey(keyType)) return null;

            //取出类型,然后解析出构造函数的参数,构造对象
            Type valueType = _iocMap[keyType];
            // Takes the first public constructor; if the type has none, First throws.
            var constructorInfo = valueType.GetConstructors().First();
            var arrArguments = constructorInfo.GetParameters().ToList();

            var arguments = new List<object>();
            foreach (var info in arrArguments)
            {
                if (info != null)
                    arguments.Add(Resolve(info.ParameterType));
            }

            return constructorInfo.Invoke(arguments.ToArray());
        }
    }
}
