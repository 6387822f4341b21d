// Plays the COM objects Visual Studio hands its add-ins: each in-memory object below reaches Connect behind a
// proxy that answers for the EnvDTE interfaces it plays, so the host writes only the members Connect calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace AddInHost
{
	/// <summary>
	/// An in-memory Visual Studio object, seen by the add-in through the EnvDTE interfaces it plays.
	/// </summary>
	public abstract class ComObject
	{
		private readonly Type[] interfaces;
		private object com;

		protected ComObject(params Type[] interfaces)
		{
			this.interfaces = interfaces;
		}

		/// <summary>
		/// The object as the add-in sees it.
		/// </summary>
		public object Com
		{
			get
			{
				if (com == null) com = new Dispatcher(this).GetTransparentProxy();
				return com;
			}
		}

		/// <summary>
		/// Gets the host object behind an object the add-in passes back.
		/// </summary>
		public static T From<T>(object com) where T : ComObject
		{
			return com as T ?? (T)((Dispatcher)RemotingServices.GetRealProxy(com)).Target;
		}

		/// <summary>
		/// Routes each interface call to the host object's public member of the same name.
		/// </summary>
		private class Dispatcher : RealProxy, IRemotingTypeInfo
		{
			public readonly ComObject Target;

			public Dispatcher(ComObject target) : base(target.interfaces[0])
			{
				Target = target;
			}

			public string TypeName { get; set; }

			public bool CanCastTo(Type type, object o)
			{
				foreach (Type t in Target.interfaces)
				{
					if (type.IsAssignableFrom(t)) return true;
				}
				return false;
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				MethodInfo method = Array.Find(Target.GetType().GetMethods(), m => m.Name == call.MethodName && m.GetParameters().Length == call.ArgCount);
				if (method == null)
				{
					return new ReturnMessage(new NotImplementedException(call.MethodBase.DeclaringType.Name + "." + call.MethodName + " is not played by the host."), call);
				}
				object[] args = call.Args;
				try
				{
					return new ReturnMessage(method.Invoke(Target, args), args, args.Length, call.LogicalCallContext, call);
				}
				catch (TargetInvocationException e)
				{
					return new ReturnMessage(e.InnerException, call);
				}
			}
		}
	}

	/// <summary>
	/// A collection the add-in enumerates (SelectedItems, CodeElements).
	/// </summary>
	public class ComList : ComObject
	{
		private readonly IEnumerable<ComObject> items;

		public ComList(Type type, IEnumerable<ComObject> items) : base(type)
		{
			this.items = items;
		}

		public IEnumerator GetEnumerator()
		{
			foreach (ComObject item in items) yield return item.Com;
		}
	}
}
