using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Elrora
{
	/// <summary>
	/// COM helpers.
	/// </summary>
	public sealed class ComUtility
	{
		private const int REGKIND_NONE = 2;

		[DllImport( "oleaut32.dll", CharSet = CharSet.Unicode, PreserveSig = false )]
		private static extern void LoadTypeLibEx( string file, int regKind, out ITypeLib typeLib );

		private ComUtility()
		{
		}

		/// <summary>
		/// Gives the interop assembly for the type library in the file: its registered primary
		/// interop assembly when there is one, otherwise an assembly converted in memory (type
		/// libraries it refers to are converted the same way). Throws when the library cannot be
		/// loaded, e.g. where there is no COM (oleaut32).
		/// </summary>
		public static Assembly GetAssemblyForTypeLib( string typeLibPath )
		{
			ITypeLib typeLib;
			LoadTypeLibEx( typeLibPath, REGKIND_NONE, out typeLib );
			return GetAssembly( typeLib );
		}

		private static Assembly GetAssembly( ITypeLib typeLib )
		{
			IntPtr attrPointer;
			typeLib.GetLibAttr( out attrPointer );
			System.Runtime.InteropServices.ComTypes.TYPELIBATTR attr = (System.Runtime.InteropServices.ComTypes.TYPELIBATTR)
				Marshal.PtrToStructure( attrPointer, typeof( System.Runtime.InteropServices.ComTypes.TYPELIBATTR ) );
			typeLib.ReleaseTLibAttr( attrPointer );

			TypeLibConverter converter = new TypeLibConverter();
			string name, codeBase;
			if( converter.GetPrimaryInteropAssembly( attr.guid, attr.wMajorVerNum, attr.wMinorVerNum, attr.lcid, out name, out codeBase ) )
				return Assembly.Load( name );

			string libName = Marshal.GetTypeLibName( typeLib );
			return converter.ConvertTypeLibToAssembly( typeLib, "Interop." + libName + ".dll", TypeLibImporterFlags.None,
				new ImporterSink(), null, null, "Interop." + libName, null );
		}

		private class ImporterSink : ITypeLibImporterNotifySink
		{
			public void ReportEvent( ImporterEventKind eventKind, int eventCode, string eventMsg )
			{
			}

			public Assembly ResolveRef( object typeLib )
			{
				return GetAssembly( (ITypeLib)typeLib );
			}
		}
	}
}
