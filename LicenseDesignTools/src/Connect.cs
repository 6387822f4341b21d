using System;
using System.Diagnostics;
using Extensibility;
using EnvDTE;
using System.Runtime.InteropServices;
using Process = System.Diagnostics.Process;
using Microsoft.Office.Core;
using System.Windows.Forms;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using VSLangProj;

namespace LicenseDesignTools
{
	/// <summary>
	///   The object for implementing an Add-in.
	/// </summary>
	/// <seealso class='IDTExtensibility2' />
	[GuidAttribute("3DDFB52F-424F-4F3F-BE62-ECD976F120A8"), ProgId("LicenseDesignTools.Connect")]
	public class Connect : IDTExtensibility2, IDTCommandTarget
	{
		/// <summary>
		///		Implements the constructor for the Add-in object.
		///		Place your initialization code within this method.
		/// </summary>
		public Connect()
		{
		}

		/// <summary>
		///		Implements the OnConnection method of the IDTExtensibility2 interface.
		///		Receives notification that the Add-in is being loaded.
		/// </summary>
		/// <param term='application'>
		///		Root object of the host application.
		/// </param>
		/// <param term='connectMode'>
		///		Describes how the Add-in is being loaded.
		/// </param>
		/// <param term='addInInst'>
		///		Object representing this Add-in.
		/// </param>
		/// <param term='custom'>
		///		Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			applicationObject = (_DTE)application;
			addInInstance = (AddIn)addInInst; 
        
			// Command bars and commands are created only during UI setup, which the host runs
			// once. This keeps them from being added again on every load.
			if(connectMode == ext_ConnectMode.ext_cm_UISetup)
			{		
				object[] contextGUIDS = new object[] { };
				// Get the CommandBar collection.
				Commands commands = applicationObject.Commands;
				_CommandBars commandBars = (_CommandBars)applicationObject.CommandBars;

				CommandBar toolbar = null;
				CommandBar menu = null;
				Command newCommand = null;
				CommandBarControl newControl = null;

				// If the license design tools menu exists, just return
				try {
					toolbar = commandBars["Licensing Tools"];
				} catch {}
				if(toolbar == null)
				{
					toolbar = commands.AddCommandBar("Licensing Tools", vsCommandBarType.vsCommandBarTypeToolbar, null, 2) as CommandBar;
				}
				try {
					menu = commandBars["Elrora.Licensing"];
				} catch {}
				if(menu == null)
				{
					// The menu is created as a submenu of the Tools menu, at position 1.
					menu = commands.AddCommandBar("Elrora.Licensing", vsCommandBarType.vsCommandBarTypeMenu, commandBars["Tools"], 1) as CommandBar;
				}

				// Add License Manager command
				try
				{
					// The final argument makes the command supported and enabled by default. The
					// numbers 104 to 106 select the button bitmaps.
					newCommand = commands.AddNamedCommand(this.addInInstance, "LicenseManager", "License Manager", "Launch the License Manager.", false, 104,  ref contextGUIDS, ( int )vsCommandStatus.vsCommandStatusSupported + ( int )vsCommandStatus.vsCommandStatusEnabled);
					
					newControl = (CommandBarControl)newCommand.AddControl(toolbar, 1);
					newCommand.AddControl(menu, 1);
					// Style is set through late binding so the toolbar button shows only its icon.
					// The menu control keeps its default style.
					newControl.GetType().InvokeMember("Style", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, newControl, new object[]{MsoButtonStyle.msoButtonIcon});
				}
				catch( Exception exc )
				{
					Debug.WriteLine( exc.Message + ':' + exc.StackTrace ) ;
				}

				// Add Create Keys command
				try
				{
					newCommand = commands.AddNamedCommand(this.addInInstance, "CreateKeys", "Create Keys", "Creates keys for the selected assembly.", false, 105,  ref contextGUIDS, ( int )vsCommandStatus.vsCommandStatusSupported + ( int )vsCommandStatus.vsCommandStatusEnabled);
					
					newControl = (CommandBarControl)newCommand.AddControl(toolbar, 1);
					newCommand.AddControl(menu, 1);
					newControl.GetType().InvokeMember("Style", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, newControl, new object[]{MsoButtonStyle.msoButtonIcon});
				}
				catch( Exception exc )
				{
					Debug.WriteLine( exc.Message + ':' + exc.StackTrace ) ;
				}

				// Add Protect Class command
				try
				{
					newCommand = commands.AddNamedCommand(this.addInInstance, "ProtectClass", "Protect Class", "Adds license management to the selected class.", false, 106,  ref contextGUIDS, ( int )vsCommandStatus.vsCommandStatusSupported + ( int )vsCommandStatus.vsCommandStatusEnabled);
					
					newControl = (CommandBarControl)newCommand.AddControl(toolbar, 1);
					newCommand.AddControl(menu, 1);
					newControl.GetType().InvokeMember("Style", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, newControl, new object[]{MsoButtonStyle.msoButtonIcon});
				}
				catch( Exception exc )
				{
					Debug.WriteLine( exc.Message + ':' + exc.StackTrace ) ;
				}
			}
		}

