/*
 * Maps DAO interfaces to constructors once, then builds DAOs from that map. The static constructor
 * scans the executing assembly and registers each type whose two interfaces include one named
 * IDao`1, keyed by its other interface. For types marked with InterceptorAttribute it stores the
 * parameterless constructor of a ProxyFactory proxy type instead of the type's own. CreateDao<T>
 * looks up typeof(T) and invokes the stored constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao
{
	/// <summary>
	/// Summary description for DaoFactory.
	/// </summary>
	public class DaoFactory : IDaoFactory
	{
    private static Dictionary<Type, ConstructorInfo> _daoConstructors;
    
    static DaoFactory()
    {
      _daoConstructors = new Dictionary<Type, ConstructorInfo>();

      ProxyFactory factory = new ProxyFactory();
      Assembly assembly = Assembly.GetExecutingAssembly();
      foreach (Type type in assembly.GetTypes())
      {
        Type[] implementedInterfaces = type.GetInterfaces();
        Type daoInterface = null;
        bool isDaoImplementation = false;

        // GetInterfaces also returns inherited interfaces and its order is not fixed, so both
        // positions are checked.
        if (implementedInterfaces.Length == 2)
        {
          if (implementedInterfaces[0].Name == "IDao`1")
          {
            daoInterface = implementedInterfaces[1];
            isDaoImplementation = true;
          }
          else if (implementedInterfaces[1].Name == "IDao`1")
          {
            daoInterface = implementedInterfaces[0];
            isDaoImplementation = true;
          }

          if (isDaoImplementation)
          {
            if (type.IsDefined(typeof(InterceptorAttribute), false))
            {
              Type proxyType = factory.CreateProxyType(type);
              ConstructorInfo constructor = proxyType.GetConstructor(Type.EmptyTypes);
              _daoConstructors.Add(daoInterface, constructor);
            }
            else
            {
              ConstructorInfo constructor = type.GetConstructor(Type.EmptyTypes);
              _daoConstructors.Add(daoInterface, constructor);
            }
          }
        }
      }
    }

    #region IDaoFactory Members

    /// <summary>
    /// Creates the dao.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T CreateDao<T>()
    {
      // Throws KeyNotFoundException for an unregistered T; each call returns a new instance.
      return (T)_daoConstructors[typeof(T)].Invoke(new object[0]);
    }

    #endregion
  }
}
