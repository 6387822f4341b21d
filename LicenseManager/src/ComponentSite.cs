using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisibleAttribute(false)]
public class ComponentSite : ISite, IServiceProvider, IComponentChangeService
{
   internal ComponentEventHandler AddedHandlers;

   internal ComponentEventHandler AddingHandlers;

   internal ComponentEventHandler RemovedHandlers;

   internal ComponentEventHandler RemovingHandlers;

   internal ComponentChangedEventHandler ChangedHandlers;

   internal ComponentChangingEventHandler ChangingHandlers;

   /// <summary>
   /// Event that is fired when a component has been renamed.
   /// </summary>
   internal ComponentRenameEventHandler RenameHandlers;

   /// <summary>
   /// Provides a reference to the sited component.
   /// </summary>
   internal IComponent OwnerComponent = null;

   /// <summary>
   /// Provides a reference to the container.
   /// </summary>
   internal IContainer ContainerInstance = new Container();

   /// <summary>
   /// Provides a reference to the sited component's name.
   /// </summary>
   internal string SiteName = null;



   public event ComponentEventHandler ComponentAdded
   {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
         AddedHandlers += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
         AddedHandlers -= value;
      }
   }

   protected virtual void OnComponentAdded(ComponentEventArgs e)
   {
      if(AddedHandlers != null)
         AddedHandlers(this, e);
   }

   public event ComponentEventHandler ComponentAdding
   {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
         AddingHandlers += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
         AddingHandlers -= value;
      }
   }

   protected virtual void OnComponentAdding(ComponentEventArgs e)
   {
      if(AddingHandlers != null)
         AddingHandlers(this, e);
   }

   public event ComponentEventHandler ComponentRemoved
   {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
         RemovedHandlers += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
         RemovedHandlers -= value;
      }
   }

   protected virtual void OnComponentRemoved(ComponentEventArgs e)
   {
      if(RemovedHandlers != null)
         RemovedHandlers(this, e);
   }

   public event ComponentEventHandler ComponentRemoving
   {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
         RemovingHandlers += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
         RemovingHandlers -= value;
      }
   }

   protected virtual void OnComponentRemoving(ComponentEventArgs e)
   {
      if(RemovingHandlers != null)
         RemovingHandlers(this, e);
   }

   public event ComponentChangedEventHandler ComponentChanged
   {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
         ChangedHandlers += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
         ChangedHandlers -= value;
      }
   }

   protected virtual void OnComponentChanged(ComponentChangedEventArgs e)
   {
      if(ChangedHandlers != null)
         ChangedHandlers(this, e);
   }

   public event ComponentChangingEventHandler ComponentChanging
   {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
         ChangingHandlers += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
         ChangingHandlers -= value;
      }
   }

   protected virtual void OnComponentChanging(ComponentChangingEventArgs e)
   {
      if(ChangingHandlers != null)
         ChangingHandlers(this, e);
   }

   public event ComponentRenameEventHandler ComponentRename
   {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
         RenameHandlers += value;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
         RenameHandlers -= value;
      }
   }

   /// <summary>
   /// Invokes all event handlers that are registed to the ComponentRename
   /// event.
   /// </summary>
   /// <param name="e"></param>
   protected virtual void OnComponentRename(ComponentRenameEventArgs e)
   {
      ComponentRenameEventHandler handlers = RenameHandlers;

      if(handlers != null)

         handlers(this, e);

   }



   public ComponentSite(IComponent component, IContainer container)

   {

      this.OwnerComponent = component;

      if(container != null)

      {

         ContainerInstance = container;

      }

   }

   /// <summary>

   /// Gets the component associated with the System.ComponentModel.ISite.

   /// </summary>

   public IComponent Component

   {

      get

      {

         return this.OwnerComponent;

      }

   }

   /// <summary>

   /// Gets the System.ComponentModel.IContainer associated with the System.ComponentModel.ISite.

   /// </summary>

   public IContainer Container

   {

      get

      {

         return ContainerInstance;

      }

   }

   /// <summary>

   /// Determines whether the component is in design mode.

   /// </summary>

   public bool DesignMode

   {

      get

      {

         return false;

      }

   }

   /// <summary>

   /// Gets or sets the name of the component associated with the System.ComponentModel.ISite.

   /// </summary>

   public string Name

   {

      get

      {

         return SiteName;

      }

      set

      {

         SiteName = value;

      }

   }



   /// <summary>

   /// Gets the service object of the specified type.

   /// </summary>

   /// <param name="serviceType">An object that specifies the type 

   /// of service object to get. </param>

   public object GetService(Type serviceType)

   {

      if(serviceType == typeof(IComponentChangeService))

      {

         return this;

      }

      return null;

   }



   /// <summary>

   /// Notifies this System.ComponentModel.Design.IComponentChangeService that 

   /// a change is about to occur. 

   /// </summary>

   /// <param name="component">The System.ComponentModel.IComponent

   /// that is being changed.</param>

   /// <param name="member">A System.ComponentModel.MemberDescriptor

   /// that indicates the member of the component that is about to be changed.</param>

   public void OnComponentChanging(object component, MemberDescriptor member)

   {

      OnComponentChanging(new ComponentChangingEventArgs(component, member));

   }



   /// <summary>

   /// Notifies this System.ComponentModel.Design.IComponentChangeService that

   /// a change has occurred.

   /// </summary>

   /// <param name="component">The System.ComponentModel.IComponent that is being changed.</param>

   /// <param name="member">A System.ComponentModel.MemberDescriptor
   /// that indicates the member of the component that is being changed.</param>

   /// <param name="oldValue">The old value of the member.</param>

   /// <param name="newValue">The new value of the member.</param>

   public void OnComponentChanged(object component, MemberDescriptor member, 
      object oldValue, object newValue)

   {

      OnComponentChanged(new ComponentChangedEventArgs(component, member, 
         oldValue, newValue));

   }

}
