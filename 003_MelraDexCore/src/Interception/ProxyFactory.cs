using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace MelraDex.Core.Interception
{
    public class ProxyFactory
    {
        private const string TargetInstanceFieldName = "_targetObjet";
        private const string TargetTypeName = "_targetType";
        private static readonly AssemblyName AssemblyName = new AssemblyName("ProxyAssembly");
        private static readonly AssemblyBuilder AssemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(AssemblyName, AssemblyBuilderAccess.RunAndSave);
        private static readonly ModuleBuilder ModuleBuilder = AssemblyBuilder.DefineDynamicModule("ProxyModule", "ProxyAssembly.dll");

        public Type CreateProxyType(Type typeToProxy)
        {
            //Only create dynamic proxies for acceptable types
            if (Configuration.InterceptionEnabled)
            {
                lock (AssemblyBuilder)
                {
                    string typename = typeToProxy.FullName + "_Proxy";

                    Type proxyType = ModuleBuilder.GetType(typename);
                    if (proxyType == null)
                    {
                        //Get a list of all interface types that need to be generated
                        Type[] interfacesToGenerate = typeToProxy.GetInterfaces();

                        //start constructing the type
                        TypeBuilder typeBuilder = ModuleBuilder.DefineType(typename, TypeAttributes.Public, typeof(Proxy), interfacesToGenerate);

                        FieldBuilder targetObjectField = typeBuilder.DefineField(ProxyFactory.TargetInstanceFieldName, typeToProxy, FieldAttributes.Private);

                        FieldBuilder targetTypeField = typeBuilder.DefineField(ProxyFactory.TargetTypeName, typeof(Type), FieldAttributes.Private);

                        BuildConstructor(typeBuilder, typeToProxy, targetObjectField, targetTypeField);

                        //Iterate each interface type generating each method
                        foreach (Type interfaceToGenerate in interfacesToGenerate)
                        {
                            BuildInterfaceMethods(typeBuilder, interfaceToGenerate, targetObjectField, targetTypeField);
                        }

                        return (typeBuilder.CreateType());
                    }
                    else
                    {
                        return (proxyType);
                    }
                }
            }
            else
            {
                return (typeToProxy);
            }
        }

        private static void BuildConstructor(TypeBuilder typeBuilder, Type typeToProxy, FieldInfo targetObjectField, FieldInfo targetTypeField)
        {
            //Create the construct with zero parameters
            ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor(MethodAttributes.Public, CallingConventions.HasThis, Type.EmptyTypes);
            ILGenerator generator = constructorBuilder.GetILGenerator();

            //Retrieve the constructor for the Proxy class.
            ConstructorInfo cinfo = typeof(Proxy).GetConstructor(new Type[] { typeof(IInterceptor[]) });

            //get the interceptors from the type being proxied
            List<Type> interceptors = new List<Type>();

            object[] interceptorAttributes = typeToProxy.GetCustomAttributes(false);
            if (interceptorAttributes != null)
            {
                foreach (object interceptorAttribute in interceptorAttributes)
                {
                    if (interceptorAttribute is InterceptorAttribute)
                    {
                        InterceptorAttribute ia = (InterceptorAttribute)interceptorAttribute;
                        if (ia.InterceptorType.GetInterface(typeof(IInterceptor).FullName) != null)
                        {
                            interceptors.Add(ia.InterceptorType);
                        }
                    }
                }
            }

            //Call the base class constructor.
            generator.Emit(OpCodes.Ldarg_0);

            //Create an array of IInterceptor for all Interceptors
            if (interceptors.Count == 0)
            {
                generator.Emit(OpCodes.Ldnull);  // null
            }
            else
            {
                generator.Emit(OpCodes.Ldc_I4, interceptors.Count);
                generator.Emit(OpCodes.Newarr, typeof(IInterceptor));

                for (int i = 0; i < interceptors.Count; i++)
                {
                    generator.Emit(OpCodes.Dup);   //duplicate the array
                    generator.Emit(OpCodes.Ldc_I4, i);  //set index to 0, etc
                    generator.Emit(OpCodes.Newobj, interceptors[i].GetConstructor(Type.EmptyTypes));  //create a new instance of the interceptors             
                    generator.Emit(OpCodes.Stelem_Ref);   //save the interceptor to the array
                }
            }

            generator.Emit(OpCodes.Call, cinfo);  // calling the base class constructor by passing an array of IInterceptor

            //initialize the target object itself
            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Newobj, typeToProxy.GetConstructor(Type.EmptyTypes));
            generator.Emit(OpCodes.Stfld, targetObjectField);

            //initialize the target type
            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Ldtoken, typeToProxy);
            generator.Emit(OpCodes.Call, typeof(Type).GetMethod("GetTypeFromHandle", new Type[] { typeof(RuntimeTypeHandle) }));
            generator.Emit(OpCodes.Stfld, targetTypeField);

            generator.Emit(OpCodes.Ret);
        }

        private static void BuildInterfaceMethods(TypeBuilder typeBuilder, Type targetInterface, FieldInfo targetObjectField, FieldInfo targetTypeField)
        {
            //Ensure this interface in implemented.
            typeBuilder.AddInterfaceImplementation(targetInterface);

            //Need to process each method on the interface
            MethodInfo[] methods = targetInterface.GetMethods();

            foreach (MethodInfo targetMethod in methods)
            {
                GenerateMethodBody(typeBuilder, targetMethod, targetObjectField, targetTypeField);
            }
        }

        /// <summary>
        /// Generates the method body.
        /// </summary>
        /// <param name="typeBuilder">Builder for owning type.</param>
        /// <param name="method">Method on interface.</param>
        /// <param name="targetObjectField">Field holding the target object.</param>
        /// <param name="targetTypeField">Type of the target.</param>
        private static void GenerateMethodBody(TypeBuilder typeBuilder, MethodInfo method, FieldInfo targetObjectField, FieldInfo targetTypeField)
        {
            // Builds the method signature
            ILGenerator generator = PrepareMethodGenerator(typeBuilder, method);

            //Store the methodInfo method as a local variable
            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Ldtoken, method);
            generator.Emit(OpCodes.Ldtoken, method.DeclaringType);
            generator.Emit(OpCodes.Call, typeof(MethodBase).GetMethod("GetMethodFromHandle", new Type[] { typeof(RuntimeMethodHandle), typeof(RuntimeTypeHandle) }));
            generator.Emit(OpCodes.Castclass, typeof(MethodInfo));
            LocalBuilder methodLocal = generator.DeclareLocal(typeof(MethodInfo));
            generator.Emit(OpCodes.Stloc, methodLocal);

            //Emits the code to convert all the parameters being passed in to an object[] array.
            generator.Emit(OpCodes.Ldloc, methodLocal);
            PackParametersIntoObjectArray(method, generator);
            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Ldfld, targetTypeField);

            //Create a new instance of MethodInvocation
            generator.Emit(OpCodes.Newobj, typeof(MethodInvocation).GetConstructor(new Type[] { typeof(MethodInfo), typeof(object[]), typeof(Type) }));
            LocalBuilder invocationLocal = generator.DeclareLocal(typeof(MethodInvocation));
            generator.Emit(OpCodes.Stloc, invocationLocal);

            // if (Preprocess(new MethodInvocation(...)){...}
            generator.Emit(OpCodes.Ldloc, invocationLocal);
            generator.Emit(OpCodes.Call, typeof(Proxy).GetMethod("Preprocess"));

            //the jump to the end of the generated method after Preprocess has been called
            Label skip = generator.DefineLabel();
            generator.Emit(OpCodes.Brfalse, skip);

            //if it was not the result of Preprocess invokation
            //set the flag to indicate that method was invoked and return
            generator.Emit(OpCodes.Ldloc, invocationLocal);
            generator.Emit(OpCodes.Ldc_I4_1);
            generator.Emit(OpCodes.Call, typeof(MethodInvocation).GetProperty("MethodCalled").GetSetMethod());


            //invoke the method from the target object
            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Ldfld, targetObjectField);

            //Emit Ldargs to load all parameters onto the stack
            for (byte i = 1; i <= method.GetParameters().Length; i++)
                generator.Emit(OpCodes.Ldarg_S, i);

            LocalBuilder returnValue = generator.DeclareLocal(typeof(object));

            //Method handles return values.
            generator.Emit(OpCodes.Callvirt, method);

            //Need to check to see if it was void or not.
            if (method.ReturnType == typeof(void))
            {
                //Place a dummy return value on the stack
                generator.Emit(OpCodes.Ldnull);
            }
            else if (method.ReturnType.IsValueType)
            {
                generator.Emit(OpCodes.Box, method.ReturnType);
            }

            generator.Emit(OpCodes.Stloc, returnValue);
            generator.Emit(OpCodes.Ldloc, invocationLocal);
            generator.Emit(OpCodes.Ldloc, returnValue);

            //set the return value
            generator.Emit(OpCodes.Call, typeof(MethodInvocation).GetProperty("ReturnValue").GetSetMethod());

            //End if ( Preprocess())
            generator.MarkLabel(skip);

            //Call PostProcess()
            generator.Emit(OpCodes.Ldarg_0);
            generator.Emit(OpCodes.Ldloc, invocationLocal);
            generator.Emit(OpCodes.Call, typeof(Proxy).GetMethod("PostProcess"));

            //check the return value is not void
            if (method.ReturnType != typeof(void))
            {
                generator.Emit(OpCodes.Ldloc, invocationLocal);
                generator.Emit(OpCodes.Call, typeof(MethodInvocation).GetProperty("ReturnValue").GetGetMethod());

                //Need to check if return value is value type, and if so then unbox the value
                if (method.ReturnType.IsValueType)
                {
                    generator.Emit(OpCodes.Unbox, method.ReturnType);
                    generator.Emit(OpCodes.Ldobj, method.ReturnType);
                }
            }
            generator.Emit(OpCodes.Ret);
        }

        /// <summary>
        /// Packs the parameters into object array.
        /// </summary>
        /// <param name="method">Method.</param>
        /// <param name="generator">generator.</param>
        private static void PackParametersIntoObjectArray(MethodInfo method, ILGenerator generator)
        {
            ParameterInfo[] parms = method.GetParameters();

            //Create the array of objects
            generator.Emit(OpCodes.Ldc_I4, parms.Length);
            generator.Emit(OpCodes.Newarr, typeof(object));

            foreach (ParameterInfo parm in parms)
            {
                generator.Emit(OpCodes.Dup);
                generator.Emit(OpCodes.Ldc_I4, parm.Position);
                generator.Emit(OpCodes.Ldarg, parm.Position + 1);

                //If value is value type then box.
                Type elementType = parm.ParameterType.GetElementType();

                if (parm.ParameterType.IsValueType)
                {
                    generator.Emit(OpCodes.Box, parm.ParameterType);
                }
                //else if value type is a reference
                else if (parm.ParameterType.IsByRef)
                {
                    generator.Emit(OpCodes.Ldobj, elementType);
                    generator.Emit(OpCodes.Box, elementType);
                }
                generator.Emit(OpCodes.Stelem_Ref);
            }
        }

        /// <summary>
        /// Prepares the method generator.
        /// </summary>
        /// <remarks>
        /// Emits the method signature.
        /// </remarks>
        /// <param name="typeBuilder">Owning type.</param>
        /// <param name="method">Method.</param>
        /// <returns>ILGenerator for method.</returns>
        private static ILGenerator PrepareMethodGenerator(TypeBuilder typeBuilder, MethodInfo method)
        {
            ParameterInfo[] paramInfo = method.GetParameters();

            Type[] parameterTypes = new Type[paramInfo.Length];

            for (int i = 0; i < paramInfo.Length; i++)
            {
                parameterTypes[i] = paramInfo[i].ParameterType;
            }

            MethodBuilder methodBuilder = typeBuilder.DefineMethod(method.Name, MethodAttributes.Virtual | MethodAttributes.Family | MethodAttributes.FamANDAssem, method.CallingConvention, method.ReturnType, parameterTypes);

            methodBuilder.InitLocals = true;  // VERY IMPORTANT - Need to initialize all local variables in method

            //Tie the method being emitted to the method on the interface, so that CLR knows what
            //this method actually represents.
            typeBuilder.DefineMethodOverride(methodBuilder, method);

            return (methodBuilder.GetILGenerator());
        }
    }
}