		/// <summary>
		///     Implements the OnDisconnection method of the IDTExtensibility2 interface.
		///     Receives notification that the Add-in is being unloaded.
		/// </summary>
		/// <param term='disconnectMode'>
		///     Describes how the Add-in is being unloaded.
		/// </param>
		/// <param term='custom'>
		///     Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
		{
		}
		
		#region IDTExtensibility2
		/// <summary>
		///		Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
		///		Receives notification when the collection of Add-ins has changed.
		/// </summary>
		/// <param term='custom'>
		///		Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />		
		public void OnAddInsUpdate (ref Array custom)
		{
		}
		
		/// <summary>
		///		Implements the OnStartupComplete method of the IDTExtensibility2 interface.
		///		Receives notification that the host application has completed loading.
		/// </summary>
		/// <param term='custom'>
		///		Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnStartupComplete (ref Array custom)
		{
		}
		
		/// <summary>
		///		Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
		///		Receives notification that the host application is being unloaded.
		/// </summary>
		/// <param term='custom'>
		///		Array of parameters that are host application specific.
		/// </param>
		/// <seealso class='IDTExtensibility2' />
		public void OnBeginShutdown (ref Array custom)
		{
		}
		#endregion

		#region IDTCommandTarget
		/// <summary>
		///		Implements the QueryStatus method of the IDTCommandTarget interface. This is
		///		called when the command's availability is updated
		/// </summary>
		/// <param term='commandName'>
		///		The name of the command to determine state for.
		/// </param>
		/// <param term='neededText'>
		///		Text that is needed for the command.
		/// </param>
		/// <param term='status'>
		///		The state of the command in the user interface.
		/// </param>
		/// <param term='commandText'>
		///		Text requested by the neededText parameter.
		/// </param>
		/// <seealso class='Exec' />
		public void QueryStatus(string commandName, EnvDTE.vsCommandStatusTextWanted neededText, ref EnvDTE.vsCommandStatus status, ref object commandText)
		{
			// Status is set only for state queries. When text is requested, status is left
			// unchanged.
			if(neededText == EnvDTE.vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
			{
				if(commandName == "LicenseDesignTools.Connect.LicenseManager")
				{
					status = vsCommandStatus.vsCommandStatusEnabled + (int)vsCommandStatus.vsCommandStatusSupported;
				}
				else if(commandName == "LicenseDesignTools.Connect.ProtectClass")
				{
					if(neededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
					{
						ProjectItem selectedItem = GetSelectedProjectItem();

						// Lower-casing with the invariant culture makes the extension test
						// case-insensitive and independent of the user's locale. If nothing is
						// selected, the empty name matches neither extension.
						string fileName = ( selectedItem != null && selectedItem.Document != null ) ? selectedItem.Document.FullName.ToLower(System.Globalization.CultureInfo.InvariantCulture) : "";

						// The command is enabled only for a .cs or .vb document that has a code
						// model, because ProtectClass depends on FileCodeModel and
						// Document.Selection.
						if(selectedItem != null && selectedItem.Document != null && selectedItem.FileCodeModel != null)
						{
							if(fileName.EndsWith(".cs") || fileName.EndsWith(".vb"))
							{
								status = vsCommandStatus.vsCommandStatusEnabled + (int)vsCommandStatus.vsCommandStatusSupported;
								return;
							}
						}

						// Otherwise the command is supported but disabled, so it stays visible and
						// greyed out.
						status = vsCommandStatus.vsCommandStatusSupported;
					}
				}
				else if(commandName == "LicenseDesignTools.Connect.CreateKeys")
				{
					if(neededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
					{
						Project selectedProject = GetSelectedProject();

						string fileName = ( selectedProject != null ) ? selectedProject.FileName.ToLower(System.Globalization.CultureInfo.InvariantCulture) : "";

						if(selectedProject != null)
						{
							// Key creation is offered only for VB and C# projects, since Exec
							// casts the project to VSProject.
							if(fileName.EndsWith(".vbproj") || fileName.EndsWith(".csproj"))
							{
								status = vsCommandStatus.vsCommandStatusEnabled + (int)vsCommandStatus.vsCommandStatusSupported;
								return;
							}
						}

						status = vsCommandStatus.vsCommandStatusSupported;
					}
				}
			}
		}

		/// <summary>
		///		Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.
		/// </summary>
		/// <param term='commandName'>
		///		The name of the command to execute.
		/// </param>
		/// <param term='executeOption'>
		///		Describes how the command should be run.
		/// </param>
		/// <param term='varIn'>
		///		Parameters passed from the caller to the command handler.
		/// </param>
		/// <param term='varOut'>
		///		Parameters passed from the command handler to the caller.
		/// </param>
		/// <param term='handled'>
		///		Informs the caller if the command was handled or not.
		/// </param>
		/// <seealso class='Exec' />
		public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
		{
			handled = false;
			if(executeOption == vsCommandExecOption.vsCommandExecOptionDoDefault)
			{
				if(commandName == "LicenseDesignTools.Connect.LicenseManager")
				{
					Process.Start( GetLicenseManagerPath() );
					handled = true;
					return;
				}
				else if(commandName == "LicenseDesignTools.Connect.CreateKeys")
				{
					VSProject proj = GetSelectedProject().Object as VSProject;

					// Save project
					if ( proj.Project.IsDirty ) proj.Project.Save( proj.Project.FileName ) ;

					// The project path is quoted so paths with spaces reach the license manager as
					// one argument.
					Process p = Process.Start( GetLicenseManagerPath(), string.Format( "/createkeys \"{0}\"", GetSelectedProject().FileName ) );
					handled = true;

					// Wait for the manager to exit, because the .plsk files it writes are
					// collected right after this.
					p.WaitForExit() ;
					p.Close() ;

					// Add key files to project
					string[] plskFiles = Directory.GetFiles( Path.GetDirectoryName( proj.Project.FileName ), "*.plsk" );
					foreach( string file in plskFiles )
					{
						// Failures to add a file, such as a file that is already in the project,
						// are ignored so the remaining files are still added.
						try { proj.Project.ProjectItems.AddFromFile( file ); } catch{}
					}

					// Add license assembly references
					if(proj.References.Find("Elrora.Licensing") == null)
					{
						proj.References.Add(GetAssemblyPath());
					}

					return;
				}
				else if ( commandName == "LicenseDesignTools.Connect.ProtectClass" )
				{
					this.ProtectClass();
					handled = true;
					return;
				}
			}
		}
		#endregion

		/// <summary>
		/// Gets the install path of the add-in from the registry.
		/// </summary>
		/// <returns>The installation path</returns>
		private string GetInstallPath()
		{
			string result = null;

			using(Microsoft.Win32.RegistryKey addInKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\7.0\AddIns\LicenseDesignTools.Connect"))
			{
				// SatelliteDLLPath is used as a directory prefix. The file names appended to it
				// assume it ends with a path separator.
				result = addInKey.GetValue("SatelliteDLLPath") as string;
			}

			return result;
		}

		/// <summary>
		/// Gets the path to the license manager.
		/// </summary>
		/// <returns>The path to the license manager, including the file name.</returns>
		private string GetLicenseManagerPath()
		{
			string path = GetInstallPath();
			// Plain concatenation is used, so this relies on the install path ending with a
			// separator.
			path += "License Manager.exe";

			return path;
		}

		/// <summary>
		/// Gets the path to the Elrora.Licensing assembly.
		/// </summary>
		/// <returns>The path to the version of Elrora.Licensing that matches the ".NET Framework" version.</returns>
		private string GetAssemblyPath()
		{
			// The referenced copy is chosen by the build number of the assembly the host loads.
			// Build 3300 selects the 1.0 redistributable, and anything else selects 1.1.
			System.Reflection.Assembly lic = System.Reflection.Assembly.Load("Elrora.Licensing");

			string path = GetInstallPath();

			// determine if 1.0 or 1.1
			if(lic != null && ( lic.GetName().Version.Build == 3300 ) )
			{
				path += "Redistributable\\For .NET 1.0\\Elrora.Licensing.dll";
			}
			else
			{
				path += "Redistributable\\For .NET 1.1\\Elrora.Licensing.dll";
			}

			return path;
		}

		/// <summary>
		/// Gets the item that is currently selected in the Solution Explorer.
		/// </summary>
		/// <returns>The currently selected project item.</returns>
		private ProjectItem GetSelectedProjectItem()
		{	
			// Returns the first selected entry that is, or has, a project item. Entries such as a
			// project node are skipped.
			foreach(SelectedItem item in applicationObject.SelectedItems)
			{
				if(item is ProjectItem)
				{
					return item as ProjectItem;
				}
				else if(item.ProjectItem != null)
				{
					return item.ProjectItem;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the project that is currently selected in the Solution Explorer.
		/// </summary>
		/// <returns>The currently selected project.</returns>
		private Project GetSelectedProject()
		{
			// A selected file resolves to its containing project. Otherwise the first selected
			// project node is used.
			ProjectItem item = GetSelectedProjectItem();
			if(item != null && item.ContainingProject != null)
			{
				return item.ContainingProject;
			}
			else
			{
				foreach(SelectedItem selected in applicationObject.SelectedItems)
				{
					if(selected is Project)
					{
						return selected as Project;
					}
					else if(selected.Project != null)
					{
						return selected.Project;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Protects a class, adding LicenseManager references and after checking the
		/// caret position.
		/// </summary>
		private void ProtectClass()
		{
			try
			{
				ProjectItem selectedItem = GetSelectedProjectItem();
				// Force it to get the FileCodeModel.
				object codeModel = selectedItem.FileCodeModel;

				TextSelection sel = selectedItem.Document.Selection as TextSelection;
				if(sel == null)return;

				CodeElement el = null;
				CodeClass cls = null;
				try
				{
					// If the caret is outside any class, the code model throws, and this is
					// reported as "could not determine class".
					el = selectedItem.FileCodeModel.CodeElementFromPoint(sel.AnchorPoint, vsCMElement.vsCMElementClass);
				}
				catch
				{
					System.Windows.Forms.MessageBox.Show(null, "Could not determine class. Please navigate to the constructor for the class you want to protect.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// CodeElementFromPoint may return a member nested inside the class, so walk up
				// through parent collections until an element of class kind is reached or the
				// chain ends in null.
				while(el != null && el.Kind != vsCMElement.vsCMElementClass)
				{
					el = el.Collection.Parent as CodeElement;
				}
				cls = el as CodeClass;
				if(cls == null)
				{
					System.Windows.Forms.MessageBox.Show(null, "Could not determine class. Please navigate to the constructor for the class you want to protect.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// Open the source in the code view
				cls.ProjectItem.Open(Constants.vsViewKindCode);

				// Only open an undo context when none is already open, so that the finally block
				// closes only the context opened here and leaves a caller's context alone.
				bool undoCtx = applicationObject.UndoContext.IsOpen;
				bool found = false;
				if(!undoCtx)
				{
					applicationObject.UndoContext.Open("Protect Class", false);
				}
				try
				{
					// The edit point starts at the class start, so the attribute is inserted
					// directly before the class declaration. The trailing tab keeps the
					// declaration indented on its new line.
					EditPoint pnt = cls.StartPoint.CreateEditPoint();

					VSProject proj = cls.ProjectItem.ContainingProject.Object as VSProject;
					if(proj.References.Find("Elrora.Licensing") == null)
					{
						proj.References.Add(GetAssemblyPath());
					}

					if(selectedItem.Document.FullName.ToLower(System.Globalization.CultureInfo.InvariantCulture).EndsWith(".cs"))
					{
						pnt.Insert("[System.ComponentModel.LicenseProvider( typeof( Elrora.Licensing.ExtendedLicenseProvider ) )]\r\n\t");

						// Down 2 lines because of the attribute that we inserted
						pnt.LineDown(2);

						// Add new variable
						try
						{
							// The variable is inserted at position 0, so it becomes the first
							// member of the class. A failure is wrapped so the user sees which
							// step failed.
							cls.AddVariable("_license", "System.ComponentModel.License", 0, vsCMAccess.vsCMAccessPrivate, null);
						}
						catch(Exception exc)
						{
							throw new ApplicationException("Could not add variable '_license'.", exc);
						}

						// Every function named like the class is treated as a constructor, so each
						// overload gets its own Validate call. This loop does not break after the
						// first match.
						foreach(CodeElement elem in cls.Members)
						{
							if(elem is CodeFunction)
							{
								// Constructor
								if(elem.Name == cls.Name)
								{
									// In C#, EndPoint is just after the closing brace. Moving one
									// character left puts the inserted text inside the body,
									// before the brace.
									pnt.MoveToPoint(elem.EndPoint);
									pnt.CharLeft(1);
									pnt.Insert("\r\n\t\t\t// Request a license from the LicenseManager. An exception is raised if no license is available\r\n\t\t\t_license = System.ComponentModel.LicenseManager.Validate( typeof( " + cls.Name + " ), this );\r\n\t\t");

									found = true;
								}
							}
						}

						// If no constructor is found, a compiler warning and a commented-out call
						// are written above the class instead, so the build reminds the developer.
						if(!found)
						{
							pnt.MoveToPoint(cls.StartPoint);
							pnt.Insert("#warning No class constructors found. You must call LicenseManager.Validate in your constructor to protect your Type.\r\n\t// Use the following code to request a license from the LicenseManager. An exception is raised if no license is available\r\n\t// _license = System.ComponentModel.LicenseManager.Validate( typeof( " + cls.Name + " ), this );\r\n\t");
						}

						// Find dispose method
						bool disposeFound = false;

						// Only the first method named Dispose is changed, because the loop breaks
						// on the first match.
						foreach(CodeElement elem in cls.Members)
						{
							if(elem is CodeFunction)
							{
								// Dispose
								if(elem.Name == "Dispose")
								{
									pnt.MoveToPoint(elem.EndPoint);
									pnt.CharLeft(1);
									pnt.Insert("	if( _license != null ) { _license.Dispose(); _license = null; }\r\n\t\t");
									disposeFound = true;
									break;
								}
							}
						}

						if(!disposeFound)
						{
							pnt.MoveToPoint(cls.StartPoint);
							pnt.Insert("#warning \"This class does not implement a Dispose method. You must dispose the license when the class is disposed.\"\r\n\t");
						}
					}
					else if(selectedItem.Document.FullName.ToLower(System.Globalization.CultureInfo.InvariantCulture).EndsWith(".vb"))
					{
						// Unlike the C# branch, the VB branch adds the variable before the
						// attribute and does not wrap a failure here.
						cls.AddVariable("_license", "System.ComponentModel.License", 0, vsCMAccess.vsCMAccessPrivate, null);

						pnt.Insert("<System.ComponentModel.LicenseProvider( GetType( Elrora.Licensing.ExtendedLicenseProvider ) )> _\r\n\t");

						foreach(CodeElement elem in cls.Members)
						{
							if(elem is CodeFunction)
							{
								// New
								if(elem.Name == "New")
								{
									// In VB, EndPoint follows "End Sub". Moving up one line and
									// then to the end of that line puts the code at the end of the
									// last body line.
									pnt.MoveToPoint(elem.EndPoint);
									pnt.LineUp(1);
									pnt.EndOfLine();
									pnt.Insert("\r\n\t\t\t' Request a license from the LicenseManager. An exception is raised if no license is available\r\n\t\t\t_license = System.ComponentModel.LicenseManager.Validate( GetType( " + cls.Name + " ), Me )\r\n\t\t");

									found = true;
								}
							}
						}

						if(!found)
						{
							pnt.MoveToPoint(cls.StartPoint);
							pnt.Insert("#warning No class constructors found. You must call LicenseManager.Validate in your constructor to protect your Type.\r\n\t' Use the following code to request a license from the LicenseManager. An exception is raised if no license is available\r\n\t'_license = System.ComponentModel.LicenseManager.Validate( GetType( " + cls.Name + " ), Me )\r\n\t");
						}

						// Find Dispose method
						bool disposeFound = false;

						foreach(CodeElement elem in cls.Members)
						{
							if(elem is CodeFunction)
							{
								// Dispose
								if(elem.Name == "Dispose")
								{
									pnt.MoveToPoint(elem.EndPoint);
									pnt.LineUp(1);
									pnt.EndOfLine();
									pnt.Insert("\r\n		If Not _license Is Nothing Then \r\n		 _license.Dispose()\r\n		 _license = Nothing\r\n		End If\r\n		");
									disposeFound = true;
									break;
								}
							}
						}

						if(!disposeFound)
						{
							pnt.MoveToPoint(cls.StartPoint);
							pnt.Insert("#warning \"This class does not implement a Dispose method. You must dispose the license when the class is disposed.\"\r\n	");
						}
					}
				}
				catch
				{
					// Marks the "Protect Class" undo unit as aborted, when it was opened here, so the
					// partial edits roll back, then rethrows so the outer handler shows the message.
					if(!undoCtx)
					{
						applicationObject.UndoContext.SetAborted();
					}
					throw;
				}
				finally
				{
					// Closes the context only if it was opened here and is still open.
					if(!undoCtx && applicationObject.UndoContext.IsOpen)
					{
						applicationObject.UndoContext.Close();
					}
				}
			}
			catch(Exception exc)
			{
				System.Windows.Forms.MessageBox.Show(null, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Could not add protection to class: {0}", exc.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private EnvDTE._DTE applicationObject;
		private EnvDTE.AddIn addInInstance;
	}
}
