// Stands for the COM runtime callable wrapper around Internet Explorer's objects: a cast to an
// interface succeeds when the object answers it (QueryInterface), and IServiceProvider.QueryService
// hands out the document's edit services as an IUnknown pointer.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

/// <summary>
/// Forwards calls to the wrapped object. Casts to any interface named IServiceProvider with a
/// QueryService(ref Guid, ref Guid, out IntPtr) method succeed, as on an HTML document.
/// </summary>
internal class ComObjectProxy : RealProxy, IRemotingTypeInfo
{
	private const int E_NOINTERFACE = unchecked((int) 0x80004002);

	private readonly object _target;

	internal ComObjectProxy(object target, Type type) : base(type)
	{
		_target = target;
	}

	public string TypeName { get; set; }

	public bool CanCastTo(Type fromType, object o)
	{
		return fromType.IsInstanceOfType(_target)
			|| fromType.IsInterface && fromType.Name == "IServiceProvider" && fromType.GetMethod("QueryService") != null;
	}

	public override IMessage Invoke(IMessage msg)
	{
		IMethodCallMessage call = (IMethodCallMessage) msg;
		object[] args = call.Args;
		object result;
		if (call.MethodName == "QueryService")
		{
			bool found = (Guid) args[1] == typeof(mshtml.IHTMLEditServices).GUID && _target is mshtml.IHTMLEditServices;
			args[2] = found ? Marshal.GetIUnknownForObject(_target) : IntPtr.Zero;
			bool isVoid = ((MethodInfo) call.MethodBase).ReturnType == typeof(void);
			if ( ! found && isVoid)
				return new ReturnMessage(new COMException("No such interface supported", E_NOINTERFACE), call);
			result = isVoid ? null : (object) (found ? 0 : E_NOINTERFACE);
		}
		else
		{
			try
			{
				result = call.MethodBase.Invoke(_target, args);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
		}
		return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
	}
}
